/*
 * Seeds push messages into the server's pushMessages table, logs in through the app, and checks
 * the notification screens. These cover the unread count, the order and grey marking of the list,
 * the detail dialog, and a refreshed push token. Messages are added under a lock on the table,
 * since the in-process server reads it from other threads. Seeded rows carry their own ids and
 * join the rows the fixture already holds for the same user.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Server;
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class NotificationTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public NotificationTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void LoginCountsTheUnreadMessagesListsThemNewestFirstAndARowOpensItsDetail()
        {
            var messages = app.Server.Services.GetRequiredService<ServerData>().Table<ClientApiNotification.PushMessage>("pushMessages");
            lock (messages)
            {
                messages.Add(new ClientApiNotification.PushMessage { Id = 6100, UserNameReceived = "agent1", AgencyName = "Training",
                    MessageText = "Open house on Saturday.", RequestTime = DateTime.Today.AddDays(-2), DisplayNameReceived = "TAN WEI MING" });
            }

            // A dialog shown after login is dismissed with Cancel before the bell is tapped. The
            // final push command delivers a message while the app runs, and it is printed as a
            // system notification.
            var screen = app.Run(app.NewPhone(), app.LogIn("agent1", "screen", "press Cancel", "tap btnNotification", "wait", "screen",
                "tap listview 0", "wait", "screen", "push Hello|A new course is open", "wait", "screen"));

            // The output is cut at the notification page's headers. Before the first header is the
            // home screen with its badge; between the first and the second is the list as first
            // shown.
            var home = screen.Substring(0, screen.IndexOf("== NotificationClass =="));
            Assert.Contains("txtNotification: \"3\"", home);
            Assert.Contains("tvTitle: \"Notifications (3)\"", home);
            var list = screen.Substring(home.Length, screen.IndexOf("== NotificationClass ==", home.Length + 1) - home.Length);
            // This is the expected top-to-bottom order. The seeded message, dated two days ago,
            // must fall between the fixture's rows.
            var rows = new[] { "Team sales meeting", "Ethics and professional", "Open house on Saturday", "A new 4 Room HDB" };
            for (int i = 1; i < rows.Length; i++)
            {
                Assert.True(list.IndexOf(rows[i - 1]) < list.IndexOf(rows[i]), rows[i - 1] + " before " + rows[i]);
            }
            // The grey marking tells the rows apart: this message is drawn grey, and the first row
            // is not.
            Assert.Contains("txtMessage: \"A new 4 Room HDB in Tampines matches your search.\" (grey)", list);
            Assert.DoesNotContain("txtMessage: \"Team sales meeting tomorrow at 2pm.\" (grey)", list);
            // The dialog is searched for only after the home part, so it is the detail opened by
            // tapping row 0.
            var detail = screen.Substring(screen.IndexOf("== dialog ==", home.Length));
            Assert.Contains("txtMessage: \"Team sales meeting tomorrow at 2pm.\"", detail);
            Assert.Contains("notification: Hello: A new course is open", screen);
            Assert.DoesNotContain("app error", screen);
        }

        [Fact]
        public void AMessageWithoutItsTimeIsListedAfterTheOthers()
        {
            var messages = app.Server.Services.GetRequiredService<ServerData>().Table<ClientApiNotification.PushMessage>("pushMessages");
            lock (messages)
            {
                // A RequestTime of DateTime.MinValue must not hide the message. It must still be
                // listed, and after the one dated today.
                messages.Add(new ClientApiNotification.PushMessage { Id = 6101, UserNameReceived = "leader1", AgencyName = "Training",
                    MessageText = "Office closed on Friday.", RequestTime = DateTime.MinValue, DisplayNameReceived = "TAN WEI MING" });
                messages.Add(new ClientApiNotification.PushMessage { Id = 6102, UserNameReceived = "leader1", AgencyName = "Training",
                    MessageText = "Quarterly review on Monday.", RequestTime = DateTime.Today, DisplayNameReceived = "TAN WEI MING" });
            }

            var screen = app.Run(app.NewPhone(), app.LogIn("leader1", "press Cancel", "tap btnNotification", "wait", "screen"));

            var list = screen.Substring(screen.IndexOf("== NotificationClass =="));
            Assert.Contains("Office closed on Friday.", list);
            Assert.True(list.IndexOf("Quarterly review on Monday.") < list.IndexOf("Office closed on Friday."), list);
        }

        [Fact]
        public void ANewTokenIsRegisteredAtTheChatServerAndSavedForTheNextLogin()
        {
            var phone = app.NewPhone();
            var chat = app.Server.Services.GetRequiredService<ChatStore>();

            // The token command hands the app a new push token, and the device is registered at
            // the chat server even before anyone logs in.
            app.Run(phone, "token tok-refreshed", "wait");
            lock (chat.Sync)
            {
                Assert.Contains(chat.Devices, d => d.Token == "tok-refreshed");
            }

            // A later login on the same phone must send the saved token, so agent2's device entry
            // carries it.
            app.Run(phone, app.LogIn("agent2"));
            lock (chat.Sync)
            {
                Assert.Contains(chat.Devices, d => d.UserName == "agent2" && d.Token == "tok-refreshed");
            }
        }
    }
}

/*
 * Logs agents in through the app's drawer and checks both the screen and the chat server's device
 * list, which the login fills. In the first test one phone is used for two runs, so the second run
 * starts from the state the first one saved. The second test covers the empty-field check and a
 * wrong password.
 */
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace RENSAVIA.Tests.App
{
    public class LoginTests : IClassFixture<AppFixture>
    {
        readonly AppFixture app;

        public LoginTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void LoginShowsTheUserRegistersTheDeviceStaysAfterARestartAndLogoutClearsIt()
        {
            var phone = app.NewPhone();
            var screen = app.Run(phone, app.LogIn("agent1", "screen"));

            Assert.Contains("txtUserNameLeft: \"agent1\"", screen);
            Assert.Contains("txtCeaNo: \"R012345A\"", screen);
            Assert.Contains("QR code \"[R012345A/TAN WEI MING]\"", screen);
            Assert.Contains("imageView1: [picture 48x48]", screen);
            var chat = app.Server.Services.GetRequiredService<global::Server.ChatStore>();
            // The device list is shared with the server's request threads, so it is read only
            // while holding its Sync lock.
            lock (chat.Sync)
            {
                Assert.Contains(chat.Devices, d => d.UserName == "agent1" && d.CEAReg == "R012345A" && !string.IsNullOrEmpty(d.Token));
            }

            screen = app.Run(phone, "screen", "tap btnLogout", "wait", "screen");

            // The second run prints two screens. The part before the last home page header is the
            // restarted app, still logged in, and the rest comes after logout.
            var restarted = screen.Substring(0, screen.LastIndexOf("== HomePage =="));
            Assert.Contains("txtUserNameLeft: \"agent1\"", restarted);
            var loggedOut = screen.Substring(restarted.Length);
            Assert.Contains("txtUserNameLeft: \"Unknown\"", loggedOut);
            Assert.Contains("txtLogout: \"Login\"", loggedOut);
            Assert.DoesNotContain("QR code", loggedOut);
        }

        [Fact]
        public void AnEmptyPasswordAsksForBothFieldsAndAWrongOneFails()
        {
            // With nobody logged in, the logout button opens the login form. The first attempt
            // there has only the user name typed.
            var screen = app.Run(app.NewPhone(), "tap btnLogout", "wait", "type txtUserName agent1", "tap btnLogin", "wait", "screen",
                "type txtPassword wrong", "tap btnLogin", "wait", "screen");

            var empty = screen.Substring(0, screen.LastIndexOf("== HomePage =="));
            Assert.Contains("toast: Please enter your user name and password.", empty);
            Assert.DoesNotContain("Login failed", empty);
            Assert.Contains("toast: Login failed.", screen);
            Assert.Contains("txtUserNameLeft: \"Unknown\"", screen);
        }
    }
}

/*
 * Connects clients for each test's users to the stub chat server and checks message delivery,
 * confirmation, storage and presence through their events and calls. Connected starts a client's
 * hub and then announces the user. Waiter and Within turn an event into a task with a 10 second
 * limit, so a hub message that never comes fails the test instead of hanging it. Each test uses
 * its own user names because all tests of the class share one server and its stored messages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RENSAVIA.ChatProject.Client.SignalRClients;
using RENSAVIA.ChatProject.Core;
using Xunit;

namespace RENSAVIA.Tests.Chat
{
    public class ChatServicesTests : IClassFixture<ChatServerFixture>
    {
        private readonly ChatServerFixture _server;

        public ChatServicesTests(ChatServerFixture server)
        {
            _server = server;
        }

        private async Task<ChatServices> Connected(string userName)
        {
            var user = _server.User(userName);
            // The hub is started before UserConnect, which goes over it.
            await user.HubStart();
            await user.UserConnect();
            return user;
        }

        private static async Task<T> Within<T>(TaskCompletionSource<T> source)
        {
            var done = await Task.WhenAny(source.Task, Task.Delay(TimeSpan.FromSeconds(10)));
            Assert.True(done == source.Task, "nothing came from the hub within 10 s");
            // Result does not block here, since the task has already completed.
            return source.Task.Result;
        }

        private static TaskCompletionSource<T> Waiter<T>()
        {
            // Continuations run asynchronously, so setting a result inside a hub event handler
            // does not run the rest of the test on the hub's thread.
            return new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        [Fact]
        public async Task MessageIsDeliveredConfirmedAndStored()
        {
            var alice = await Connected("alice");
            var bob = await Connected("bob");
            var received = Waiter<MessageTextModel>();
            var confirmed = Waiter<string>();
            // Bob confirms the message before completing the waiter. The test then expects Alice's
            // success event to carry the same code.
            bob.OnReceivedMessageUser += async (s, m) => { await bob.UpdatedMessageAsync(m.Code, m.UserNameFrom); received.TrySetResult(m); };
            alice.OnReceivedMessageSuccess += (s, code) => confirmed.TrySetResult(code);

            var sent = new MessageTextModel { Code = Guid.NewGuid().ToString("N"), UserNameFrom = "alice", UserNameTo = "bob", Message = "Is the flat still for sale?" };
            Assert.True(await alice.SendMessageUserAsync(sent));

            var got = await Within(received);
            Assert.Equal(sent.Message, got.Message);
            Assert.Equal(sent.Code, await Within(confirmed));
            var stored = await bob.GetAllMessageAsync(null, null, "alice", "bob", true);
            // The stored copy is found by its code, so Single fails if the record is missing or
            // doubled.
            Assert.Equal(sent.Message, stored.Single(m => m.Code == sent.Code).Message);
        }

        [Fact]
        public async Task MessageToUserNotConnectedFailsAndIsConfirmedWhenFetched()
        {
            var carol = await Connected("carol");
            var failed = Waiter<string>();
            var confirmed = Waiter<string>();
            carol.OnReceivedMessageFail += (s, json) => failed.TrySetResult(json);
            carol.OnReceivedMessageSuccess += (s, code) => confirmed.TrySetResult(code);

            var sent = new MessageTextModel { Code = Guid.NewGuid().ToString("N"), UserNameFrom = "carol", UserNameTo = "dan", Message = "Hello?" };
            Assert.True(await carol.SendMessageUserAsync(sent));
            // Dan is not connected, so Carol gets the fail event, and its text must contain the
            // message's code.
            Assert.Contains(sent.Code, await Within(failed));

            var dan = await Connected("dan");
            // Fetching as Dan returns the waiting message and is followed by Carol's success
            // event. A later fetch with false returns nothing.
            var waiting = await dan.GetAllMessageAsync(null, null, "carol", "dan", null);

            Assert.Equal(sent.Message, waiting.Single().Message);
            Assert.Equal(sent.Code, await Within(confirmed));
            Assert.Empty(await dan.GetAllMessageAsync(null, null, "carol", "dan", false));
        }

        [Fact]
        public async Task FetchingWaitingMessagesWithoutTheHubTellsTheCallerTheConfirmationFailed()
        {
            var frank = await Connected("frank");
            var sent = new MessageTextModel { Code = Guid.NewGuid().ToString("N"), UserNameFrom = "frank", UserNameTo = "gina", Message = "Viewing at 3pm?" };
            Assert.True(await frank.SendMessageUserAsync(sent));

            var gina = _server.User("gina");
            // Gina's hub was never started, so fetching her waiting messages must throw
            // InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => gina.GetAllMessageAsync(null, null, "frank", "gina", null));
        }

        [Fact]
        public async Task DisconnectGoesOutToOthersAndIntoHistory()
        {
            var dave = await Connected("dave");
            var erin = await Connected("erin");
            var update = Waiter<UserUpdateModel>();
            // Only the offline update completes the waiter; any other presence update is ignored.
            dave.OnReceivedUpdateUser += (s, u) => { if (u.ActionType == UserType.Offline) update.TrySetResult(u); };
            Assert.Contains(await dave.GetAllUserActiveAsync("dave"), u => u.UserName == "erin");

            await erin.UserDisconnect();

            Assert.Equal("erin", (await Within(update)).UserName);
            Assert.DoesNotContain(await dave.GetAllUserActiveAsync("dave"), u => u.UserName == "erin");
            var history = (await dave.GetAllUserHistoryAsync("dave")).Where(h => h.UserName == "erin").Select(h => h.ActionType);
            // Erin's history must hold exactly her connect and her disconnect, in that order.
            Assert.Equal(new[] { UserType.Online, UserType.Offline }, history);
        }
    }
}

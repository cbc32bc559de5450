// The chat library (001) in short: two users connect, A sends B a message, B receives and confirms it,
// A receives the confirmation, both disconnect.
// Run: dotnet run --project examples/Chat -- http://127.0.0.1:5080/chatmoapi/   (default: $RENSAVIA_HOST/chatmoapi/)
using System;
using System.Threading.Tasks;
using RENSAVIA.ChatProject.Client.SignalRClients;
using RENSAVIA.ChatProject.Core;

namespace Chat
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // With no argument the URL comes from RENSAVIA_HOST; if that variable is unset,
            // GetEnvironmentVariable returns null and the URL is just "/chatmoapi/".
            var url = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RENSAVIA_HOST") + "/chatmoapi/";
            var alice = new ChatServices(url, "RENSAVIA.ChatHub", DeviceOS.Android, new UserModel { UserName = "alice", DisplayName = "Alice Tan", DeviceId = "phone-alice" }, AppsID.ChatProject);
            var bob = new ChatServices(url, "RENSAVIA.ChatHub", DeviceOS.Android, new UserModel { UserName = "bob", DisplayName = "Bob Lim", DeviceId = "phone-bob" }, AppsID.ChatProject);
            // RunContinuationsAsynchronously stops the code awaiting this task from running inside
            // alice's event handler when TrySetResult is called.
            var confirmed = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

            // Bob answers each received message by calling UpdatedMessageAsync with its Code and
            // sender; the run expects this to reach alice as OnReceivedMessageSuccess.
            bob.OnReceivedMessageUser += async (sender, message) =>
            {
                Console.WriteLine("bob received from " + message.UserNameFrom + ": " + message.Message);
                await bob.UpdatedMessageAsync(message.Code, message.UserNameFrom);
            };
            // TrySetResult is used rather than SetResult, so a second confirmation for the task
            // does not throw.
            alice.OnReceivedMessageSuccess += (sender, messageCode) =>
            {
                Console.WriteLine("alice received the confirmation of message " + messageCode);
                confirmed.TrySetResult(messageCode);
            };

            // Both handlers are attached above, before any hub starts, so a message that arrives
            // right after connecting already has a listener.
            foreach (var user in new[] { alice, bob })
            {
                await user.HubStart();
                await user.UserConnect();
            }

            var hello = new MessageTextModel { Code = Guid.NewGuid().ToString("N"), UserNameFrom = "alice", UserNameTo = "bob", Message = "Hi Bob, is the flat in Tampines still available?" };
            Console.WriteLine("alice sends message " + hello.Code + ": " + await alice.SendMessageUserAsync(hello));

            // Waits at most 10 seconds; WhenAny returns whichever task ends first, and done is
            // true only when that task is the confirmation.
            var done = await Task.WhenAny(confirmed.Task, Task.Delay(TimeSpan.FromSeconds(10))) == confirmed.Task;
            if (!done)
                Console.WriteLine("no confirmation came back");

            // Both users disconnect and stop even when no confirmation came, and exit code 1 then
            // reports the timeout.
            foreach (var user in new[] { alice, bob })
            {
                await user.UserDisconnect();
                user.HubStop();
            }
            return done ? 0 : 1;
        }
    }
}

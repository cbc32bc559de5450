using System;
using Microsoft.AspNetCore.Builder;
using RENSAVIA.ChatProject.Client.SignalRClients;
using RENSAVIA.ChatProject.Core;

namespace RENSAVIA.Tests.Chat
{
    /// <summary>
    /// The stub server on a free loopback port, for the chat tests of one class.
    /// </summary>
    public class ChatServerFixture : IDisposable
    {
        /// <summary>
        /// One server for all tests of the class, so each test uses its own user names to keep hub
        /// state and history apart.
        /// </summary>
        public WebApplication App { get; } = Server.Program.Start();

        public string ChatUrl => Server.Program.BaseUrl(App) + "/chatmoapi/";

        public ChatServices User(string userName)
        {
            return new ChatServices(ChatUrl, "RENSAVIA.ChatHub", DeviceOS.Android,
                new UserModel { UserName = userName, DisplayName = userName.ToUpperInvariant(), DeviceId = "device-" + userName }, AppsID.ChatProject);
        }

        public void Dispose()
        {
            // Dispose is synchronous, so it blocks until the server has shut down.
            App.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}

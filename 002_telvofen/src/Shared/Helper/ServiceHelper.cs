/*
 * Keeps one instance each of the main service, the chat client and the notification store in
 * static fields. Each getter builds its instance on first read and returns that same object on
 * every later read, so all screens share it for the life of the process. The chat client is built
 * from RENSAVIAService's static SignalR settings and app id, and the notification store is given
 * the app id as text.
 */
using RENSAVIA.ChatProject.Client.SignalRClients;
using RENSAVIA.Shared.SQLite;

namespace Shared.Helper
{
    /// <summary>
    ///     The services of the app, each made once, when first asked for.
    /// </summary>
    public static class ServiceHelper
    {
        private static RENSAVIAService _service;
        private static ChatServices _chatService;
        private static ISQLiteNotification _notificationService;

        public static RENSAVIAService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = new RENSAVIAService();
                }
                return _service;
            }
        }

        public static ChatServices ChatService
        {
            get
            {
                if (_chatService == null)
                {
                    _chatService = new ChatServices(RENSAVIAService.SignalRBaseURL, RENSAVIAService.SignalRHubName, RENSAVIAService.SignalRDeviceOS, null, RENSAVIAService.AppsID);
                }
                return _chatService;
            }
        }

        public static ISQLiteNotification NotificationService
        {
            get
            {
                if (_notificationService == null)
                {
                    _notificationService = new SQLiteNotification(RENSAVIAService.AppsID.ToString());
                }
                return _notificationService;
            }
        }
    }
}

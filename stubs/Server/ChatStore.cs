// Stand-in for the vendor's chat server (/chatmoapi/): what it keeps in memory (devices, messages, recent messages,
// groups, user history and who is connected to the hub).
using System;
using System.Collections.Generic;
using RENSAVIA.ChatProject.Core;

namespace Server
{
    public class ChatStore
    {
        public readonly object Sync = new object();
        public readonly List<RegisterDeviceModel> Devices = new List<RegisterDeviceModel>();
        public readonly List<MessageTextModel> Messages = new List<MessageTextModel>();
        public readonly List<MessageRecentModel> Recents = new List<MessageRecentModel>();
        public readonly List<GroupModel> Groups = new List<GroupModel>();
        public readonly List<UserHistoryModel> History = new List<UserHistoryModel>();
        public readonly List<HubUser> Online = new List<HubUser>();
        public int NextId;

        public static bool Same(string a, string b)
        {
            return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A user registered on one hub connection by Connect.
    /// </summary>
    public class HubUser
    {
        public string ConnectionId { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string DeviceId { get; set; }
        public short Agency { get; set; }
    }
}

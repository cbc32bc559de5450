// Stand-in for the vendor's chat server: the hub RENSAVIA.ChatHub, its methods worked out from the calls of
// SignalRBaseClient (001): Connect, ReConnect, SendMessage, SendMessageSusscess, RemoveUser; it calls connectResult,
// sendMessageClient, sendMessageGroup, sendMessageAll, sendMessageFail, sendMessageSusscess and updateUser on the clients.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RENSAVIA.ChatProject.Core;

namespace Server
{
    public class ChatHub
    {
        private readonly ChatStore _store;
        private readonly ChatSignalR _clients;

        public ChatHub(ChatStore store, ChatSignalR clients)
        {
            _store = store;
            _clients = clients;
        }

        /// <summary>
        /// Runs one invocation {H, M, A} of a client; a method it does not know throws.
        /// </summary>
        public void Invoke(string connectionId, string method, JArray args)
        {
            var a = args ?? new JArray();
            switch ((method ?? "").ToLowerInvariant() + "/" + a.Count)
            {
                case "connect/4":
                    Connect(connectionId, (string)a[0], (string)a[1], (string)a[2], (short)a[3]);
                    break;
                case "reconnect/4":
                    Disconnected(connectionId);
                    Connect(connectionId, (string)a[0], (string)a[1], (string)a[2], (short)a[3]);
                    break;
                case "sendmessage/3":
                    SendMessage(connectionId, (string)a[0], (string)a[1], (string)a[2]);
                    break;
                case "sendmessagesusscess/2":
                    _clients.Call(Connections(u => ChatStore.Same(u.UserName, (string)a[1])), "sendMessageSusscess", (string)a[0]);
                    break;
                case "removeuser/3":
                    Remove(u => ChatStore.Same(u.UserName, (string)a[0]) && u.DeviceId == (string)a[1] && u.Agency == (short)a[2]);
                    break;
                default:
                    throw new InvalidOperationException("'" + method + "' method could not be resolved.");
            }
        }

        /// <summary>
        /// The hub connection is gone (abort or timeout): its users go offline.
        /// </summary>
        public void Disconnected(string connectionId)
        {
            Remove(u => u.ConnectionId == connectionId);
        }

        private void Connect(string connectionId, string userName, string displayName, string deviceId, short agency)
        {
            var ok = !string.IsNullOrEmpty(userName);
            bool cameOnline = false;
            if (ok)
            {
                lock (_store.Sync)
                {
                    cameOnline = !_store.Online.Any(u => ChatStore.Same(u.UserName, userName));
                    _store.Online.Add(new HubUser { ConnectionId = connectionId, UserName = userName, DisplayName = displayName, DeviceId = deviceId, Agency = agency });
                    if (cameOnline)
                        AddHistory(userName, displayName, UserType.Online);
                }
            }
            _clients.Call(new[] { connectionId }, "connectResult", ok);
            if (cameOnline)
                _clients.Call(Connections(u => u.ConnectionId != connectionId), "updateUser", userName, displayName, (int)UserType.Online);
        }

        /// <summary>
        /// To a user's connections; else to a group's members on line; an empty userNameTo: to everyone else.
        /// Nobody to receive it: sendMessageFail to the sender with the message.
        /// </summary>
        private void SendMessage(string connectionId, string userNameFrom, string userNameTo, string jsonMessage)
        {
            var method = "sendMessageClient";
            var targets = Connections(u => ChatStore.Same(u.UserName, userNameTo));
            if (string.IsNullOrEmpty(userNameTo))
            {
                _clients.Call(Connections(u => u.ConnectionId != connectionId), "sendMessageAll", userNameFrom, jsonMessage);
                return;
            }
            if (targets.Count == 0)
            {
                method = "sendMessageGroup";
                lock (_store.Sync)
                {
                    var members = _store.Groups.Where(g => ChatStore.Same(g.GroupName, userNameTo)).Select(g => g.UserName).ToList();
                    targets = _store.Online.Where(u => u.ConnectionId != connectionId && members.Any(m => ChatStore.Same(m, u.UserName)))
                        .Select(u => u.ConnectionId).Distinct().ToList();
                }
            }
            if (targets.Count == 0)
                _clients.Call(new[] { connectionId }, "sendMessageFail", jsonMessage);
            else
                _clients.Call(targets, method, jsonMessage);
        }

        private void Remove(Func<HubUser, bool> match)
        {
            var gone = new List<HubUser>();
            lock (_store.Sync)
            {
                foreach (var user in _store.Online.Where(match).ToList())
                {
                    _store.Online.Remove(user);
                    if (!_store.Online.Any(u => ChatStore.Same(u.UserName, user.UserName)))
                    {
                        AddHistory(user.UserName, user.DisplayName, UserType.Offline);
                        gone.Add(user);
                    }
                }
            }
            foreach (var user in gone)
                _clients.Call(Connections(u => true), "updateUser", user.UserName, user.DisplayName, (int)UserType.Offline);
        }

        private void AddHistory(string userName, string displayName, UserType action)
        {
            _store.History.Add(new UserHistoryModel { Id = ++_store.NextId, UserName = userName, DisplayName = displayName, ActionType = action, DateCreate = DateTime.Now });
        }

        private List<string> Connections(Func<HubUser, bool> match)
        {
            lock (_store.Sync)
            {
                return _store.Online.Where(match).Select(u => u.ConnectionId).Distinct().ToList();
            }
        }
    }
}

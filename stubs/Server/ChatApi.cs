// Stand-in for the vendor's chat server: the REST routes api/Chat/* that ChatServices (001) calls, all POST,
// answering from ChatStore; the hub is mapped beside them at signalr.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using RENSAVIA.ChatProject.Core;

namespace Server
{
    public static class ChatApi
    {
        private const string DateFormat = "dd-MM-yyyy HH:mm:ss fff";

        public static void MapChat(this WebApplication app, string prefix)
        {
            var store = app.Services.GetRequiredService<ChatStore>();
            var signalR = new ChatSignalR();
            signalR.Hub = new ChatHub(store, signalR);
            signalR.Map(app, prefix + "/signalr");

            var api = app.MapGroup(prefix + "/api/Chat");
            Post<RegisterDeviceModel>(api, "RegisterDevice", (m, q) => SaveDevice(store, m, true, false));
            Post<RegisterDeviceModel>(api, "UpdatedRegister", (m, q) => SaveDevice(store, m, false, true));
            Post<RegisterDeviceModel>(api, "CreateOrUpdatedDevice", (m, q) => SaveDevice(store, m, true, true));
            Post<object>(api, "GetAllUserHistory", (m, q) => store.History.Where(h => !ChatStore.Same(h.UserName, q["userName"])).ToList());
            Post<UserRequest>(api, "GetNewUserById", (m, q) => m == null ? null
                : store.History.Where(h => h.Id > m.Id && !ChatStore.Same(h.UserName, m.UserName)).ToList());
            Post<object>(api, "GetAllUserActive", (m, q) => store.Online.Where(u => !ChatStore.Same(u.UserName, q["userName"]))
                .GroupBy(u => u.UserName.ToLowerInvariant()).Select(g => new UserOnlineModel { UserName = g.First().UserName, DisplayName = g.First().DisplayName }).ToList());
            Post<MessageTextModel>(api, "SendMessageUser", (m, q) => AddMessage(store, m));
            Post<object>(api, "UpdatedMessage", (m, q) => MarkSent(store, q["messageCode"], q["userName"]));
            Post<object>(api, "GetAllMessage", (m, q) => FindMessages(store, q));
            Post<MessageModelRequest>(api, "GetAllMessageById", (m, q) => m == null ? null
                : store.Messages.Where(x => x.Id > m.MessageId && (ChatStore.Same(x.UserNameFrom, m.UserName) || ChatStore.Same(x.UserNameTo, m.UserName))).ToList());
            Post<object>(api, "GetAllMessageMissing", (m, q) => store.Messages.Where(x => x.Id > Number(q["messageId"])).ToList());
            Post<MessageTextModel>(api, "GetMessageIdByMsgCode", (m, q) => store.Messages.Where(x => m != null && x.Code == m.Code).Select(x => x.Id).FirstOrDefault());
            Post<MessageRecentModel>(api, "AddMessageRecent", (m, q) => AddRecent(store, m));
            Post<UserRequest>(api, "GetAllMessageRecent", (m, q) => Recents(store, m != null ? m.UserName : q["userName"].ToString(), m != null ? m.Id : 0));
            Post<object>(api, "GetAllMessageRecentMissingById", (m, q) => Recents(store, q["userName"], Number(q["messageId"])));
            Post<GroupModel>(api, "AddUserToGroup", (m, q) => m != null && !string.IsNullOrEmpty(m.GroupName) && !string.IsNullOrEmpty(m.UserName)
                && !store.Groups.Any(g => ChatStore.Same(g.GroupName, m.GroupName) && ChatStore.Same(g.UserName, m.UserName)) && Add(store.Groups, m));
            Post<GroupModel>(api, "DeleteUserFromGroup", (m, q) => m != null
                && store.Groups.RemoveAll(g => ChatStore.Same(g.GroupName, m.GroupName) && ChatStore.Same(g.UserName, m.UserName)) > 0);
        }

        /// <summary>
        /// POST route: the JSON body (if any) as T and the query string in, the answer out as JSON, under the store's lock.
        /// </summary>
        private static void Post<T>(RouteGroupBuilder api, string name, Func<T, IQueryCollection, object> answer) where T : class
        {
            api.MapPost(name, async (HttpRequest request) =>
            {
                var body = await new StreamReader(request.Body).ReadToEndAsync();
                var model = string.IsNullOrWhiteSpace(body) ? null : JsonConvert.DeserializeObject<T>(body);
                var store = request.HttpContext.RequestServices.GetRequiredService<ChatStore>();
                object result;
                lock (store.Sync)
                {
                    result = answer(model, request.Query);
                }
                return Results.Content(JsonConvert.SerializeObject(result), "application/json");
            });
        }

        private static bool Add<T>(List<T> list, T item)
        {
            list.Add(item);
            return true;
        }

        private static int Number(string value)
        {
            decimal number;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? (int)number : 0;
        }

        /// <summary>
        /// A device is known by its DeviceID (its token when it has none) within one app.
        /// </summary>
        private static bool SaveDevice(ChatStore store, RegisterDeviceModel model, bool create, bool update)
        {
            if (model == null || string.IsNullOrEmpty(model.Token))
                return false;
            var index = store.Devices.FindIndex(d => d.AppsID == model.AppsID
                && (string.IsNullOrEmpty(model.DeviceID) ? d.Token == model.Token : d.DeviceID == model.DeviceID));
            if (index < 0 ? !create : !update)
                return false;
            if (index < 0)
                store.Devices.Add(model);
            else
                store.Devices[index] = model;
            return true;
        }

        private static bool AddMessage(ChatStore store, MessageTextModel model)
        {
            if (model == null || string.IsNullOrEmpty(model.Code) || string.IsNullOrEmpty(model.UserNameFrom)
                || store.Messages.Any(m => m.Code == model.Code))
                return false;
            model.Id = ++store.NextId;
            model.IsSend = false;
            if (model.DateCreate == default(DateTime))
                model.DateCreate = DateTime.Now;
            store.Messages.Add(model);
            return true;
        }

        /// <summary>
        /// The receiver confirms a message of userName (its sender).
        /// </summary>
        private static bool MarkSent(ChatStore store, string messageCode, string userName)
        {
            var message = store.Messages.FirstOrDefault(m => m.Code == messageCode && ChatStore.Same(m.UserNameFrom, userName));
            if (message == null)
                return false;
            message.IsSend = true;
            return true;
        }

        private static List<MessageTextModel> FindMessages(ChatStore store, IQueryCollection q)
        {
            DateTime from, to;
            bool isSend;
            var hasFrom = DateTime.TryParseExact(q["dateFrom"], DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out from);
            var hasTo = DateTime.TryParseExact(q["dateTo"], DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out to);
            var hasIsSend = bool.TryParse(q["isSend"], out isSend);
            string userSend = q["userSend"], userReceived = q["userReceived"];
            return store.Messages.Where(m => (!hasFrom || m.DateCreate >= from) && (!hasTo || m.DateCreate <= to)
                && (string.IsNullOrEmpty(userSend) || ChatStore.Same(m.UserNameFrom, userSend))
                && (string.IsNullOrEmpty(userReceived) || ChatStore.Same(m.UserNameTo, userReceived))
                && (!hasIsSend || m.IsSend == isSend)).ToList();
        }

        /// <summary>
        /// One recent message per pair of users: a new one replaces the pair's last.
        /// </summary>
        private static bool AddRecent(ChatStore store, MessageRecentModel model)
        {
            if (model == null || string.IsNullOrEmpty(model.UserNameFrom) || string.IsNullOrEmpty(model.UserNameTo))
                return false;
            store.Recents.RemoveAll(r => (ChatStore.Same(r.UserNameFrom, model.UserNameFrom) && ChatStore.Same(r.UserNameTo, model.UserNameTo))
                || (ChatStore.Same(r.UserNameFrom, model.UserNameTo) && ChatStore.Same(r.UserNameTo, model.UserNameFrom)));
            model.Id = ++store.NextId;
            if (model.DateCreate == default(DateTime))
                model.DateCreate = DateTime.Now;
            store.Recents.Add(model);
            return true;
        }

        private static List<MessageRecentModel> Recents(ChatStore store, string userName, int afterId)
        {
            return store.Recents.Where(r => r.Id > afterId && (ChatStore.Same(r.UserNameFrom, userName) || ChatStore.Same(r.UserNameTo, userName)))
                .OrderByDescending(r => r.Id).ToList();
        }
    }
}

/*
 * Client-side chat service that combines HTTP calls to the chat REST API with real-time pushes
 * through the SignalR connection it inherits from SignalRClient. Most methods build a relative URL
 * under api/Chat, post it through _apiHelper and return the deserialized reply. A few also push
 * over the hub once the server has answered. Fetching messages can fan out into one update post
 * and one hub notice per message that is not yet sent. Query values are put into the URLs as-is by
 * string.Format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENSAVIA.ChatProject.Core;
using Newtonsoft.Json;

namespace RENSAVIA.ChatProject.Client.SignalRClients
{
    /// <summary>
    /// Acts both as the hub client (through the base class) and as the REST client (through
    /// _apiHelper), so each method can pair a server call with a hub push.
    /// </summary>
    public class ChatServices : SignalRClient, IChatServices
    {
        /// <summary>
        /// Templates with {0}… placeholders are filled by string.Format and posted without a body.
        /// The others are posted with a model or request object as the body.
        /// </summary>
        private const string URL_REGISTER_DEVICE = "api/Chat/RegisterDevice";
        private const string URL_UPDATE_REGISTER = "api/Chat/UpdatedRegister";
        private const string URL_CREATEORUPDATE_DEVICE = "api/Chat/CreateOrUpdatedDevice";
        private const string URL_GETALL_USER_HISTORY = "api/Chat/GetAllUserHistory?userName={0}";
        private const string URL_SEND_MESSAGE_USER = "api/Chat/SendMessageUser";
        private const string URL_UPDATE_MESSAGE = "api/Chat/UpdatedMessage?messageCode={0}&userName={1}";
        private const string URL_GETALL_MESSAGE = "api/Chat/GetAllMessage?dateFrom={0}&dateTo={1}&userSend={2}&userReceived={3}&isSend={4}";
        private const string URL_GETALL_USER_ACTIVE = "api/Chat/GetAllUserActive?userName={0}";
        private const string URL_ADD_MESSAGE_RECENT = "api/Chat/AddMessageRecent";
        private const string URL_GET_ALL_MESSAGE_RECENT = "api/Chat/GetAllMessageRecent?userName={0}";
        private const string URL_ADD_USER_TO_GROUP = "api/Chat/AddUserToGroup";
        private const string URL_REMOVE_USER_FROM_GROUP = "api/Chat/DeleteUserFromGroup";
        private const string URL_GET_NEW_USER_BY_ID = "api/Chat/GetNewUserById";
        private const string URL_GETALL_MESSAGE_RECENT_MISSING_BY_ID = "api/Chat/GetAllMessageRecentMissingById?userName={0}&messageId={1}";
        private const string URL_GET_NEW_MESSAGE_BY_ID = "api/Chat/GetAllMessageById";
        private const string URL_GET_MESSAGE_ID_BY_CODE = "api/Chat/GetMessageIdByMsgCode";
        private const string URL_GET_MESSAGE_RECENT = "api/Chat/GetAllMessageRecent";
        private const string URL_GET_ALL_MESSAGE_MISSING = "api/Chat/GetAllMessageMissing?messageId={0}";
        /// <summary>
        /// Built from the same urlHost the base class uses for the hub, so REST calls and hub
        /// traffic go to one host.
        /// </summary>
        private readonly IBaseApiService _apiHelper;
        /// <summary>
        /// Every argument goes to the base SignalRClient. Only urlHost is reused here, for the REST
        /// helper.
        /// </summary>
        public ChatServices(string urlHost, string hubName, DeviceOS deviceOS, UserModel currentUser, AppsID appsID) : base(urlHost, hubName, deviceOS, currentUser, appsID)
        {
            _apiHelper = new BaseApiService(urlHost);
        }

        public async Task<bool> RegisterDeviceAsync(RegisterDeviceModel model)
        {
            return await _apiHelper.PostAsync<bool>(URL_REGISTER_DEVICE, model);

        }
        public async Task<bool> UpdatedRegisterAsync(RegisterDeviceModel model)
        {
            return await _apiHelper.PostAsync<bool>(URL_UPDATE_REGISTER, model);

        }

        public async Task<bool> CreateOrUpdateDevice(RegisterDeviceModel model)
        {
            return await _apiHelper.PostAsync<bool>(URL_CREATEORUPDATE_DEVICE, model);

        }

        public async Task<IEnumerable<UserHistoryModel>> GetAllUserHistoryAsync(string userName)
        {
            var url = string.Format(URL_GETALL_USER_HISTORY, userName);
            return await _apiHelper.PostAsync<IEnumerable<UserHistoryModel>>(url);
        }

        public async Task<IEnumerable<UserOnlineModel>> GetAllUserActiveAsync(string currentUser)
        {
            var url = string.Format(URL_GETALL_USER_ACTIVE, currentUser);
            return await _apiHelper.PostAsync<IEnumerable<UserOnlineModel>>(url);
        }
        /// <summary>
        /// The server stores the message first. Only when it returns true is the model, serialized
        /// to JSON, pushed over the hub from UserNameFrom to UserNameTo. On false nothing is pushed
        /// and false is returned.
        /// </summary>
        public async Task<bool> SendMessageUserAsync(MessageTextModel model)
        {
            var isSend = await _apiHelper.PostAsync<bool>(URL_SEND_MESSAGE_USER, model);
            if (isSend)
            {
                await SendMessageUser(model.UserNameFrom, model.UserNameTo, JsonConvert.SerializeObject(model));
            }
            return isSend;

        }
        /// <summary>
        /// The server-side update is awaited before the hub confirmation for messageCode is sent.
        /// This keeps the server state ahead of what other clients are told.
        /// </summary>
        public async Task UpdatedMessageAsync(string messageCode, string userName)
        {
            var url = string.Format(URL_UPDATE_MESSAGE, messageCode, userName);
            await _apiHelper.PostStringAsync(url);
            await SendMessageSusscess(messageCode, userName);
        }

        public async Task<IEnumerable<MessageTextModel>> GetAllMessageAsync(DateTime? dateFrom, DateTime? dateTo, string userSend,
          string userReceived, bool? isSend)
        {
            // The format is day-month-year, a 24-hour time, a space, then three millisecond
            // digits. A null bound becomes an empty string, so its query parameter is present but
            // blank.
            var strFrom = dateFrom == null ? "" : dateFrom.Value.ToString("dd-MM-yyyy HH:mm:ss fff");
            var strTo = dateTo == null ? "" : dateTo.Value.ToString("dd-MM-yyyy HH:mm:ss fff");
            // A null isSend formats as an empty value. true and false format as "True" and
            // "False".
            var url = string.Format(URL_GETALL_MESSAGE, strFrom, strTo, userSend, userReceived, isSend);
            var messagesText = await _apiHelper.PostAsync<IEnumerable<MessageTextModel>>(url);
            if (messagesText != null)
            {
                // Runs only when the server returned a list. Each message in it with IsSend false
                // then triggers UpdatedMessageAsync under userSend before the list is returned.
                await UpdateMessageReceived(messagesText, userSend);
            }
            return messagesText;

        }

        /// <summary>
        /// Does nothing if userName is null or empty. Otherwise it awaits one UpdatedMessageAsync
        /// per matching message in turn, so three unsent messages cost three posts and three hub
        /// notices.
        /// </summary>
        private async Task UpdateMessageReceived(IEnumerable<MessageTextModel> messageTexts, string userName)
        {
            if (!string.IsNullOrEmpty(userName) && messageTexts != null)
                foreach (var messageText in messageTexts.Where(m => !m.IsSend))
                {
                    await UpdatedMessageAsync(messageText.Code, userName);
                }
        }
        public async Task<IEnumerable<MessageRecentModel>> GetAllMessageRecentAsync(string userName)
        {
            var url = string.Format(URL_GET_ALL_MESSAGE_RECENT, userName);
            return await _apiHelper.PostAsync<IEnumerable<MessageRecentModel>>(url);
        }

        public async Task<bool> AddMessageRecentAsync(MessageRecentModel model)
        {
            return await _apiHelper.PostAsync<bool>(URL_ADD_MESSAGE_RECENT, model);
        }

        public async Task<bool> AddUserToGroup(GroupModel model)
        {
            return await _apiHelper.PostAsync<bool>(URL_ADD_USER_TO_GROUP, model);
        }

        public async Task<bool> DeleteUserFromGroup(GroupModel model)
        {
            return await _apiHelper.PostAsync<bool>(URL_REMOVE_USER_FROM_GROUP, model);
        }

        public async Task<IEnumerable<MessageRecentModel>> GetAllMessageRecentMissingByIdAsync(string userName, int messageId)
        {
            var url = string.Format(URL_GETALL_MESSAGE_RECENT_MISSING_BY_ID, userName, messageId);
            return await _apiHelper.PostAsync<IEnumerable<MessageRecentModel>>(url);
        }

        public async Task<IEnumerable<UserHistoryModel>> GetNewUserById(UserRequest userRequest)
        {
            return await _apiHelper.PostAsync<IEnumerable<UserHistoryModel>>(URL_GET_NEW_USER_BY_ID, userRequest);
        }

        public async Task<IEnumerable<MessageTextModel>> GetAllMessageById(MessageModelRequest msgRequest)
        {
            return await _apiHelper.PostAsync<IEnumerable<MessageTextModel>>(URL_GET_NEW_MESSAGE_BY_ID, msgRequest);
        }

        /// <summary>
        /// The server maps the model's code to a numeric id. An id of 0 is taken as no match and
        /// nothing is pushed. Any other id pushes the model over the hub, as SendMessageUserAsync
        /// does, before the id is returned.
        /// </summary>
        public async Task<decimal>GetMessageIdByMessageCodeAsync(MessageTextModel model)
        {
            var messageId = await _apiHelper.PostAsync<decimal>(URL_GET_MESSAGE_ID_BY_CODE, model);
            if (messageId!=0)
            {
                await SendMessageUser(model.UserNameFrom, model.UserNameTo, JsonConvert.SerializeObject(model));
            }
            return messageId;
        }

        public async Task<IEnumerable<MessageTextModel>> GetAllMessageMissingByIdAsync(decimal messageId)
        {
            // The decimal id is formatted by string.Format with the current culture before being
            // placed in the query.
            var url = string.Format(URL_GET_ALL_MESSAGE_MISSING, messageId);
            return await _apiHelper.PostAsync<IEnumerable<MessageTextModel>>(url);
        }

        public async Task<IEnumerable<MessageRecentModel>> GetAllMessageRecent(UserRequest msgRequest)
        {
            return await _apiHelper.PostAsync<IEnumerable<MessageRecentModel>>(URL_GET_MESSAGE_RECENT, msgRequest);
        }
    }
}

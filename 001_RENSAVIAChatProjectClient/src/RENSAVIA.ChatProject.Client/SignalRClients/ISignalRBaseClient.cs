using RENSAVIA.ChatProject.Core;
using System;
using System.Threading.Tasks;

namespace RENSAVIA.ChatProject.Client.SignalRClients
{
    public interface ISignalRBaseClient
    {
        /// <summary>
        /// kết nối hubchat
        /// </summary>
        Task Connect(string userName, string displayName, string deviceId, short agency);
        /// <summary>
        /// Kết nối lại hubchat khi user thay đổi staff code
        /// </summary>
        Task ReConnect(string userName, string displayName, string deviceId, short agency);
        /// <summary>
        /// Ngắt kết nối hubchat
        /// </summary>
        void Disconnect();
        /// <summary>
        /// send message to user
        /// </summary>
        Task SendMessageUser(string userNameFrom, string userNameTo, string jsonMessage);
        /// <summary>
        /// Takes a message code and a user name, the same pair UpdatedMessageAsync in IChatServices
        /// takes.
        /// </summary>
        Task SendMessageSusscess(string messageCode, string userName);
        event EventHandler<bool> OnConnectResult;
        /// <summary>
        /// The event carries a MessageTextModel, but ReceivedMessageUser receives a JSON string, so
        /// the JSON has to become a model before the event is raised.
        /// </summary>
        event EventHandler<MessageTextModel> OnReceivedMessageUser;
        event EventHandler<string> OnReceivedMessageGroup;
        event EventHandler<string> OnReceivedMessageAll;
        event EventHandler<string> OnReceivedMessageFail;
        event EventHandler<string> OnReceivedMessageSuccess;
        /// <summary>
        /// The event carries a UserUpdateModel, but ReceivedUpdateUser receives a user name, a
        /// display name and an int action.
        /// </summary>
        event EventHandler<UserUpdateModel> OnReceivedUpdateUser;
        /// <summary>
        /// Server trả lời khi kết nối xong
        /// </summary>
        void ConnectResult(bool result);
        /// <summary>
        /// nhận message to user
        /// </summary>
        void ReceivedMessageUser(string jsonModel);
        /// <summary>
        /// nhận message to group
        /// </summary>
        void ReceivedMessageGroup(string messageText);

        void ReceivedMessageAll(string userName, string messageText);
        void ReceivedMessageFail(string stringFail);
        void ReceivedMessageSuccess(string messageCode);
        void ReceivedUpdateUser(string userName, string displayName, int action);
    }
}

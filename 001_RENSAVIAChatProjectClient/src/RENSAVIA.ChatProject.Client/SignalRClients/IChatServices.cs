using RENSAVIA.ChatProject.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENSAVIA.ChatProject.Client.SignalRClients
{
    /// <summary>
    /// Extends ISignalRClient, so every implementer also carries the hub connection, its events and
    /// CurrentUser.
    /// </summary>
    public interface IChatServices: ISignalRClient
    {
        /// <summary>
        /// Đăng kí thiết bị
        /// </summary>
        [Obsolete("use: CreateOrUpdateDevice")]
        Task<bool> RegisterDeviceAsync(RegisterDeviceModel model);

        /// <summary>
        /// Đăng kí thiết bị
        /// </summary>
        [Obsolete("use: CreateOrUpdateDevice")]
        Task<bool> UpdatedRegisterAsync(RegisterDeviceModel model);
        /// <summary>
        /// Đăng kí thiết bị
        /// </summary>
        Task<bool> CreateOrUpdateDevice(RegisterDeviceModel model);

        /// <summary>
        /// Lấy lịch sử đăng nhập hoặc đăng xuất
        /// </summary>
        Task<IEnumerable<UserHistoryModel>> GetAllUserHistoryAsync(string currentUser);
        /// <summary>
        /// Lấy danh sách onlines
        /// </summary>
        Task<IEnumerable<UserOnlineModel>> GetAllUserActiveAsync(string currentUser);
        /// <summary>
        /// Send message
        /// </summary>
        Task<bool> SendMessageUserAsync(MessageTextModel model);

        /// <summary>
        /// Unlike most calls here, this returns no bool, so callers get no success result back.
        /// </summary>
        Task UpdatedMessageAsync(string messageCode, string userName);
        /// <summary>
        /// Every filter here is nullable; what a null date, user or isSend means is left to the
        /// implementer.
        /// </summary>
        Task<IEnumerable<MessageTextModel>> GetAllMessageAsync(DateTime? dateFrom, DateTime? dateTo, string userSend, string userReceived, bool? isSend);
       

        /// <summary>
        /// Api lấy message recent
        /// </summary>
        Task<IEnumerable<MessageRecentModel>> GetAllMessageRecentAsync(string userName);
        Task<bool> AddMessageRecentAsync(MessageRecentModel model);

        /// <summary>
        /// Adding and removing take the same GroupModel shape.
        /// </summary>
        Task<bool> AddUserToGroup(GroupModel model);
        Task<bool> DeleteUserFromGroup(GroupModel model);

        Task<IEnumerable<MessageRecentModel>> GetAllMessageRecentMissingByIdAsync(string userName, int messageId);

        Task<IEnumerable<UserHistoryModel>> GetNewUserById(UserRequest userRequest);
        Task<IEnumerable<MessageTextModel>> GetAllMessageById(MessageModelRequest msgRequest);
        /// <summary>
        /// Returns a decimal id, the type GetAllMessageMissingByIdAsync takes, while
        /// GetAllMessageRecentMissingByIdAsync takes an int id.
        /// </summary>
        Task<decimal> GetMessageIdByMessageCodeAsync(MessageTextModel model);

        Task<IEnumerable<MessageTextModel>> GetAllMessageMissingByIdAsync(decimal messageId);

       

        Task<IEnumerable<MessageRecentModel>> GetAllMessageRecent(UserRequest msgRequest);
    }
}

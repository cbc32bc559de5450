/*
 * Plain property bags that describe chat users: who they are and on which device, an online or
 * offline change, a stored login or logout entry, an online listing and a lookup request.
 */
using System;

namespace RENSAVIA.ChatProject.Core
{
    /// <summary>
    /// The example program builds one of these for each ChatServices instance to name the user who
    /// connects.
    /// </summary>
    public class UserModel
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string DeviceId { get; set; }
    }

    public class UserUpdateModel
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// ActionType takes UserType.Online or UserType.Offline, telling whether the user came
        /// online or went offline.
        /// </summary>
        public UserType ActionType { get; set; }
    }

    /// <summary>
    /// Lịch sử đăng nhập hoặc đăng xuất
    /// </summary>
    public class UserHistoryModel
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Holds the same Online or Offline value as UserUpdateModel.ActionType, here paired with
        /// the time it was recorded.
        /// </summary>
        public UserType ActionType { get; set; }
        public DateTime DateCreate { get; set; }
    }

    public class UserOnlineModel
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
    }

    public class UserRequest
    {
        public string UserName { get; set; }
        public int Id { get; set; }
    }
}

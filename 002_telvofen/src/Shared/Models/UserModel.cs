using Core.App.Domain;

namespace Shared.Models
{
    /// <summary>
    /// The constructor makes Login non-null and turns the unread-message alert on by default.
    /// </summary>
    public class UserModel
    {
        public UserModel()
        {
            Login = new UserLogin();
            ShowAlertUnReadMessage = true;
        }

        /// <summary>
        ///     What the user typed to log in (sent to UserLogin).
        /// </summary>
        public UserLogin Login { get; set; }

        /// <summary>
        ///     What the server answered to the login; null until the user is logged in.
        /// </summary>
        public UserResponse LoginResponse { get; set; }

        public int NotificationNumber { get; set; }

        public bool ShowAlertUnReadMessage { get; set; }
    }
}

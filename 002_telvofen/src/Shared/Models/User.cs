/*
 * Keeps the current user in memory and saves it as JSON in a private shared preferences file,
 * along with the login time, a token and a notification flag. Save sets the current user and
 * IsLogin and records the login date. LogOut clears both again. GetUser reads back the saved user,
 * but it replaces the current user only while IsLogin is false. IsLogin changes only through Save
 * and LogOut, so after a restart it stays false until Save runs again.
 */
using System;
using System.Globalization;
using Android.Content;
using Newtonsoft.Json;

namespace Shared.Models
{
    /// <summary>
    ///     The user of the app: the one logged in now, and what is kept of it between two starts.
    /// </summary>
    public static class User
    {
        private const string PREFERENCES_NAME = "RENSAVIA.User";
        private const string KEY_USER = "User";
        private const string KEY_LOGIN_DATE = "LoginDate";
        private const string KEY_TOKEN = "Token";
        private const string KEY_UPDATE_NOTIFICATION = "UpdateNotification";
        /// <summary>
        /// LoginIsExpired uses this limit. A login saved 29 days ago is still valid; one saved 31
        /// days ago has expired.
        /// </summary>
        private const int LOGIN_EXPIRED_DAYS = 30;

        private static UserModel _currentUser;

        public static UserModel CurrentUser
        {
            get
            {
                // This never gives null: the first read creates an empty UserModel.
                if (_currentUser == null)
                {
                    _currentUser = new UserModel();
                }
                return _currentUser;
            }
        }

        public static bool IsLogin { get; private set; }

        public static bool IsPlayServicesAvailable { get; set; }

        /// <summary>
        ///     The user saved by the last login (an empty one when there is none); it becomes the current user.
        /// </summary>
        public static UserModel GetUser(Context context)
        {
            UserModel user = null;
            var json = GetPreferences(context).GetString(KEY_USER, null);
            if (!string.IsNullOrEmpty(json))
            {
                // JSON that cannot be read is dropped without notice and treated as if no user had
                // been saved.
                try
                {
                    user = JsonConvert.DeserializeObject<UserModel>(json);
                }
                catch (JsonException)
                {
                }
            }

            if (user == null)
            {
                user = new UserModel();
            }
            // Makes sure Login is not null even when the saved JSON had no Login.
            if (user.Login == null)
            {
                user.Login = new Core.App.Domain.UserLogin();
            }

            if (!IsLogin)
            {
                _currentUser = user;
            }
            return user;
        }

        public static void Save(UserModel user, Context context)
        {
            _currentUser = user;
            // Counts as logged in only when the server's login answer is present. Saving a user
            // with no LoginResponse leaves IsLogin false.
            IsLogin = user != null && user.LoginResponse != null;

            // The date is written in the round-trip "o" format with the invariant culture, so
            // LoginIsExpired can parse it back exactly with RoundtripKind.
            GetPreferences(context).Edit()
                .PutString(KEY_USER, JsonConvert.SerializeObject(user))
                .PutString(KEY_LOGIN_DATE, DateTime.Now.ToString("o", CultureInfo.InvariantCulture))
                .Commit();
        }

        public static void LogOut(Context context)
        {
            _currentUser = new UserModel();
            IsLogin = false;

            // Only the user and the login date are removed. The token and the notification flag
            // stay after logout.
            GetPreferences(context).Edit()
                .Remove(KEY_USER)
                .Remove(KEY_LOGIN_DATE)
                .Commit();
        }

        /// <summary>
        ///     True when the saved login is older than LOGIN_EXPIRED_DAYS.
        /// </summary>
        public static bool LoginIsExpired(Context context)
        {
            var loginDate = GetPreferences(context).GetString(KEY_LOGIN_DATE, null);
            DateTime date;
            // A date that is missing or cannot be parsed counts as not expired.
            if (string.IsNullOrEmpty(loginDate) || !DateTime.TryParse(loginDate, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
            {
                return false;
            }
            return DateTime.Now - date > TimeSpan.FromDays(LOGIN_EXPIRED_DAYS);
        }

        public static string GetToken(Context context)
        {
            return GetPreferences(context).GetString(KEY_TOKEN, null);
        }

        public static void SaveToken(string token, Context context)
        {
            GetPreferences(context).Edit().PutString(KEY_TOKEN, token).Commit();
        }

        public static void SetUpdateNotification(Context context, bool isMustGet)
        {
            GetPreferences(context).Edit().PutBoolean(KEY_UPDATE_NOTIFICATION, isMustGet).Commit();
        }

        public static bool IsMustGetNotification(Context context)
        {
            return GetPreferences(context).GetBoolean(KEY_UPDATE_NOTIFICATION, false);
        }

        private static ISharedPreferences GetPreferences(Context context)
        {
            // Every call opens the same private preferences file again. The Commit calls in this
            // class write to it synchronously.
            return context.GetSharedPreferences(PREFERENCES_NAME, FileCreationMode.Private);
        }
    }
}

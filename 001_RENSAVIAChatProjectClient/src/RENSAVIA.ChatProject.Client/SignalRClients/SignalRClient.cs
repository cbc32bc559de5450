/*
 * Ties a hub connection to one user and one app: connecting and removing that user both send the
 * current user's name and device id, with the app id cast to short, through the base client's
 * Connect and RemoveUser.
 */
namespace RENSAVIA.ChatProject.Client.SignalRClients
{
    using System;
    using System.Threading.Tasks;

    using RENSAVIA.ChatProject.Core;

    public class SignalRClient : SignalRBaseClient, ISignalRClient
    {
        private readonly DeviceOS _deviceOS;
        private readonly AppsID _appsID;

        /// <summary>
        /// Can be swapped through CurrentUser, and later calls use whichever user is set at that
        /// time.
        /// </summary>
        private UserModel _currentUser;
        public UserModel CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        public SignalRClient(string urlHost, string hubName, DeviceOS deviceOS, UserModel currentUser,  AppsID appsID)
            : base(urlHost, hubName)
        {
            _deviceOS = deviceOS;
            _appsID = appsID;
            _currentUser = currentUser;
        }

        public async Task UserConnect()
        {
            // Throws if no current user is set.
            await Connect(_currentUser.UserName, _currentUser.DisplayName, _currentUser.DeviceId, (short)_appsID);
        }

        public async Task UserDisconnect()
        {
            try
            {
                // Any failure here, including a null user, is swallowed, so this call never
                // throws.
                await RemoveUser(_currentUser.UserName, _currentUser.DeviceId, (short)_appsID);
            }
            catch
            {
            }
        }
    }
}

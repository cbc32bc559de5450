/*
 * Carries a device's push token, OS and app for registration, plus optional user and device
 * details.
 */
namespace RENSAVIA.ChatProject.Core
{
    public class RegisterDeviceModel
    {
        /// <summary>
        /// Only Token, DeviceOS and AppsID are set here; the other properties stay null until
        /// assigned.
        /// </summary>
        public RegisterDeviceModel(string token, DeviceOS deviceOS, AppsID appsID)
        {
            Token = token;
            DeviceOS = deviceOS;
            AppsID = appsID;
        }

        public string Token { get; set; }
        public DeviceOS DeviceOS { get; set; }
        public AppsID AppsID { get; set; }
        public string UserName { get; set; }
        public string NRICNo { get; set; }
        public string CEAReg { get; set; }
        public string DeviceBrand { get; set; }
        public string DeviceID { get; set; }
    }
}

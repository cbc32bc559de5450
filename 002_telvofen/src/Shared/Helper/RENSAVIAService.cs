/*
 * Client for the app's web API, built on PropertySearchService and pointed at BaseUrl. Service
 * addresses pass through OnHost, which can replace the scheme and host from an environment
 * variable while keeping the path. The static fields run it once, at type initialization. The
 * network check throttles its toast with an instance flag. Notification calls create a fresh
 * PropertySearchService at URLNotification on each call, and course calls go through one
 * CPDCourseService created on first use. Captcha strings come from a cryptographic random source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using App.Droid;
using RENSAVIA.ChatProject.Client;
using RENSAVIA.ChatProject.Core;
using Core.App.Domain;
using Core.App.Service;
using ServiceStack;
using ResponseResult = Core.App.Domain.ResponseResult;

namespace Shared.Helper
{
	public class RENSAVIAService : PropertySearchService, IAESService
    {
        /// <summary>
        /// The address is fixed when the type initializes. Changing RENSAVIA_HOST afterwards does
        /// not affect it.
        /// </summary>
        public static readonly string SignalRBaseURL = OnHost("http://ws.vendor.example/chatmoapi/");
        public const string SignalRHubName = "RENSAVIA.ChatHub";
        public const DeviceOS SignalRDeviceOS = DeviceOS.Android;


        private static readonly string URLNotification = OnHost("https://ws.vendor.example/clientapi/");
        /// <summary>
        /// This is a constant, so it is not passed through OnHost. Its {0} receives LicenseNo in
        /// URLLOGO.
        /// </summary>
        public const string URLLOGO_FORMAT = "http://ams3.vendor.example/ListingSGV2/Images/CEALogo/{0}.png";
        public const string OSType = "Android";

        private ICPDCourseService _CPDService;

        /// <summary>
        /// Static fields, BaseUrl among them, are initialized before any instance exists, so the
        /// base class always receives the resolved address.
        /// </summary>
        public RENSAVIAService() : base(BaseUrl)
        {
            ContructorEachOS();
        }

        void ContructorEachOS()
        {
            ServiceStack.AndroidPclExportClient.Configure();
        }

        /// <summary>
        /// Instance flag that limits the no-network toast to one every 3 seconds for each service
        /// object.
        /// </summary>
        bool ShowMessage = true;

        /// <summary>
        /// Returns true when an active network is connected or connecting. Otherwise it returns
        /// false and shows a toast only when the caller asks for one and the flag is up.
        /// </summary>
        private bool CheckNetworkConnection(bool isShowMessage = false)
        {
            var connectivityManager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.App.Application.ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;

            if ((activeConnection != null) && activeConnection.IsConnectedOrConnecting)
            {
                return true;
            }

            else
            {
                if (ShowMessage & isShowMessage)
                {
                    Commons.ShowMessage(Android.App.Application.Context.GetString(Resource.String.NetworkRequired));
                    ShowMessage = false; 
                    // new Handler() binds to the calling thread's Looper, so a call that shows the
                    // message must come from a thread with a Looper, such as the UI thread. The
                    // flag comes back up after 3000 ms.
                    new Handler().PostDelayed(() => { ShowMessage = true;}, 3000);
                }
                return false;
            }
        }

        public bool NetworkAvailable(bool showMessageError = false)
        {
            return CheckNetworkConnection(showMessageError);
        }

        /// <summary>
        ///     The url on the host that the RENSAVIA_HOST setting names (e.g. http://127.0.0.1:5080), else as written.
        /// </summary>
        public static string OnHost(string url)
        {
            var host = System.Environment.GetEnvironmentVariable("RENSAVIA_HOST");
            if (string.IsNullOrEmpty(host))
            {
                return url;
            }
            // Takes everything from the first '/' after "://" as the path. The trailing '/' is
            // trimmed from host so the joined path has no double slash. A url with no path after
            // the host yields just the host value.
            var path = url.IndexOf('/', url.IndexOf("://", StringComparison.Ordinal) + 3);
            return host.TrimEnd('/') + (path < 0 ? "" : url.Substring(path));
        }

        /// <summary>
        /// Returns latitude then longitude, or null when the lookup gives no coordinate.
        /// </summary>
        public async Task<List<double>> GetLocationFromAddressAsync(string strAdress)
        {
            CoordinateClass coordinate = null;
            var addressRequest = new AddressRequest() { Address = strAdress };
            coordinate = await TaskHelper.Get(base.GetCoordinateByAddress(addressRequest));

            if (coordinate != null)
            {
                return new List<double>(){coordinate.Map_lat, coordinate.Map_long};
            }

            return null;
        }

        public string URLLOGO
        {
            get
            {
                return string.Format(RENSAVIAService.URLLOGO_FORMAT, RENSAVIAService.LicenseNo);
            }
        }

        public async Task<List<decimal>> GetListIdListingImageAsync (decimal listingID)
        {
            return await GetListIdListingImage(listingID);
        }

        /// <summary>
        /// Waits three seconds, then builds a six-character captcha on the thread pool.
        /// </summary>
        public async Task<string> GetCaptcha()
        {
            await Task.Delay(3000);
            return await Task.Factory.StartNew(() =>
                {
                    return GenerateCaptcha(6);
                });
        }

        /// <summary>
        /// Each character reads four fresh random bytes as an unsigned integer and takes it modulo
        /// the 70-character alphabet, e.g. 145 % 70 = 5 selects '6'. A length of zero or less
        /// returns an empty string.
        /// </summary>
        private string GenerateCaptcha(int lenght)
        {
            if (lenght == 0)
            {
                return string.Empty;
            }

            var chars = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz!@#$%^&*".ToArray();
            var result = string.Empty;

            using (var random = RandomNumberGenerator.Create())
            {
                var buffer = new byte[4];
                for (var i = 0; i < lenght; i++)
                {
                    random.GetBytes(buffer);
                    result += chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)].ToString();
                }
            }

            return result;
        }

        public async Task<List<PushNotifySelectResponse>> PushNotifyGetAllMessageAsync(string userName, string agentName)
        {
            // Notification calls go to a new PropertySearchService on URLNotification each time,
            // not to this instance's BaseUrl.
            return await new PropertySearchService(URLNotification).PushNotifyGetAllMessage(userName, agentName);
        }

        public async Task<List<PushNotifySelectResponse>> PushNotifyGetAllMessageAsync(string userName, string agentName, DateTime fromDate)
        {
            // fromDate is formatted with the current culture, so the month abbreviation follows
            // the device's culture setting.
            return await new PropertySearchService(URLNotification).PushNotifyGetAllMessage(userName, agentName, NotifyRequestEnum.All, fromDate.ToString("dd-MMM-yyyy HH:mm:ss"), 1, 100);
        }

        public async Task<bool> PushNotifyInsertUpdateMessageAsync(int idMsg, string userName, string agentName)
        {
            // Sends the given message id with NotifyRequestEnum.Read.
            return await new PropertySearchService(URLNotification).PushNotifyInsertUpdateMessage(idMsg, userName, agentName, NotifyRequestEnum.Read);
        }

        public ICPDCourseService CPDService
        {
            get
            {
                // Created on first access and reused by the course wrappers below.
                if (_CPDService == null)
                {
                    _CPDService = new CPDCourseService(URLNotification);
                }
                return _CPDService;
            }
        }

        public async Task<List<GetAllCourseByNRICResponse>> GetAllCourseForEncrollByNRIC(string NRIC)
        {
            return await CPDService.GetAllCourseForEncrollByNRIC(NRIC);
        }

        public async Task<CPDCourseDTO> GetCPDCourseByID(decimal courseId)
        {
            return await CPDService.GetCPDCourseByID(courseId);
        }

        public async Task<GetTotalFreeCourseAgent> GetTotalFeeAgent(string NRIC)
        {
            return await CPDService.GetTotalFeeAgent(NRIC);
        }

        public async Task<bool> HaveFreeCPDCourse(string NRIC)
        {
            return await CPDService.HaveFreeCPDCourse(NRIC);
        }

        public async Task<ResponseResult> RegisterCourseForAgent(decimal courseId, string NRIC)
        {
            return await CPDService.RegisterCourseForAgent(courseId, NRIC);
        }

		/// <summary>
		/// Only the constructor reads this field, and the constructor runs after all static
		/// initializers, even though the field is declared last.
		/// </summary>
		public static readonly string BaseUrl = OnHost("https://ws.vendor.example/clientapi/");

		public const string LicenseNo = "L3010008E";

		public const string LinkFacebook = "https://www.facebook.com/ExampleRealtyPage";

		public const AppsID AppsID = AppsID.TALRITIA;

		/// <summary>
		/// These are constants, so they are not routed through OnHost.
		/// </summary>
		public const string UrlAboutUs = "https://ws.vendor.example/clientapi/page/about";
		public const string UrlCarrer = "https://ws.vendor.example/clientapi/page/career";
    }
}

/*
 * Static helpers and extension methods for the Android app: en-US parsing and formatting of dates
 * and numbers, toast messages, a relative-time label, avatar image URL building, a click-debounce
 * flag, and device and Play Services checks. The parsing helpers return null or zero on bad input
 * instead of throwing. The avatar URL templates are resolved once, when the class initializes,
 * through RENSAVIAService.OnHost. The RENSAVIA_HOST override must therefore be in the environment
 * before Commons is first used. The async avatar lookup downloads the image to decide whether to
 * fall back from one identifier to the other.
 */
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Android.Gms.Common;
using Android.Text.Format;
using Android.Util;
using Android.Widget;

namespace Shared.Helper
{
    public static class Commons
    {
        public const string NotificationDateTimeFromat = "dd-MM-yyyy HH:mm:ss";
        public const string DATE_FORMAT_STRING = "dd-MMM-yyyy";
        public const string DATETIME_FORMAT_STRING = "dd-MMM-yyyy hh:mm tt";
        /// <summary>
        /// Unit sizes in seconds for RelativeTime. MONTH counts as 30 days (30 × 86400).
        /// </summary>
        private const int SECOND = 1;
        private const int MINUTE = 60;
        private const int HOUR = 3600;
        private const int DAY = 86400;
        private const int MONTH = 2592000;

        public static CultureInfo CultureInfo
        {
            get
            {
                // Returns the en-US culture on each call. Parsing and formatting below pass it so
                // their results don't depend on the device's culture.
                return System.Globalization.CultureInfo.GetCultureInfo("en-US");
            }
        }

        public static System.Globalization.NumberStyles StyleNumber
        {
            get
            {
                // Accepts group separators and a decimal point but no sign or surrounding
                // whitespace, so "-5" or " 5" would not parse with this style.
                return System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowDecimalPoint;
            }
        }

        public static void ShowMessage(string messageText)
        {
            try
            {
                // Uses the application context, so no Activity is needed. Any exception from
                // building or showing the toast is swallowed, so the caller gets no sign that the
                // message was not shown.
                Toast.MakeText(Android.App.Application.Context, messageText, ToastLength.Short).Show();
            }
            catch (Exception ex)
            {

            }
        }

        public static void ShowMessageLong(string messageText)
        {
            try
            {
                Toast.MakeText(Android.App.Application.Context, messageText, ToastLength.Long).Show();
            }
            catch (Exception ex)
            {

            }
        }

        public static string ToStringFormatStandard(this DateTime datetime)
        {
            // Formats as two-digit day, abbreviated English month name and four-digit year, fixed
            // to en-US whatever the device culture.
            return datetime.ToString(Commons.DATE_FORMAT_STRING, Commons.CultureInfo);
        }

        public static string ToStringFormatStandard(this DateTime datetime, string formatString)
        {
            return datetime.ToString(formatString, Commons.CultureInfo);
        }

        /// <summary>
        /// Accepts any layout DateTime.TryParse recognizes for en-US. Null, empty and unparseable
        /// text all give null.
        /// </summary>
        public static DateTime? ToDateTimeFormatStandard(string dateTimeString)
        {
            if (string.IsNullOrEmpty(dateTimeString))
            {
                return null;
            }

            DateTime rDateTime;

            if (DateTime.TryParse(dateTimeString, Commons.CultureInfo, System.Globalization.DateTimeStyles.None, out rDateTime))
            {
                return rDateTime;
            }

            return null;
        }

        /// <summary>
        /// NumberStyles.Any with en-US allows sign, currency symbol, grouping and exponent, e.g.
        /// "$1,234.50" → 1234.5. Null, empty or unparseable text returns 0, so a real zero and a
        /// failure look the same.
        /// </summary>
        public static double ToDouble(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                double d = 0;

                if (double.TryParse(value, System.Globalization.NumberStyles.Any, Commons.CultureInfo, out d))
                {
                    return d;
                }
            }
            return 0;
        }

        public static decimal ToDecimal(this string value)
        {
            // Whitespace-only text is caught here and also gives zero.
            if (!string.IsNullOrWhiteSpace(value))
            {
                decimal d;
                d = 0;

                if (decimal.TryParse(value, System.Globalization.NumberStyles.Any, Commons.CultureInfo, out d))
                {
                    return d;
                }
            }
            return decimal.Zero;
        }





        /// <summary>
        /// Buckets the absolute age in seconds, so a future time also reads as "… ago". Thresholds
        /// are checked in order, and the count shown comes from the matching TimeSpan component.
        /// For example, 100 s → "a minute ago", 3000 s (past 45 minutes) → "an hour ago", 3 h → "3
        /// hours ago", 40 days → floor(40 / 30) = 1 → "one month ago".
        /// </summary>
        public static string RelativeTime(DateTime yourDate)
        {
            var ts = new TimeSpan(DateTime.Now.Ticks - yourDate.Ticks);
            double delta = Math.Abs(ts.TotalSeconds);

            if (delta < 1 * Commons.SECOND)
                return "just now";

            if (delta < 1 * Commons.MINUTE)
                return ts.Seconds == 1 ? "one second ago" : ts.Seconds + " seconds ago";

            if (delta < 2 * Commons.MINUTE)
                return "a minute ago";

            if (delta < 45 * Commons.MINUTE)
                return ts.Minutes + " minutes ago";

            if (delta < 90 * Commons.MINUTE)
                return "an hour ago";

            if (delta < 24 * Commons.HOUR)
                return ts.Hours + " hours ago";

            if (delta < 48 * Commons.HOUR)
                return "yesterday";

            if (delta < 30 * Commons.DAY)
                return ts.Days + " days ago";

            // From 360 days (12 months of 30 days) the count switches to 365-day years, so ages
            // from 360 to 729 days all give "one year ago".
            if (delta < 12 * Commons.MONTH)
            {
                int months = Convert.ToInt32(Math.Floor((double)ts.Days / 30));
                return months <= 1 ? "one month ago" : months + " months ago";
            }
            else
            {
                int years = Convert.ToInt32(Math.Floor((double)ts.Days / 365));
                return years <= 1 ? "one year ago" : years + " years ago";
            }
        }

        /// <summary>
        /// The template takes the identifier as {0} and optional "/width" and "/height" segments as
        /// {1} and {2}.
        /// </summary>
        static string UrlGetAvataFindAgent = RENSAVIAService.OnHost("https://ws.vendor.example/clientapi/image/listing/agent/{0}{1}{2}");
        static string UrlGetAvata = RENSAVIAService.OnHost("https://ws.vendor.example/clientapi/image/agent/{0}{1}{2}");
        public static string GetUrlAvataFindAgent(string ceaReg, int width, int height)
        {
            return FormatStringAvatar(UrlGetAvataFindAgent, ceaReg, width, height);
        }

        public static string GetUrlAvata(string ceaReg, int width, int height)
        {
            // Trim runs before any null check, so ceaReg must not be null here, unlike in the
            // async overload.
            ceaReg = ceaReg.Trim();
            return FormatStringAvatar(UrlGetAvata, ceaReg, width, height);
        }

        /// <summary>
        /// Builds the URL from ceaNo and downloads the image once. If no bytes come back, or ceaNo
        /// is empty and so gives an empty URL, the URL is rebuilt from userId and returned without
        /// being checked.
        /// </summary>
        public async static Task<string> GetUrlAvata(string ceaNo, string userId, int width = 0, int height = 0)
        {

            ceaNo = (ceaNo ?? "").Trim();
            var url = FormatStringAvatar(UrlGetAvata, ceaNo, width, height);
            if (!await UrlImageHasValueAsync(url))
            {
                userId = (userId ?? "").Trim();
                url = FormatStringAvatar(UrlGetAvata, userId, width, height);
            }

            return url;
        }

        private static string FormatStringAvatar(string urlBase, string ceaReg, int width, int height)
        {
            // Returns "" when the identifier or the template is empty. A zero width or height
            // drops that segment, e.g. "ABC", 100, 0 fills the template with "ABC", "/100", "".
            if (string.IsNullOrEmpty(ceaReg))
            {
                return "";
            }

            ceaReg = ceaReg.Trim();
            if (string.IsNullOrEmpty(urlBase))
            {
                return "";
            }

            string strWidth = "";
            string strHeight = "";

            if (width != 0)
            {
                strWidth = "/" + width.ToString();
            }

            if (height != 0)
            {
                strHeight = "/" + height.ToString();
            }

            return string.Format(urlBase, ceaReg, strWidth, strHeight);


        }

        private async static Task<bool> UrlImageHasValueAsync(string url)
        {
            // An empty URL counts as no image. So does a null or zero-length download result.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            var result = await TaskHelper.Get(new WebClient().DownloadDataTaskAsync(new Uri(url)));

            if (result == null || result.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Formats with the current culture, not Commons.CultureInfo. "#,###" rounds to whole units
        /// and "#,###.##" keeps up to two decimals, e.g. 1234.567 → "1,235" or "1,234.57" with
        /// en-US separators. A value of 0 gives "" in both cases, because # digits print no zero.
        /// Any other enum value gives an empty string.
        /// </summary>
        public static string GetFormatCurrency(this double currency, CurrencyFormatEnum currencyFormat)
        {
            switch (currencyFormat)
            {
                case CurrencyFormatEnum.NoneDecimal:
                    return currency.ToString("#,###");
                case CurrencyFormatEnum.TwoDecimal:
                    return currency.ToString("#,###.##");
                default:
                    return string.Empty;
            }
        }

        public static string GetDeviceID(Android.Content.Context context)
        {
            // Reads the Settings.Secure ANDROID_ID value through the given context's content
            // resolver.
            return Android.Provider.Settings.Secure.GetString(context.ContentResolver,
                                                              Android.Provider.Settings.Secure.AndroidId);
        }


        /// <summary>
        /// Templates for string.Format. {0} takes the text placed in front.
        /// </summary>
        public static string MessageServerError = "Can not connect to server";
        public static string MessageIncorrectFormat = "{0} incorrect format";
        public static string NotZeroOrBlank = "{0} not equal to 0 or blank";

        #region Touch Handler

        private const int TimeDelay = 500; // 0.5 second
        /// <summary>
        /// One static flag is shared by every view passed to ClickHandle. An accepted call
        /// therefore blocks the next call, for any view, for TimeDelay milliseconds.
        /// </summary>
        private static bool Clickable { get; set; } = true;

        /// <summary>
        /// Subscribes eventHandler to obj.Click rather than invoking it. A call made while the flag
        /// is down is ignored, and each accepted call adds one more subscription.
        /// </summary>
        public static void ClickHandle<T>(this T obj, EventHandler eventHandler) where T : Android.Views.View
        {
            if (!Clickable)
            {
                return;
            }

            Clickable = false;

            obj.Click += eventHandler;

            // The continuation puts the flag back up after the 500 ms delay.
            System.Threading.Tasks.Task.Delay(TimeDelay).ContinueWith((r) =>
                                                                           {
                    Clickable = true;
                });

        }
        #endregion

        public static bool CheckPlayServicesAvailable(Android.Content.Context context)
        {
            // Returns true only when the result is Success. Otherwise it logs whether the user
            // could resolve the problem and returns false, with no dialog shown in either case.
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(context);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    string errorString = GoogleApiAvailability.Instance.GetErrorString(resultCode);

                    Log.Debug("=Log=", string.Format("There is a problem with Google Play Services on this device: {0} - {1}", resultCode, errorString));
                }
                else
                {
                    Log.Debug("=Log=", "Sorry, this device is not supported");
                }

                return false;
            }
            return true;
        }

        /// <summary>
        /// Resolves a string resource through the activity. A null activity gives an empty string.
        /// </summary>
        public static string StringValue(this int resourceId, Android.App.Activity context)
        {
            if (context == null)
            {
                return "";
            }

            return context.GetString(resourceId);
        }

        public delegate void DialogEventHandler(object sender, DialogEventArgs e);

        /// <summary>
        /// Arguments for DialogEventHandler: display text plus an untyped payload the handler has
        /// to cast.
        /// </summary>
        public class DialogEventArgs : EventArgs
        {
            public string Text { get; set; }

            public object Data { get; set; }
        }

      
    }
}

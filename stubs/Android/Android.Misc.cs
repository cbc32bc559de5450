// Stand-in for the smaller parts of Mono.Android the app's code names: Android.Provider (Settings.Secure,
// MediaStore, DocumentsContract), Android.Telephony, Android.Locations, Android.Media, Android.Preferences (empty),
// Android.Webkit, Android.Manifest and the framework's own themes (Android.Resource.Style).
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The device's id, made once for its data folder.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // Only android_id gives a value in this stub; Android looks up any secure setting
                // by name.
                return name == AndroidId ? Phone.AndroidId : null;
            }
        }
    }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get { return Android.Net.Uri.Parse("content://media/external/images/media"); } }
            }
        }

        public static class Video
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get { return Android.Net.Uri.Parse("content://media/external/video/media"); } }
            }
        }

        public static class Audio
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri { get { return Android.Net.Uri.Parse("content://media/external/audio/media"); } }
            }
        }
    }

    /// <summary>The device's gallery answers with file uris, which are no document uris.</summary>
    public static class DocumentsContract
    {
        public static bool IsDocumentUri(Context context, Android.Net.Uri uri)
        {
            return uri != null && uri.Scheme == "content" && uri.Path.Contains("/document/");
        }

        public static string GetDocumentId(Android.Net.Uri uri)
        {
            var path = uri.Path;
            return path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}

namespace Android.Telephony
{
    public enum SimState
    {
        Ready = 5,
    }

    public class TelephonyManager : Java.Lang.Object
    {
        internal static readonly TelephonyManager Instance = new TelephonyManager();

        /// <summary>
        /// Always Ready here, whereas Android reports the SIM's actual state.
        /// </summary>
        public SimState SimState { get { return SimState.Ready; } }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        internal Location()
        {
        }

        public double Latitude { get; internal set; }
        public double Longitude { get; internal set; }
    }

    public enum Accuracy
    {
        Fine = 1,
    }

    public enum Availability
    {
        Available = 2,
    }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }

    /// <summary>The device has one provider, GPS.</summary>
    public class LocationManager : Java.Lang.Object
    {
        internal static readonly LocationManager Instance = new LocationManager();

        public IList<string> GetProviders(Criteria criteria, bool enabledOnly)
        {
            // Ignores criteria and enabledOnly and always gives "gps"; Android filters providers
            // by both.
            return new List<string> { "gps" };
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Notification = 2,
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            // Ignores type, whereas Android gives a different default for each ringtone type.
            return Android.Net.Uri.Parse("content://settings/system/notification_sound");
        }
    }

    public enum Orientation
    {
        Normal = 1,
        FlipHorizontal = 2,
        Rotate180 = 3,
        FlipVertical = 4,
        Transpose = 5,
        Rotate90 = 6,
        Transverse = 7,
        Rotate270 = 8,
    }

    /// <summary>Reads nothing of the file: every picture stands as it was taken.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        public ExifInterface(string filename)
        {
        }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            return defaultValue;
        }
    }
}

namespace Android.Preferences
{
    /// <summary>The app's files import this namespace and use nothing of it; this keeps the namespace there.</summary>
    static class Namespace
    {
    }
}

namespace Android.Webkit
{
    /// <summary>Marks a method a page's script may call (API 17 and later).</summary>
    public sealed class JavascriptInterfaceAttribute : System.Attribute
    {
    }

    public interface IValueCallback : Java.Lang.IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }

        public void SetSupportZoom(bool support)
        {
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public class FileChooserParams : Java.Lang.Object
        {
        }
    }

    /// <summary>Keeps the URL it was asked to load (the device shows it); the client hears the page start and finish.</summary>
    public class WebView : Android.Views.ViewGroup
    {
        WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        internal string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Does nothing in this stub, so no chrome callbacks such as file choosing ever fire.
        /// </summary>
        public void SetWebChromeClient(WebChromeClient client)
        {
        }

        /// <summary>
        /// Does nothing here, so a page's script can never reach obj, unlike Android.
        /// </summary>
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName)
        {
        }

        public void Destroy()
        {
        }

        public void LoadUrl(string url)
        {
            Url = url;
            if (client != null)
            {
                var loading = client;
                UiLoop.Post(() =>
                {
                    loading.OnPageStarted(this, url, null);
                    loading.OnPageFinished(this, url);
                });
            }
        }

    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resources the app's code names: themes, which the stand-in does not draw.</summary>
    public static class Resource
    {
        public static class Style
        {
            public const int Theme = 16973829;
            public const int ThemeNoTitleBar = 16973830;
        }
    }
}

namespace Android.Animation
{
    /// <summary>The app's files import this namespace and use nothing of it; this keeps the namespace there.</summary>
    static class Namespace
    {
    }
}

// Stand-in for Mono.Android's Android.Net namespace: Uri over System.Uri, and a connectivity manager that reports
// the device's network, which is always connected.
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        readonly System.Uri uri;

        Uri(string text)
        {
            this.text = text;
            System.Uri.TryCreate(text, UriKind.Absolute, out uri);
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        }

        public string Scheme { get { return uri != null ? uri.Scheme : null; } }

        public string Authority { get { return uri != null ? uri.Authority : null; } }

        public string Path { get { return uri != null ? System.Uri.UnescapeDataString(uri.AbsolutePath) : text; } }

        public override string ToString() { return text; }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnectedOrConnecting { get { return true; } }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal static readonly ConnectivityManager Instance = new ConnectivityManager();

        public NetworkInfo ActiveNetworkInfo
        {
            // Never null here; Android gives null when no network is active.
            get { return new NetworkInfo(); }
        }
    }
}

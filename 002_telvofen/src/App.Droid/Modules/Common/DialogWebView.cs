using Android.OS;
using Android.Views;
using Android.Webkit;
using App.Droid.Helpers;
using Shared.Helper;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     A page of the web (a payment, the vendor's tools, support) in a dialog over the app, with its title and a back
    ///     button; Dismissed is raised when it closes.
    /// </summary>
    public class DialogWebView : Android.Support.V4.App.DialogFragment
    {
        private readonly string url;
        private readonly string title;
        private readonly int iconId;
        private bool isDismissed;

        public event Commons.DialogEventHandler Dismissed;

        /// <param name="iconId">the back button's image (0: ic_back)</param>
        /// <param name="isClear">isClear, isWDSTools, isCreditCard, isSupport: the kind of page; the WebView loads each alike</param>
        public DialogWebView(string url, string title = "", int iconId = 0, bool isClear = false, bool isWDSTools = false,
            bool isCreditCard = false, bool isSupport = false)
        {
            this.url = url;
            this.title = title;
            this.iconId = iconId;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle(StyleNoFrame, Android.Resource.Style.ThemeNoTitleBar);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            var view = inflater.Inflate(Resource.Layout.Dialog_WebView, null);
            var titleBar = new Title(this, view, Resource.Id.DialogWebView_Title, true, true, false, iconId == 0 ? Resource.Drawable.ic_back : iconId, 0, title);
            titleBar.btnLeft.Click += (s, a) => Dismiss();

            var webView = (WebView)view.FindViewById(Resource.Id.DialogWebView_WebView);
            webView.Settings.JavaScriptEnabled = true;
            webView.SetWebViewClient(new WebViewClient());
            webView.LoadUrl(url);
            return view;
        }

        public override void Dismiss()
        {
            base.Dismiss();
            if (!isDismissed)
            {
                isDismissed = true;
                Dismissed?.Invoke(this, new Commons.DialogEventArgs { Text = url });
            }
        }
    }
}

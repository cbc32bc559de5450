using Android.Webkit;

namespace App.Droid.Modules.Common
{
    /// <summary>A screen that shows a web page: loading while the page loads, its content once loaded.</summary>
    public interface IWebClientLoad
    {
        void ShowLoading();
        void HideLoading();
    }

    /// <summary>Tells the screen when its WebView's page starts and finishes loading.</summary>
    public class WebClient : WebViewClient
    {
        private readonly IWebClientLoad screen;

        public WebClient(IWebClientLoad screen)
        {
            this.screen = screen;
        }

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            screen.ShowLoading();
        }

        public override void OnPageFinished(WebView view, string url)
        {
            screen.HideLoading();
        }
    }
}

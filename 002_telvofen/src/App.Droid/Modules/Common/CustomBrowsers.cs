using Android.Webkit;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     Keeps the pages in the WebView and, when one has loaded, hands its HTML to the page's HtmlViewer (JSInterface).
    /// </summary>
    public class CustomBrowsers : WebViewClient
    {
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            if (url != null && !url.StartsWith("javascript:"))
            {
                view.LoadUrl("javascript:window.HtmlViewer.showHTML(document.documentElement.outerHTML);");
            }
        }
    }
}

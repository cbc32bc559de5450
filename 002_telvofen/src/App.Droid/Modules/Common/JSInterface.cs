using System.Linq;
using System.Text.RegularExpressions;
using App.Droid.Modules.PropertySearch;
using Java.Interop;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The HtmlViewer of a listing's portal page (CustomBrowsers sends it the page): the page's pictures become the
    ///     gallery of the listing (listingId) shown in the fragment.
    /// </summary>
    public class JSInterface : Java.Lang.Object
    {
        private readonly PropertySearch_DialogDetail fragment;

        public JSInterface(PropertySearch_DialogDetail fragment, decimal listingId)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Page script reaches this method under the exported name showHTML.
        /// </summary>
        [Android.Webkit.JavascriptInterface]
        [Export("showHTML")]
        public void ShowHTML(string html)
        {
            // Only quoted absolute http or https src values of img tags are taken. Repeats are
            // dropped, keeping first-seen order. Null html gives an empty list.
            var urls = Regex.Matches(html ?? "", "<img[^>]+src=[\"'](https?://[^\"']+)[\"']", RegexOptions.IgnoreCase)
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            fragment.ReloadGallery(urls);
        }
    }
}

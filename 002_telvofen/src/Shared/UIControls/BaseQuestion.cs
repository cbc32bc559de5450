/*
 * Fragment base that builds a chat page URL from a CEA number and OS, app and device details, and
 * declares empty UI hooks.
 */
using Android.Views;
using Android.Widget;
using Shared.UIControls;

namespace Shared.UIControls
{
	public abstract class BaseQuestion : BaseFragment
	{
        private const string FORMATURL = @"https://ws.vendor.example/partnerapi/page/chat-{0}-{1}-{2}-{3}-{4}";

        protected string GetURL(string ceaNo ,string versionOS, string versionApp, string deviceName)
        {
            // The OS slot is always "Android", so ("R1", "11", "2.0", "Dev") ends the URL with
            // R1-Android-11-2.0-Dev.
            return string.Format(FORMATURL, ceaNo, "Android", versionOS, versionApp, deviceName);
        }

        #region Method

        protected virtual void InitUI()
        {
        }

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }
        #endregion
    }
}

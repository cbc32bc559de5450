/*
 * Abstract fragment base that holds four tab labels, Step 1 to Step 4 in order, as internal
 * constants shared across the assembly.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using App.Droid;
using Shared.Menu;

namespace Shared.UIControls
{
    public abstract class BaseSnapAndPost : BaseFragment
    {
        internal const string TAB_NAME_INFOMATION = "Step 1";
        internal const string TAB_NAME_GALLERY = "Step 2";
        internal const string TAB_NAME_MAP = "Step 3";
        internal const string TAB_NAME_SUMMARY = "Step 4";

        protected BaseSnapAndPost()
        {
        }
    }
}

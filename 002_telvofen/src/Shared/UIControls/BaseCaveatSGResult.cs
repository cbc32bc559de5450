/*
 * Dialog base that adds an empty InitUI hook and valistSort, a fixed array of four lower-case sort
 * keys.
 */
using Android.OS;
using Android.Views;
using Shared.UIControls;
using Android.Widget;

namespace Shared.UIControls
{
    public abstract class BaseCaveatSGResult : BaseDialogFragment
    {
        internal string[] valistSort = new[] { "bedroom", "bathroom", "psf", "all" };

        #region Method

        protected virtual void InitUI()
        {
        }
        #endregion
    }
}

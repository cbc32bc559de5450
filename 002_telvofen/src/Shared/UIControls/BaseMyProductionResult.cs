/*
 * Concrete dialog base that adds only an empty, overridable InitUI hook.
 */
using Android.OS;
using Android.Views;

namespace Shared.UIControls
{
    public class BaseMyProductionResult : BaseDialogFragment
    {
        #region Method

        protected virtual void InitUI()
        {
        }
        #endregion
    }
}

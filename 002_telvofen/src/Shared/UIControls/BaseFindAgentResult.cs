/*
 * Dialog base that inherits the loading helpers from BaseDialogFragment and adds only an empty
 * InitUI hook.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Core.App.Domain;
using Shared.UIControls;

namespace Shared.UIControls
{
    public abstract class BaseFindAgentResult : BaseDialogFragment
    {
        #region Method

        protected virtual void InitUI()
        { 
        }
        #endregion
    }
}

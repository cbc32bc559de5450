/*
 * Abstract BaseFragment subclass whose only addition is an empty virtual InitUI for subclasses to
 * override.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Core.App.Service;

namespace Shared.UIControls
{
	public abstract class BaseExCobrokeTransactions : BaseFragment
	{
        #region Method

        protected virtual void InitUI() 
        {
        }
        #endregion
    }
}

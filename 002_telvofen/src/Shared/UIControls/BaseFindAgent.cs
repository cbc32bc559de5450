/*
 * Abstract fragment base with two empty hooks to override: one builds a title from any View type,
 * and one handles a search click with any EventArgs.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using App.Droid;
using Shared.Menu;
namespace Shared.UIControls
{
	public abstract class BaseFindAgent : BaseFragment
	{
        #region Method

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }

        #endregion

        #region Events

        protected virtual void Search_Click<T>(object sender, T e) where T : EventArgs
        {
        }
        #endregion
    }
}

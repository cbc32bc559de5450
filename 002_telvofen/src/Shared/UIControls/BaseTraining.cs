/*
 * Abstract fragment base with empty UI setup, reload-click and title hooks. Its ReLoad_Click is
 * its own, since BaseFragment declares none.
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
    public abstract class BaseTraining : BaseFragment
    {
        #region Method

        protected virtual void InitUI() 
        {
        }

        #endregion

        #region EVENT

        protected virtual void ReLoad_Click<T>(object sender, T e) where T : EventArgs 
        {
        }

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }
        #endregion
    }

}

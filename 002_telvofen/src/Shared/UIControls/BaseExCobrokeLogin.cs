/*
 * Derives directly from the support Fragment rather than BaseFragment, so it has no slimLock or
 * SelectLeftMenu. It declares only empty title and login-click hooks.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using App.Droid;

namespace Shared.UIControls
{
    public abstract class BaseExCobrokeLogin : Fragment
    {
        #region Method

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }
        #endregion

        #region Events

        protected virtual void Login_Click<T>(object sender, T e) where T : EventArgs
        {
        }
        #endregion
    }
}

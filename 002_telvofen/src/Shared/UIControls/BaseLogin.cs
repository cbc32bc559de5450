/*
 * Dialog base whose hooks are abstract, unlike those of the other bases. Every subclass must
 * implement the login click, Login and GetRememberUser.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Core.App.Domain;
using Core.App.Service;
using Shared.UIControls;

namespace Shared.UIControls
{
    public abstract class BaseLogin : DialogFragment
    {
        #region Events

        protected abstract void ButtonLogin_Click<T>(object sender, T e) where T : EventArgs;

        protected abstract void Login();

        protected abstract void GetRememberUser();
        #endregion
    }
}

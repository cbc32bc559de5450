/*
 * Fragment base, not derived from BaseFragment, with empty hooks for the title, the submit click
 * and a success callback that receives a ResponseRegisterExCobroke. Subclasses override these
 * hooks.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using App.Droid;
using Core.App.Domain;

namespace Shared.UIControls
{
    public abstract class BaseExCobrokeRegister : Fragment
    {
        #region Method

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }
        #endregion

        #region Events

        protected virtual void Submit_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void RegisterSuccess(ResponseRegisterExCobroke excResponse)
        {
        }
        #endregion
    }
}

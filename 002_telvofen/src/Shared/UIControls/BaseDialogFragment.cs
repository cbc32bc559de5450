/*
 * Dialog-fragment base that holds a Loading control and forwards show, hide, reload and error
 * states to it. It also declares empty hooks for subclasses to override.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using App.Droid.Modules.Common;
using System.Threading;

namespace Shared.UIControls
{
    public abstract class BaseDialogFragment : DialogFragment
    {
        /// <summary>
        /// An initial count of 1 lets only one holder in at a time, so subclasses can serialise
        /// their async work.
        /// </summary>
        protected readonly SemaphoreSlim slimLock = new SemaphoreSlim(1);
        protected Title title;
        protected Loading loading;

        #region Method

        /// <summary>
        /// Each loading method null-checks first, so calling it before loading is assigned does
        /// nothing.
        /// </summary>
        protected virtual void ShowLoading()
        {
            if (loading != null)
            {
                loading.Show();
            }
        }

        protected virtual void HideLoading()
        {
            if (loading != null)
            {
                loading.Hide();
            }
        }

        protected virtual void ShowReload()
        {
            if (loading != null)
            {
                loading.ShowReload();
            }
        }

        protected virtual void ShowError()
        {
            if (loading != null)
            {
                loading.ShowError();
            }
        }
        #endregion

        #region Event

        protected virtual void ReLoad_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void CreatedTitle<T>(T view) where T : View
        {
        }
        #endregion
    }
}

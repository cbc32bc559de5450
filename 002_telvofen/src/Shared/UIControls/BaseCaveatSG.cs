/*
 * Abstract fragment base that declares empty virtual hooks for building the screen, loading picker
 * data and handling clicks. A subclass overrides the hooks it needs and wires them to its views.
 * Calling a hook that has not been overridden does nothing.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace Shared.UIControls
{
    public abstract class BaseCaveatSG : BaseFragment
    {
        #region Method

        protected virtual void InitUI()
        {
        }

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }

        protected virtual void GetDistrict()
        {
        }

        protected virtual void GetPropertyCat()
        {

        }

        protected virtual void GetTenure()
        {

        }
        #endregion

        #region Events

        /// <summary>
        /// Generic over the event-args type, so the same handler fits any event whose args derive
        /// from EventArgs.
        /// </summary>
        protected virtual void Reset_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void Search_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void AreaUnit_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void AreaType_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        /// <summary>
        /// Constrained to AdapterView.ItemSelectedEventArgs, so it can only be attached to
        /// AdapterView item-selection events.
        /// </summary>
        protected virtual void PropertyCat_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {

        }

        protected virtual void ContactDateFrom_Click<T>(object sender, T e) where T : EventArgs
        {

        }

        protected virtual void ContactDateTo_Click<T>(object sender, T e) where T : EventArgs
        {

        }

        protected virtual void MenuSearch_Click<T>(object sender, T e) where T : EventArgs
        {
        }
        #endregion
    }
}

/*
 * Dialog base with empty InitUI and item-click hooks. The click hook accepts only
 * AdapterView.ItemClickEventArgs, so it fits list item clicks. The Object alias maps to
 * Java.Lang.Object.
 */
using System;
using AndroidDev = Android;
using Android.OS;
using Android.Views;
using Android.Widget;
using Core.App.Domain;
using Shared.UIControls;
using Object = Java.Lang.Object;

namespace Shared.UIControls
{
    public abstract class BaseFloorPlanResult : BaseDialogFragment
    {
        #region Method

        protected virtual void InitUI()
        { 
        }
        #endregion

        #region Events

        protected virtual void Item_Click<T>(object sender, T e) where T : AdapterView.ItemClickEventArgs
        {
        }
        #endregion
    }
}

/*
 * Dialog base with an empty InitUI hook and UrlMap, a URL template with a single {0} placeholder
 * for string.Format.
 */
using System;
using Android.OS;
using Android.Views;
using App.Droid.Modules.Common;
using Core.App.Domain;
using Shared.UIControls;

namespace Shared.UIControls
{
    public abstract class BaseFloorPlanDetail : BaseDialogFragment
    {
        internal string UrlMap = @"http://ams3.vendor.example/listingsgapi/floorplan/map/MVCArea/Home/Index/{0}";

        #region Method

        protected virtual void InitUI()
        {

        }
        #endregion
    }
}

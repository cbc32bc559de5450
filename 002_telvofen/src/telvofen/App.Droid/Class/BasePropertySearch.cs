using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Core.App.Domain;
using Shared.Menu;
using Android.Widget;

namespace Shared.UIControls
{
    public abstract class BasePropertySearch : BaseFragment
    {
        protected string[] validHideBedroom = new[] { "land sale", "landed", "industrial", "retail", "commercial", "apartment" };
        protected string[] validHideBathroom = new[] { "land sale", "landed", "industrial", "retail", "commercial", "apartment" };

        protected List<string> ListPrestige = new List<string>
        {
            "01",
            "02",
            "04",
            "09",
            "10",
            "11"
        };

        #region Method

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }
        #endregion
        }
}

/*
 * Abstract fragment base that holds two public, mutable page URLs, one local and one
 * international, which any holder of the instance can read or replace.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using App.Droid;
using Shared.Menu;
namespace Shared.UIControls
{
    public abstract class BaseInternalProject : BaseFragment
    {
        public string UrlLocal = @"http://www.showcase-agency.example/property-showcase/singapore-residential-sales.aspx"; 
        public string UrlInternal = @"http://www.showcase-agency.example/property-showcase/international-residential-sales.aspx";

        protected BaseInternalProject()
        {
        }
    }
}

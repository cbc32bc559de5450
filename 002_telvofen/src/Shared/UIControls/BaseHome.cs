/*
 * Abstract, member-less BaseFragment subclass whose protected constructor limits creation to
 * subclasses.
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
    public abstract class BaseHome : BaseFragment
    {
        protected BaseHome()
        {
        }
    }
}

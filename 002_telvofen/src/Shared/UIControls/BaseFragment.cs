/*
 * Fragment base shared by most screens; it provides a one-slot semaphore and a helper that checks
 * a left-menu entry by menu id.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading;
using App.Droid;
using Shared.Menu;
using Android.Support.V4.App;

namespace Shared.UIControls
{
    public class BaseFragment : Fragment
    {
        protected SemaphoreSlim slimLock = new SemaphoreSlim(1);

        /// <summary>
        /// Assumes HomePage.Sections and the menu list are in the same order. An unknown id gives
        /// index -1 and leaves the selection unchanged.
        /// </summary>
        public void SelectLeftMenu(int menuId)
        {
            int indexSelect = HomePage.Sections.FindIndex(x => x.Id == menuId);
            if (indexSelect > -1)
            {
                HomePage.LeftMenu.ListView.SetItemChecked(indexSelect, true);
            }
        }
    }
}

using System;
using Shared.Helper;

namespace Shared.Menu
{
    public static class MenuHelper
    {
        /// <summary>
        ///     True while the active menus are being worked out; MenuActivedCompleted is raised when that ends.
        /// </summary>
        public static bool MenuActivedIsBusy { get; private set; }

        public static event EventHandler MenuActivedCompleted;

        /// <summary>
        ///     A menu is active when the app has it among its menu sections.
        /// </summary>
        public static bool CheckMenuIsActived(RENSAVIAService service, MenuItem menuItem)
        {
            // A null item is not active and raises no event.
            if (menuItem == null)
            {
                return false;
            }

            // Busy is set and cleared within this one call, so a handler of MenuActivedCompleted
            // always sees it false.
            MenuActivedIsBusy = true;
            var isActived = MenuSession.GetMenuById(menuItem.Id) != null;
            MenuActivedIsBusy = false;

            MenuActivedCompleted?.Invoke(null, EventArgs.Empty);
            return isActived;
        }
    }
}

/*
 * Builds the app's menu sections from MenuEnum ids, string resources and drawable ids, and
 * resolves each name through the Android application context. Each read of GetAllMenuItems,
 * GetMenuItems or GetMenuById creates new MenuItem objects. Nothing is cached, so a change made to
 * a returned item does not reach later calls. GetMenuById searches the left-menu list, which holds
 * Home and NotificationUnRead as well as the home tiles.
 */
using System.Collections.Generic;
using System.Linq;
using App.Droid;

namespace Shared.Menu
{
    public static class MenuSession
    {
        /// <summary>
        ///     The tiles of the home page.
        /// </summary>
        public static List<MenuItem> GetAllMenuItems
        {
            get
            {
                // The tiles appear in this order. Of these, only SnapAndPost and Training are
                // marked as needing a login.
                return new List<MenuItem>()
                {
                    CreateMenuItem(MenuEnum.PropertySearch, Resource.String.PropertySearch, false, Resource.Drawable.ic_home_propertysearch, Resource.Drawable.ic_menuleft_propertysearch),
                    CreateMenuItem(MenuEnum.CaveatSG, Resource.String.CaveatSG, false, Resource.Drawable.ic_home_caveatsg, Resource.Drawable.ic_menuleft_caveatsg),
                    CreateMenuItem(MenuEnum.HDBTransaction, Resource.String.HDBTransaction, false, Resource.Drawable.ic_home_hdbtransaction, Resource.Drawable.ic_menuleft_hdbtransaction),
                    CreateMenuItem(MenuEnum.SnapAndPost, Resource.String.SnapAndPost, true, Resource.Drawable.ic_home_snapandpost, Resource.Drawable.ic_menuleft_snapandpost),
                    CreateMenuItem(MenuEnum.EventCalendar, Resource.String.EventCalendar, false, Resource.Drawable.ic_home_eventcalendar, Resource.Drawable.ic_menuleft_eventcalendar),
                    CreateMenuItem(MenuEnum.Training, Resource.String.Training, true, Resource.Drawable.ic_home_training, Resource.Drawable.ic_menuleft_training),
                };
            }
        }

        /// <summary>
        ///     The sections of the left menu: home, the tiles of the home page and the notifications.
        /// </summary>
        public static List<MenuItem> GetMenuItems()
        {
            var items = new List<MenuItem>();
            items.Add(CreateMenuItem(MenuEnum.Home, Resource.String.Home, false, Resource.Drawable.ic_home, Resource.Drawable.ic_menuleft_home));
            items.AddRange(GetAllMenuItems);
            // The notification section needs a login, as SnapAndPost and Training do. Home does
            // not.
            items.Add(CreateMenuItem(MenuEnum.NotificationUnRead, Resource.String.Notification, true, Resource.Drawable.ic_notification, Resource.Drawable.ic_menuleft_notification));
            return items;
        }

        public static MenuItem GetMenuById(int id)
        {
            // Returns the first item with a matching id. An id that is not in the list, such as
            // MenuEnum.Question (20), gives null.
            return GetMenuItems().FirstOrDefault(x => x.Id == id);
        }

        private static MenuItem CreateMenuItem(MenuEnum id, int nameResourceId, bool isRequiredLogin, int iconHomePage, int iconMenuLeft)
        {
            // The name is looked up from resources each time an item is created, so every new list
            // reads the string under the configuration in effect at that call.
            return new MenuItem()
            {
                Id = (int)id,
                Name = Android.App.Application.Context.GetString(nameResourceId),
                IsRequiredLogin = isRequiredLogin,
                IconHomePage = iconHomePage,
                IconMenuLeft = iconMenuLeft
            };
        }
    }
}

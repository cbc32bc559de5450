/*
 * The main activity keeps itself and its drawer, left menu and notification line in static
 * members, so that other screens can switch sections, refresh the menu or show a message through
 * static calls. OnCreate must have run before those calls: until it does, NagativeContent returns
 * without doing anything, while UpdateLeftMenu and ShowNotification reach null fragments. OnResume
 * and OnPause mark the app open or closed for push handling. The back key first closes the drawer,
 * then goes to a subscribed screen, then returns to Home, and only on Home leaves the activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using App.Droid.Helpers;
using App.Droid.Modules.Home;
using Shared.Helper;
using Shared.Menu;
using Shared.Models;

namespace App.Droid
{
    /// <summary>
    ///     The launcher activity: the left menu (Frag_MenuLeft) in a drawer, the section opened from it in content_frame
    ///     (Frag_Home first) and a line for short messages (ShowNotification) above.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true, Icon = "@drawable/logo", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HomePage : FragmentActivity
    {
        #region Properties

        /// <summary>
        /// The menu items are read again on each OnCreate and on each UpdateLeftMenu.
        /// </summary>
        public static List<Shared.Menu.MenuItem> Sections { get; private set; }

        /// <summary>
        ///     The menu id of the section shown (-1 before the first one).
        /// </summary>
        public static int LastSelectedSection = -1;

        public static Frag_MenuLeft LeftMenu { get; private set; }

        public static DrawerLayout DrawerLayout { get; private set; }

        public static View DrawerFragment { get; private set; }

        public static Frag_Notification Notification_Fragment { get; private set; }

        /// <summary>
        ///     A screen that handles the back key itself listens here.
        /// </summary>
        public static event EventHandler OnBackPress;

        /// <summary>
        /// The most recently created activity. NagativeContent reaches the fragment manager through
        /// it, and it is null before the first OnCreate.
        /// </summary>
        private static HomePage current;

        #endregion

        #region Override Function

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This is set before the layout and fragments are built, so the static methods called
            // from them use this instance.
            current = this;
            SetContentView(Resource.Layout.HomePage);

            User.IsPlayServicesAvailable = Commons.CheckPlayServicesAvailable(this);
            Sections = MenuSession.GetMenuItems();

            DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            DrawerFragment = FindViewById(Resource.Id.left_drawer);
            FindViewById(Resource.Id.btnLeft).Click += (s, e) => DrawerLayout.OpenDrawer(DrawerFragment);

            Notification_Fragment = new Frag_Notification();
            LeftMenu = new Frag_MenuLeft();
            // Only the notification line and the drawer are filled here. The content frame is
            // filled only through NagativeContent.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.notification_frame, Notification_Fragment)
                .Replace(Resource.Id.left_drawer, LeftMenu)
                .Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The status is open only between OnResume and OnPause, so a push that arrives while
            // the activity is hidden finds the app closed.
            HelperCommons.SetAppStatus(AppStatus.IsOpen);
        }

        protected override void OnPause()
        {
            base.OnPause();
            HelperCommons.SetAppStatus(AppStatus.IsClose);
        }

        /// <summary>
        /// Example: with the drawer open on the Question section and no OnBackPress subscriber, the
        /// first press closes the drawer, the second opens Home, and the third leaves.
        /// </summary>
        public override void OnBackPressed()
        {
            if (DrawerLayout.IsDrawerOpen(DrawerFragment))
            {
                DrawerLayout.CloseDrawer(DrawerFragment);
                return;
            }
            // While any handler is subscribed, it takes every back press, and the key never
            // reaches Home or the exit.
            if (OnBackPress != null)
            {
                OnBackPress(this, EventArgs.Empty);
                return;
            }
            // With the initial value of -1, a back press also opens Home.
            if (LastSelectedSection != (int)MenuEnum.Home)
            {
                NagativeContent(MenuSession.GetMenuById((int)MenuEnum.Home));
                return;
            }
            base.OnBackPressed();
        }

        #endregion

        #region Method

        /// <summary>
        ///     Opens the section of a menu item; one that needs a user asks for the login first.
        /// </summary>
        public static void NagativeContent(Shared.Menu.MenuItem menuItem, Commons.DialogEventHandler loginSuccess = null)
        {
            // A null item, or a call made before any OnCreate, is ignored.
            if (menuItem == null || current == null)
            {
                return;
            }

            if (menuItem.IsRequiredLogin && !User.IsLogin)
            {
                // after a good login the dialog hands back the item asked for, and its section opens
                var login = App.Droid.Modules.Login.Frag_Dialog_Login.NewInstance(menuItem);
                // loginSuccess runs before the section opens. The item is read back from e.Data,
                // and if it is null the recursive call stops at the null check.
                login.Dismissed += (s, e) =>
                {
                    if (loginSuccess != null)
                    {
                        loginSuccess(s, e);
                    }
                    NagativeContent(e.Data as Shared.Menu.MenuItem);
                };
                login.Show(current.SupportFragmentManager, "login");
                return;
            }

            var fragment = CreateFragment(menuItem.Id);
            if (fragment == null)
            {
                // the screen of this section is not in the app yet
                return;
            }

            // Replace drops the previous section and adds nothing to the back stack, so the back
            // key follows the rules in OnBackPressed and does not pop fragments.
            current.SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.content_frame, fragment)
                .Commit();
        }

        /// <summary>
        /// Returns the fragment for a menu id. It returns null for unknown ids and for
        /// NotificationUnRead, which starts its own activity, and in both cases NagativeContent
        /// leaves the content as it is.
        /// </summary>
        private static Android.Support.V4.App.Fragment CreateFragment(int menuId)
        {
            switch ((MenuEnum)menuId)
            {
                case MenuEnum.Home:
                    return Frag_Home.NewInstance();
                case MenuEnum.SnapAndPost:
                    return App.Droid.Modules.SnapAndPost.Frag_SnapAndPost.NewInstance();
                case MenuEnum.Question:
                    return App.Droid.Modules.Question.Frag_Question.NewInstance();
                case MenuEnum.PropertySearch:
                    return Modules.PropertySearch.Frag_PropertySearch.NewInstance();
                case MenuEnum.EventCalendar:
                    return App.Droid.Modules.EventCalendar.Frag_EventCalendar.NewInstance();
                case MenuEnum.CaveatSG:
                    return App.Droid.Modules.CaveatSG.Frag_CaveatSG.NewInstance();
                case MenuEnum.HDBTransaction:
                    return App.Droid.Modules.HDBTransaction.Frag_HDBTransaction.NewInstance();
                case MenuEnum.Training:
                    return App.Droid.Modules.Training.Frag_Training.NewInstance();
                case MenuEnum.NotificationUnRead:
                    // the notifications are an activity of their own, which the push's notification opens too
                    current.StartActivity(new Android.Content.Intent(current, typeof(Modules.Notification.NotificationClass)));
                    return null;
                default:
                    return null;
            }
        }

        public static void Logout(Activity activity)
        {
            User.LogOut(activity);
        }

        /// <summary>
        /// This needs the LeftMenu set by OnCreate. AtlerGlobal checks LeftMenu for null before
        /// calling it.
        /// </summary>
        public static void UpdateLeftMenu()
        {
            Sections = MenuSession.GetMenuItems();
            LeftMenu.RefreshListView();
        }

        /// <summary>
        /// This needs the notification fragment created in OnCreate.
        /// </summary>
        public static void ShowNotification(string message)
        {
            Notification_Fragment.Show(message);
        }

        #endregion
    }
}

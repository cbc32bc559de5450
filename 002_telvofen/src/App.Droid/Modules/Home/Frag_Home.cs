/*
 * Shows the home screen: a grid of menu items sized to fill the inner layout, a footer with the
 * app version, and a badge with the unread notification count. The grid is filled only after the
 * first global layout pass, when the inner layout has a real height. The handler then unregisters
 * itself, loads the menu items once, works out the row height and sets the adapter with a scale
 * animation. Static fields hold the grid, adapter, badge and latest instance, so the static
 * RefreshPage and UpdateNotification can reach them. Unread counts arrive through the left menu's
 * NotificationEventWait event, which is subscribed in OnCreateView and removed in OnDestroyView.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Content.PM;
using Shared.Menu;
using Shared.Models;
using App.Droid.Modules.Common;
using App.Droid.Helpers;
using Android.Util;
using Shared.UIControls;
using System;

namespace App.Droid.Modules.Home
{
    public class Frag_Home : BaseHome, ViewTreeObserver.IOnGlobalLayoutListener
    {

        private View rLayout;
        private static GridViewExtends gridview;
        private List<MenuItem> menuItems;
        private Android.Views.Animations.Animation anim;
        private static Adapter_MenuItem menuItemsAdapter;
        private static Frag_Home context;

        private static TextView txtNotification;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this instance across activity recreation, so menuItems and anim are kept
            // instead of being rebuilt.
            RetainInstance = true;
            Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
            // The grid's scale animation is loaded here and started when the adapter is set in
            // OnGlobalLayout.
            anim = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.grid_scale_animation);
        }
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            SelectLeftMenu((int)MenuEnum.Home);
            HomePage.LastSelectedSection = (int)MenuEnum.Home;

            // Locks the home screen to portrait, either way up, which matches the home_portrait
            // layout used below.
            Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;
        }

        public static Frag_Home NewInstance()
        {
            return new Frag_Home()
            {
                Arguments = new Bundle()
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.home_portrait, null);

            // These static references are replaced each time a view is created, so static callers
            // always work on the newest grid.
            gridview = view.FindViewById<GridViewExtends>(Resource.Id.gridView);
            rLayout = view.FindViewById<View>(Resource.Id.innerLayout);

            // The grid is filled in OnGlobalLayout, because rLayout.Height is still 0 before
            // layout.
            rLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            gridview.ItemClick += gridview_ItemClick;

            //footer
            Helpers.HelperControll.FindTextView(view, Resource.Id.txtAppVersion).Text = VersionApplication.GetVersionNumber(Context);

            //per app
            CreateViewEachApp(view);

            // UpdateNotification uses this static instance to get an Activity for the
            // unread-message dialog.
            context = this;
            return view;
        }
        public override void OnResume()
        {
            base.OnResume();
            // Reloads the animation if it was never loaded, since OnGlobalLayout starts it on the
            // grid.
            if (anim == null)
            {
                anim = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.grid_scale_animation);
            }
        }

        void gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes the same menuItems list given to the adapter, so the clicked cell
            // maps to its menu item.
            HomePage.NagativeContent(menuItems[e.Position]);
        }

        public void OnGlobalLayout()
        {
            ViewTreeObserver obs = rLayout.ViewTreeObserver;
            // API levels below 16 offer only the older RemoveGlobalOnLayoutListener name, so the
            // listener is removed with whichever exists, making this run once.
            if ((int)Android.OS.Build.VERSION.SdkInt < 16)
            {
                obs.RemoveGlobalOnLayoutListener(this);
            }
            else
            {
                obs.RemoveOnGlobalLayoutListener(this);
            }

            Activity.RunOnUiThread(() =>
            {
                // The list is loaded only once, so a retained instance reuses the items it already
                // has.
                if (menuItems == null)
                {
                    menuItems = MenuSession.GetAllMenuItems;
                }
                
                var heightLayout = GetHeightLayout(rLayout);
                // Row height is the layout height divided by the row count, so every row fits
                // without scrolling.
                var heightRow = GetHeightRow(heightLayout, menuItems.Count);

                AppLog.Log(menuItems.Count);
                AppLog.Log(heightLayout);
                AppLog.Log(heightRow);

                menuItemsAdapter = new Adapter_MenuItem(Activity, menuItems, heightLayout, heightRow, User.IsLogin);
                gridview.Adapter = menuItemsAdapter;
                gridview.StartAnimation(anim);
            });

        }

        /// <summary>
        /// Pushes the current login state into the existing adapter and redraws the cells. Before
        /// the first layout the adapter is null, so only the badge is reset. UpdateNotification(0)
        /// always hides the badge.
        /// </summary>
        public static void RefreshPage()
        {
            if (menuItemsAdapter != null && gridview != null)
            {
                menuItemsAdapter.SetLogin(User.IsLogin);
                gridview.InvalidateViews();
            }

            UpdateNotification(0);
        }

        /// <summary>
        /// Gives 0 when the view is null, which makes every row 0 high.
        /// </summary>
        int GetHeightLayout(View vLayout)
        {
            if (vLayout == null)
            {
                return 0;
            }
            return vLayout.Height;
        }
        int GetHeightRow(int heightLayout, int totalItems)
        {
            var col = gridview.NumColumns;
            // Example: 7 items in 3 columns give Math.Ceiling(7/3.0) = 3 rows, so a 900 px layout
            // gives 300 px rows.
            return heightLayout / (int)Math.Ceiling((double)totalItems / col);
        }

        public override void OnDestroyView()
        {            
            base.OnDestroyView();
            OnDestroyEachApp();
        }

        private void CreateViewEachApp(View view)
        {
            HelperControll.FindImageButton(view, Resource.Id.btnNotification).Click += (s, e) => {
                NagativeContent(MenuEnum.NotificationUnRead);
            };

            txtNotification = HelperControll.FindTextView(view, Resource.Id.txtNotification);
            txtNotification.Visibility = ViewStates.Gone;
            UpdateNotification(0);

            // Paired with the unsubscribe in OnDestroyEachApp, so a destroyed view no longer gets
            // counts.
            HomePage.LeftMenu.NotificationEventWait += NotificationEventWait;
        }
        private void OnDestroyEachApp()
        {
            HomePage.LeftMenu.NotificationEventWait -= NotificationEventWait;
        }

        private void NotificationEventWait(object sender, int e)
        {
            // Stores the count on the current user before updating the badge.
            User.CurrentUser.NotificationNumber = e;
            UpdateNotification(e);            
        }

        private static void NagativeContent(MenuEnum menuEnum)
        {
            // Finds the menu item whose Id equals the enum value. If none matches, nothing
            // happens.
            MenuItem menuItem = MenuSession.GetMenuItems().Where(x => x.Id == (int)menuEnum).FirstOrDefault();
            if (menuItem != null)
            {
                HomePage.NagativeContent(menuItem);
            }
        }
        private static void UpdateNotification(int numberMsgUnRead)
        {
            // Zero hides the badge and shows no alert. Any other count shows the number and may
            // show the unread-message dialog.
            if (numberMsgUnRead == 0)
            {
                if (txtNotification != null)
                {
                    txtNotification.Visibility = ViewStates.Gone;
                }
                return;
            }
            else
            {
                if (txtNotification != null)
                {
                    txtNotification.Text = numberMsgUnRead.ToString();
                    txtNotification.Visibility = ViewStates.Visible;
                }
                // Uses the Activity of the most recently created instance, kept in the static
                // context field.
                EventMessageUnRead(context.Activity);
            }
        }

        private static void EventMessageUnRead(Context context)
        {
            if (User.CurrentUser.ShowAlertUnReadMessage)
            {
                // The flag is cleared before the dialog opens, so it appears only once until
                // something sets the flag again. Open goes to the unread notifications item, and
                // Cancel does nothing.
                User.CurrentUser.ShowAlertUnReadMessage = false;

                Confirmation.ConfirmationDialog(context, () => { NagativeContent(MenuEnum.NotificationUnRead); }, () => { },
                    "You have some unread messages. Do you want to open?",
                    "Message",
                    "Open",
                    "Cancel",
                    true,
                    true);
            }
        }
    }
}

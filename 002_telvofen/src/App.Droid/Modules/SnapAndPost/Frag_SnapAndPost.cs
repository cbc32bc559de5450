/*
 * Hosts the multi-step post-property screen. Four panes (information, gallery, map, summary) sit
 * in one inflated layout, a footer fragment switches between them, and the title bar's back and
 * next buttons step through them. A tab change runs from footer.SetNewTabActive to SetTabActive to
 * LoadTabSelected: the old pane is hidden, the child fragment for the new one is created on first
 * use, and the title text and icons are updated. Listing data accumulates in detail and gallery,
 * which child fragments fill through Detail, Gallery and SetLatLng. From the summary tab, next
 * asks for the posting type, uploads the listing and then each photo, and resets the screen to an
 * empty first tab.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using App.Droid.Modules.Common;
using Android.Gms.Maps.Model;
using App.Droid.Helpers;
using Core.App.Domain;
using Shared.Models;
using Android.Support.V4.App;
using Android.Content.PM;
using Shared.Helper;
using Shared.UIControls;
using Core.App.Service;
using System.Threading.Tasks;

namespace App.Droid.Modules.SnapAndPost
{
    public class Frag_SnapAndPost : BaseSnapAndPost
    {
        /// <summary>
        /// Survives configuration changes because RetainInstance is set. OnCreateView detaches it
        /// from its old parent before inflating a new one.
        /// </summary>
        View view;
        /// <summary>
        /// Mirrors the footer's currentActive. It is written at the end of LoadTabSelected.
        /// </summary>
        int currentTab = 0;
        #region define UI Element
        Frag_Footer_SnapAndPost footer;
        Frag_SnapAndPost_Info fragInfo;
        Frag_SnapAndPost_Map fragMap;
        Frag_SnapAndPost_Summary fragSummary;
        Frag_SnapAndPost_Gallery fragGallery;

        View fragmentLayoutInfo;
        View fragmentLayoutGallery;
        View fragmentLayoutMap;
        View fragmentLayoutSummary;

        /// <summary>
        /// Scroll wrappers for the info, gallery and summary panes. The map pane has none and is
        /// toggled through fragmentLayoutMap.
        /// </summary>
        View scrollInfo;
        View scrollGallery;
        View scrollSummary;
        #endregion
        Title title;
        //Recieve data:::
        CreateUpdateReponseListing detail;
        List<Picture> gallery;

        /// <summary>
        /// Callbacks handed to Confirmation for its Yes and No buttons.
        /// </summary>
        public delegate void NoFunction();
        public delegate void YesFunction();

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            SelectLeftMenu((int)Shared.Menu.MenuEnum.SnapAndPost);
            HomePage.LastSelectedSection = (int)Shared.Menu.MenuEnum.SnapAndPost;
            // Locks the activity to portrait, in either direction the sensor reports.
            Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Retaining the instance keeps detail, gallery and the child fragments across
            // recreation. The back-press subscription made here is removed in OnDestroy.
            RetainInstance = true;
            HomePage.OnBackPress += btnBack_Click;
        }

        public static Frag_SnapAndPost NewInstance()
        {
            return new Frag_SnapAndPost { Arguments = new Bundle() };
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (view != null)
            {
                var parent = (ViewGroup)view.Parent;
                if (parent != null)
                {
                    parent.RemoveView(view);
                }
            }
            // Inflation errors are swallowed, and view then keeps its previous value.
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                view = inflater.Inflate(Resource.Layout.Frag_SaP, null);
            }
            catch
            {
            }
            fragmentLayoutInfo = HelperControll.FindView(view, Resource.Id.snapAndPost_layout_info);
            fragmentLayoutMap = HelperControll.FindView(view, Resource.Id.snapAndPost_layout_map);
            fragmentLayoutGallery = HelperControll.FindView(view, Resource.Id.snapAndPost_layout_gallery);
            fragmentLayoutSummary = HelperControll.FindView(view, Resource.Id.snapAndPost_layout_summary);

            scrollInfo = HelperControll.FindView(view, Resource.Id.snapAndPost_scroll_info);
            scrollGallery = HelperControll.FindView(view, Resource.Id.snapAndPost_scroll_gallery);
            scrollSummary = HelperControll.FindView(view, Resource.Id.snapAndPost_scroll_summary);
            // Every scroll pane starts hidden. LoadTabSelected(-1, 0) then shows only the info
            // pane, because position -1 maps to no layout and so nothing is hidden first.
            scrollInfo.Visibility = ViewStates.Gone;
            scrollGallery.Visibility = ViewStates.Gone;
            scrollSummary.Visibility = ViewStates.Gone;

            SetUpTitle(view);
            // The footer is added only on a fresh start. After a restore, the framework recreates
            // it and it finds this fragment again by itself.
            SetUpFooter(savedInstanceState);

            LoadTabSelected(-1, 0);
            // The listing data is emptied every time the view is created.
            detail = new CreateUpdateReponseListing();
            gallery = new List<Picture>();

            return view;
        }
        /// <summary>
        /// On tabs 0–2, next moves one tab forward; for example, currentTab 1 calls
        /// SetNewTabActive(1, 2) to show the map. Leaving tab 0 also hides the keyboard and goes
        /// through the footer's information check. On tab 3 the post is started, or the user is
        /// sent back to gallery if no photo is present.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (currentTab != 3)
            {
                if (footer != null && currentTab == 0)
                {
                    Helpers.HelperCommons.SoftKeyboardHidenOrShow(Activity, true);
                }
                Activity.RunOnUiThread(() =>
                {
                    footer.SetNewTabActive(currentTab, currentTab + 1);
                });
            }
            else
            {
                if (currentTab == 3)
                {
                    if (gallery == null || gallery.Count == 0)
                    {
                        HomePage.ShowNotification("Please take or select at least one photo.");
                        Activity.RunOnUiThread(() =>
                        {
                            // Jumps straight to the gallery tab so the user can add a photo.
                            footer.SetNewTabActive(currentTab, 1);
                        });
                        return;
                    }
                    else
                    {
                        ChooseTypePublic();
                    }
                }
            }
        }

        private void ChooseTypePublic()
        {
            // Dialog that reports the chosen posting type through its mPost event.
            var dialogChooseTypePost = new ChooseTypePublic();
            var transaction = FragmentManager.BeginTransaction();
            dialogChooseTypePost.Show(transaction, "dialog_fragment_choosetype");
            dialogChooseTypePost.mPost += type =>
            {
                // Posting starts 500 ms after the choice, while the dialog is dismissed at once.
                // Only the Internal choice sets InternalCobroke to true.
                new Android.OS.Handler().PostDelayed(delegate
                {
                    detail.InternalCobroke = type == PostTypePublicEnum.Internal;
                    PostItemToServer();
                }, 500);

                dialogChooseTypePost.Dismiss();
            };
        }

        private void Confirmation(YesFunction yesFunction, NoFunction noFunction, string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            builder.SetTitle("Confirmation");
            // Not cancelable, so the dialog closes only through Yes or No.
            builder.SetMessage(message).SetCancelable(false).
                SetPositiveButton("Yes", (s, e) =>
                {
                    yesFunction();
                }).
                SetNegativeButton("No", (s, e) =>
                {
                    noFunction();
                });
            builder.Create().Show();
        }

        /// <summary>
        /// On tab 0, back asks before leaving. Yes pops the back stack up to and including the
        /// HomePage entry when that tag is found in ChildFragmentManager, and otherwise simulates a
        /// tap on the first left-menu item. On other tabs it steps back one, for example from
        /// summary 3 to map 2. No information check runs then, because the old tab is not 0.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (currentTab == 0)
            {
                Confirmation(delegate
                {
                    if (ChildFragmentManager.FindFragmentByTag(FragmentEnum.HomePage.ToString()) != null)
                    {
                        ChildFragmentManager.PopBackStack(FragmentEnum.HomePage.ToString(), Android.Support.V4.App.FragmentManager.PopBackStackInclusive);
                    }
                    else
                    {
                        HomePage.LeftMenu.ListView.PerformItemClick(
                            HomePage.LeftMenu.ListView.Adapter.GetView(0, null, null), 0, 0);
                    }
                }, delegate
                {
                }, "Do you want to exist without saving the data?");
            }
            else
            {
                Activity.RunOnUiThread(() =>
                {
                    footer.SetNewTabActive(currentTab, currentTab - 1);
                });
            }
        }

        /// <summary>
        /// The information fragment validates its form and returns the listing it built. detail is
        /// replaced by that listing only when no error is reported; otherwise the earlier detail
        /// stays.
        /// </summary>
        public void CheckInfomation(out bool error)
        {
            CreateUpdateReponseListing temp;
            error = fragInfo.CheckInfomation(out temp);
            if (!error)
            {
                detail = temp;
            }
        }

        #region Title Bar
        private void SetUpTitle(View view)
        {
            // Starts with the back icon and the disabled-next icon, matching tab 0 in
            // SetTabActive.
            title = new Title(this, view, Resource.Id.snapAndPost_title, true, true, true, Resource.Drawable.more_back, Resource.Drawable.ActionBarNextDisable,
                GetString(Resource.String.menu_PostProperty), false, GravityFlags.Center);

            // Back and next in the title bar drive the same handlers as the hardware back press.
            title.ButtonLeftClick += (s, a) => { btnBack_Click(s, a); };
            title.ButtonRightClick += (s, a) => { btnNext_Click(s, a); };
            UpdateTitle(currentTab);
        }

        // Update the title in the actionbar.
        /*
         * Input:
         * int currentTab:  position of Tab active.
         * Output: void
         * 
         */
        private void UpdateTitle(int currentTab)
        {
            // Stays empty for an unknown tab, which gives "<menu title> - ".
            string tabTitle = "";
            switch (currentTab)
            {
                case 0:
                    tabTitle = TAB_NAME_INFOMATION;
                    break;
                case 1:
                    tabTitle = TAB_NAME_GALLERY;
                    break;
                case 2:
                    tabTitle = TAB_NAME_MAP;
                    break;
                case 3:
                    tabTitle = TAB_NAME_SUMMARY;
                    break;
            }
            // For tab 2, for example, the title becomes the menu_PostProperty string, a " - "
            // separator, and TAB_NAME_MAP.
            title.SetTitle(string.Format("{0} - {1}", GetString(Resource.String.menu_PostProperty), tabTitle));
        }
        #endregion

        #region Footer
        void SetUpFooter(Bundle savedInstanceState)
        {
            if (savedInstanceState == null)
            {
                // This fragment is passed in so the footer can call CheckInfomation and
                // SetTabActive.
                footer = new Frag_Footer_SnapAndPost(this);
                var bundle = new Bundle();
                bundle.PutInt("tabactive", 0);
                footer.Arguments = bundle;
                // Placed through the same FragmentManager that holds this fragment.
                FragmentManager.BeginTransaction().Replace(Resource.Id.snapAndPost_layout_footer, footer).Commit();
            }
        }
        #endregion

        #region Function for action on the Tab
        /// <summary>
        /// Modify the properties of Tab about visibility .
        /// </summary>
        ///  <param name="int oldTab">
        ///  the position of tab before.
        /// </param >
        /// <param name="int selectedTab">
        ///  the position of tab after.
        /// </param >
        private void LoadTabSelected(int oldTab, int selectedTab)
        {
            // GetTabLayoutByPoisition has no entry for map, so map is hidden through its frame
            // layout instead, which is passed only when oldTab is 2.
            ChangeStateVisibilityTab(GetTabLayoutByPoisition(oldTab),
                        oldTab == 2 ? fragmentLayoutMap : null, false);
            switch (selectedTab)
            {
                case 0:
                    // Each child fragment is created and attached only on its first visit and
                    // reused afterwards.
                    if (fragInfo == null)
                    {
                        fragInfo = new Frag_SnapAndPost_Info();
                        ReplaceContents(fragInfo, Resource.Id.snapAndPost_layout_info);
                    }
                    ChangeStateVisibilityTab(scrollInfo);
                    break;
                case 1:
                    if (fragGallery == null)
                    {
                        fragGallery = new Frag_SnapAndPost_Gallery(this);
                        ReplaceContents(fragGallery, Resource.Id.snapAndPost_layout_gallery);
                    }
                    // Leaving the text form for the gallery also hides the soft keyboard.
                    Helpers.HelperCommons.SoftKeyboardHidenOrShow(Activity, true);
                    ChangeStateVisibilityTab(scrollGallery);
                    break;
                case 2:
                    if (fragMap == null)
                    {
                        fragMap = new Frag_SnapAndPost_Map(this);
                        ReplaceContents(fragMap, Resource.Id.snapAndPost_layout_map);
                    }
                    else
                    {
                        // A map that was visited before is re-initialised with false, where the
                        // first visit creates it.
                        fragMap.InitMap(false);
                    }
                    ChangeStateVisibilityTab(null, fragmentLayoutMap);
                    break;
                case 3:
                    if (fragSummary == null)
                    {
                        fragSummary = new Frag_SnapAndPost_Summary(this);
                        ReplaceContents(fragSummary, Resource.Id.snapAndPost_layout_summary);
                    }
                    else
                    {
                        // A summary that was visited before is refreshed so it shows the current
                        // detail.
                        fragSummary.UpdateDetail();
                    }
                    ChangeStateVisibilityTab(scrollSummary);
                    break;
            }
            UpdateTitle(selectedTab);
            currentTab = selectedTab;
        }

        /// <summary>
        /// Add the created fragment into the Fragment!
        ///  <param name="Fragment fragment">
        ///  the fragment to show.
        /// </param >
        /// <param name="int resourceId">
        ///  position ::: Layout.xml
        /// </param >
        /// </summary>
        private void ReplaceContents(Android.Support.V4.App.Fragment fragment, int resourceId)
        {
            // Commit only schedules the transaction, so the child's view appears once the manager
            // runs it.
            FragmentManager.BeginTransaction().Replace(resourceId, fragment).Commit();
        }

        /// <summary>
        /// Either view may be null and is then skipped. Both get the same visibility.
        /// </summary>
        private void ChangeStateVisibilityTab(View content, View frameLayout = null, bool visible = true)
        {
            if (content != null)
            {
                content.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            }
            if (frameLayout != null)
            {
                frameLayout.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// After the pane switch, the title icons are updated. Tab 0 shows the back icon, tabs 1–2
        /// show the back arrow, and only tab 3 shows the enabled next icon.
        /// </summary>
        public void SetTabActive(int oldTab, int selectedTab)
        {
            LoadTabSelected(oldTab, selectedTab);

            switch (selectedTab)
            {
                case 0:
                    ChangeIconTitle(Resource.Drawable.more_back, Resource.Drawable.ActionBarNextDisable);
                    break;
                case 1:
                    ChangeIconTitle(Resource.Drawable.ActionBarBackArrow, Resource.Drawable.ActionBarNextDisable);
                    break;
                case 2:
                    ChangeIconTitle(Resource.Drawable.ActionBarBackArrow, Resource.Drawable.ActionBarNextDisable);
                    break;
                case 3:
                    ChangeIconTitle(Resource.Drawable.ActionBarBackArrow, Resource.Drawable.ActionBarNextEnable);
                    break;
            }
        }

        /// <summary>
        /// Map (2) and any other position return null.
        /// </summary>
        private View GetTabLayoutByPoisition(int position)
        {
            switch (position)
            {
                case 0:
                    return scrollInfo;
                case 1:
                    return scrollGallery;
                case 3:
                    return scrollSummary;
                default:
                    return null;
            }
        }

        public void SetLatLng(LatLng latLng)
        {
            // double.ToString formats with the current culture, so the decimal separator follows
            // the device settings.
            detail.Map_Lat = latLng.Latitude.ToString();
            detail.Map_Long = latLng.Longitude.ToString();
        }

        /// <summary>
        /// An id of 0 leaves that title button unchanged.
        /// </summary>
        private void ChangeIconTitle(int leftImageId, int rightImageId)
        {
            if (title != null)
            {
                if (leftImageId != 0)
                {
                    title.SetBackgroundButtonLeft(leftImageId);
                }

                if (rightImageId != 0)
                {
                    title.SetBackgroundButtonRight(rightImageId);
                }
            }
        }
        #endregion

        #region Get Data and Send to Server
        public List<Picture> Gallery
        {
            // Returns and stores the list reference itself, so child fragments and this fragment
            // share one list.
            get { return gallery; }
            set { gallery = value; }
        }

        public CreateUpdateReponseListing Detail
        {
            get
            {
                return detail;
            }

            set
            {
                detail = value;
            }
        }


        /// <summary>
        /// Does nothing when no network is reported. slimLock comes from the base class and lets
        /// one post run at a time: a second post waits for Release at the end. A loading dialog
        /// stays up while the listing is sent with an empty Photos list. Each photo is then
        /// uploaded on its own against the Listing_Id returned by the server.
        /// </summary>
        private async void PostItemToServer()
        {
            bool isConn = ServiceHelper.Service.NetworkAvailable(true);
            if (isConn)
            {
                await slimLock.WaitAsync();

                var savingFragment = new DialogLoading() { };
                var transaction = FragmentManager.BeginTransaction();
                savingFragment.Show(transaction, "dialog_fragment_saving");


                detail.Photos = new List<CreateListingImage>();
                List<CreateListingImage> photos = new List<CreateListingImage>();
                var ms = "";
                foreach (var pic in gallery)
                {
                    // Files that read back as null bytes are left out of the upload.
                    var fileByte = HelperCommons.FileToBytes(pic.File);
                    if (fileByte != null)
                    {
                        var p = new CreateListingImage { Image = fileByte, ImageText = pic.File.Name };
                        photos.Add(p);
                    }
                }
                detail.Source = "AESTX";

                //login
                if (User.CurrentUser != null && User.CurrentUser.LoginResponse != null)
                {
                    // The agent fields are filled only when a logged-in user with a login response
                    // exists.
                    detail.CEALicense = "L3010008E";
                    detail.Agent_NRIC = User.CurrentUser.LoginResponse.UserId;
                    detail.AgentName = User.CurrentUser.LoginResponse.UserName;
                    detail.AgentMobile1 = User.CurrentUser.LoginResponse.Mobile;
                    detail.CEAReg = User.CurrentUser.LoginResponse.CeaNo;
                }
                var element = await TaskHelper.GetResult<CreateUpdateReponseListing>(
                    ServiceHelper.Service.AddListing(detail));

                // The result is read before the exception check. A missing result without an
                // exception gives the format-fail message.
                var result = element.GetResult<CreateUpdateReponseListing>();
                if (!element.IsException)
                {
                    if (result != null)
                    {
                        foreach (var photo in photos)
                        {
                            var item = new AddListingImage();
                            item.Listing_Id = result.Listing_Id;
                            item.photo = photo;
                            var imageResult = await TaskHelper.GetResult<bool>(ServiceHelper.Service.ListingImageAdd(item));
                            // A failed image upload is logged, and the loop goes on with the next
                            // photo.
                            if (imageResult.IsException)
                            {
                                XamarinLog.Logger.LogException(new System.Exception("Upload Image has problem"), Xamarin.Insights.Severity.Warning);
                                AppLog.Log("Upload Image has problem");
                            }
                        }
                        AppLog.Log(result.Listing_Id.ToString());
                        ms = GetString(Resource.String.tag_snap_successful) + "\n Id: " + result.Listing_Id.ToString();

                        ShowAlter(ms);
                        // Cleared because the success alert already shows the message, so the
                        // toast below is skipped.
                        ms = "";

                        //Clear data SnP
                        DeleteFileAsync(gallery);
                    }
                    else
                    {
                        ms = GetString(Resource.String.tag_snap_format_fail);
                    }
                }
                else
                {
                    ms = GetString(Resource.String.tag_snap_fail);
                }
                if (ms != "")
                {
                    HelperCommons.ShowMessageLong(Context, ms);
                }
                // The dialog is closed and the lock released on every path that reaches here.
                savingFragment.Dismiss();
                slimLock.Release();
            }
        }

        private void ShowAlter(string message)
        {
            // Not cancelable. Tapping OK resets the whole page on the UI thread.
            var alter = new AlertDialog.Builder(Context)
                            .SetPositiveButton("OK", (s, ar) =>
                            {
                                Activity.RunOnUiThread(() =>
                                {
                                    ResetPage();
                                });
                            }).SetCancelable(false).SetMessage(message).Show();
        }

        /// <summary>
        /// Post one image of a listing to the server.
        /// </summary>
        /// <param name="listing_id">
        ///  Id of the listing.
        /// </param >
        /// <param name="photo">
        ///  Image .
        /// </param >
        private async void PostImageAsync(decimal listing_id, CreateListingImage photo)
        {
            // A zero id or null photo skips the call, and the upload's result is discarded.
            if (listing_id == 0 || photo == null)
                return;
            var item = new AddListingImage();
            item.Listing_Id = listing_id;
            item.photo = photo;
            await TaskHelper.GetResult<bool>(ServiceHelper.Service.ListingImageAdd(item));
        }

        private async void DeleteFileAsync(List<Picture> pictures)
        {
            if (pictures == null || pictures.Count == 0)
                return;
            foreach (var p in pictures)
            {
                await TaskHelper.Get(
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // File.DeleteOnExit only marks the file for deletion when the VM exits, so
                        // the file stays on disk until then.
                        p.File.DeleteOnExit();
                    }));
            }
        }

        private void ResetPage()
        {
            // Fresh data objects replace the old ones, then the footer returns to tab 0 and each
            // child clears its own fields.
            detail = new CreateUpdateReponseListing();
            gallery = new List<Picture>();
            footer.SetNewTabActive(currentTab, 0);
            fragInfo.ResetPage();
            fragGallery.ResetPage();
            fragMap.ResetPage();
        }
        #endregion

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Pairs with the subscription in OnCreate, so a destroyed fragment no longer handles
            // back presses.
            HomePage.OnBackPress -= btnBack_Click;
        }
    }
}

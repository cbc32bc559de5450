/*
 * Shows one property listing in a full-screen dialog, plus two small dialogs used around it.
 * PropertySearch_DialogDetail gets its listing and visibility flags from NewInstance, which keeps
 * them in static fields. After the root view's first global layout, InitUI fills the text views
 * and wires the call and SMS buttons. It then starts three loads without awaiting them: gallery
 * images, the map location and the agent avatar. Gallery URLs come from a semicolon list, a
 * service lookup or a hidden WebView page, whose result can arrive later through ReloadGallery.
 * Tapping a page opens Frag_PropertySearch_DialogImage at the same position, and
 * PropertySearch_DialogFindId asks for an integer id and reports it through its Dismissed event.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Telephony;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Java.Lang;
using Shared.UIControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.Commons;
using Core.App.Domain;
using Shared.Helper;
using Android.Graphics.Drawables;
using Android.Graphics;
using Shared.Models;
using App.Droid.Helpers;
using UrlImageViewHelper;
using Core.App.Service;

namespace App.Droid.Modules.PropertySearch
{
    public class PropertySearch_DialogDetail : BasePropertySearchDetail, IOnMapReadyCallback, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Listing being shown. It is static, so every instance reads whatever the most recent
        /// NewInstance call stored, and it is not saved in Arguments.
        /// </summary>
        private static CreateUpdateReponseListing detail;
        private View view;
        private View zoneMap;
        private PhotoGallery2Adapter galleryAdater;
        private ImageButton btnCallAgent;
        private ImageButton btnSendSMSAgent;
        private TextView txtCountImage;
        private List<string> items;
        private ViewPager gallery;
        private Title title;
        /// <summary>
        /// Static visibility flags set by NewInstance; InitUI hides the matching row for each flag
        /// that is true.
        /// </summary>
        private static bool hideBedroom;
        private static bool hideBathroom;
        private static bool hidePrice;
        private static bool hideFloorArea;
        private static bool hideFloorRate;
        private static bool hideLandArea;
        private static bool hideLandRate;
        private static bool hideTenure;
        /// <summary>
        /// Static callback raised from OnDestroy with a null sender, so only the most recently
        /// registered handler is kept.
        /// </summary>
        private static event EventHandler Dismissed;
        //map
        private GoogleMap mMap;
        private SupportMapFragment mMapFrag;
        /// <summary>
        /// Coordinates filled by GetMap; 0 in either value is treated as "no location", which hides
        /// the map area.
        /// </summary>
        private double lat = 0;
        private double lng = 0;
        /// <summary>
        /// Set while the full-screen image dialog is open, so repeated taps cannot stack several
        /// copies.
        /// </summary>
        private bool GalleryIsShowing;
        /// <summary>
        /// Hidden WebView created only on the scraping path of GetPortalImage2; kept so OnDestroy
        /// can destroy it.
        /// </summary>
        private Android.Webkit.WebView web_view;

        /// <summary>
        /// The Bundle stays empty because all inputs go into static fields; the returned fragment
        /// depends on no other instance calling NewInstance before it is shown.
        /// </summary>
        public static PropertySearch_DialogDetail NewInstance(CreateUpdateReponseListing model, bool pHideBedroom, bool pHideBathroom, EventHandler e
            , bool pHidePrice, bool pHideFloorArea, bool pHideFloorRate, bool pHideLandArea, bool pHideLandRate, bool pHideTenure)
        {
            PropertySearch_DialogDetail frag = new PropertySearch_DialogDetail();
            frag.Arguments = new Bundle();
            detail = model;
            hideBathroom = pHideBathroom;
            hideBedroom = pHideBedroom;
            Dismissed = e;
            hidePrice = pHidePrice;
            hideFloorArea = pHideFloorArea;
            hideFloorRate = pHideFloorRate;
            hideLandArea = pHideLandArea;
            hideLandRate = pHideLandRate;
            hideTenure = pHideTenure;
            return frag;
        }

        public override void OnResume()
        {
            base.OnResume();
            // detail is null when NewInstance was not run in the current process, for example
            // after the static fields were lost, so the dialog closes instead of failing in
            // InitUI.
            if (detail == null)
            {
                Dismiss();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // No frame and a no-title theme make the dialog fill the screen.
            SetStyle(StyleNoFrame, Android.Resource.Style.ThemeNoTitleBar);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.HotelUIDialogAnimation;
            // InitUI needs measured view sizes, such as the tag image width and height and the
            // avatar width, so it is deferred to the first global layout pass instead of running
            // here.
            HelperControll.FindView(view, Resource.Id.root).ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without a parent because the dialog window supplies the container.
            view = inflater.Inflate(Resource.Layout.PropertySearchDialogDetail, null);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            items = new List<string>();
            txtCountImage = HelperControll.FindTextView(view, Resource.Id.txtCountImage);
            txtCountImage.Visibility = ViewStates.Gone;

            gallery = view.FindViewById<ViewPager>(Resource.Id.gallery).JavaCast<ViewPager>();
            gallery.SetClipToPadding(false);

            // Whatever ConvertDpToPixel returns for 8 is negated, so neighbouring pages overlap by
            // that many pixels. Clip-to-padding is off, so their edges can still be drawn.
            int pageMarginPx = (int)HelperCommons.ConvertDpToPixel(8, Context);
            gallery.PageMargin = -(pageMarginPx);

            SetUpTitle(view);

            return view;
        }

        public void Gallery_Click(object sender, EventArgs e)
        {
            // Guards against a second tap opening another image dialog before the first one is
            // destroyed.
            if (GalleryIsShowing)
            {
                return;
            }
            GalleryIsShowing = true;
            Android.Support.V4.App.FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
            Frag_PropertySearch_DialogImage dialog = new Frag_PropertySearch_DialogImage(items, gallery.CurrentItem);
            dialog.Show(fragmentTx, "dialog_fragment_image");
            // The image dialog raises Dismissed from its OnDestroy, which clears the guard so the
            // gallery can be opened again.
            dialog.Dismissed += (s, a) =>
            {
                GalleryIsShowing = false;
            };
        }

        /// <summary>
        /// Called by SupportMapFragment once GetMap has added it and asked for the map. By then lat
        /// and lng are already set, so the marker can be placed right away.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            mMap = googleMap;
            mMap.MapType = GoogleMap.MapTypeNormal;
            mMap.UiSettings.ZoomControlsEnabled = true;
            mMap.UiSettings.CompassEnabled = true;
            if (lat != 0 && lng != 0)
            {
                var latLng = new LatLng(lat, lng);

                MarkerOptions marker = new MarkerOptions();
                marker.SetPosition(latLng);
                // The marker title falls back to the street name when there is no project name.
                marker.SetTitle(detail.Proj_Name ?? detail.St_Name);
                mMap.AddMarker(marker).ShowInfoWindow();

                // Zoom 16 centres the camera on the single listing marker.
                mMap.MoveCamera(CameraUpdateFactory.NewLatLngZoom(latLng, 16f));
            }
        }

        /// <summary>
        /// Geocodes the listing from its district, block, project and street. It returns null when
        /// no address text can be built or the service returns no coordinates.
        /// </summary>
        private async Task<LatLng> GetPositionMapAsync()
        {
            var info = new InfoProperty()
            {
                District = detail.District,
                BlockNo = detail.BlockNo,
                ProjectName = detail.Proj_Name,
                StreetName = detail.St_Name,
            };
            var address = info.GetStringAddress();
            if (!string.IsNullOrEmpty(address))
            {
                // The result array is read as latitude at index 0 and longitude at index 1.
                var coords = await TaskHelper.Get(ServiceHelper.Service.GetLocationFromAddressAsync(address + " Singapore"));
                if (coords != null)
                {
                    return new LatLng(coords[0], coords[1]);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Stored Map_Lat and Map_Long are used only when both are non-empty; otherwise the address
        /// is geocoded. It is async void, so InitUI does not wait for it, and zoneMap must already
        /// be assigned, which InitUI does before calling it.
        /// </summary>
        private async void GetMap()
        {
            LatLng latLng = null;
            if (string.IsNullOrEmpty(detail.Map_Lat) || string.IsNullOrEmpty(detail.Map_Long))
            {
                latLng = await GetPositionMapAsync();
                if (latLng != null)
                {
                    lat = latLng.Latitude;
                    lng = latLng.Longitude;
                }
            }
            else
            {
                // A stored value that parses to 0 counts as missing below, exactly like a failed
                // geocode.
                lat = Shared.Helper.Commons.ToDouble(detail.Map_Lat);
                lng = Shared.Helper.Commons.ToDouble(detail.Map_Long);
            }

            if (lat != 0 && lng != 0)
            {
                // The map fragment is added to the child container only once; GetMapAsync then
                // leads to OnMapReady, which draws the marker.
                if (mMapFrag == null)
                {
                    mMapFrag = new SupportMapFragment();
                    var fragTx = ChildFragmentManager.BeginTransaction();
                    // The dialog may have been detached during the await, so the fragment is
                    // committed only while still added.
                    if (IsAdded && fragTx != null)
                    {
                        fragTx.Add(Resource.Id.map, mMapFrag).Commit();
                        mMapFrag.GetMapAsync(this);
                    }
                }
            }
            else
            {
                // Hides the whole map section when no usable coordinates were found.
                zoneMap.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Builds the SMS text from the listing and, when a user is logged in, appends a space plus
        /// their user name and a space plus their mobile. Example: with Flr_Area 1200 the size
        /// reads "1,200"; a null area becomes 0, which the "#,#" format renders as an empty string.
        /// </summary>
        protected override void SendSMSAgent_Click<T>(object sender, T e)
        {
            var bodyFormat = "Dear {0}, My client is interested in {1} at {2} with size {3} SQFT for {4}. Please message me if the unit is still available. Thank you!{5}{6}";
            var body = string.Format(bodyFormat, detail.AgentName, detail.Proj_Name, detail.St_Name
                , (detail.Flr_Area ?? 0).ToString("#,#"), detail.Ppty_For, User.IsLogin ? " " + User.CurrentUser.LoginResponse.UserName : "", User.IsLogin ? " " + User.CurrentUser.LoginResponse.Mobile : "");
            HelperControll.ConnectIntentSMS(Activity, detail.AgentMobile1, body);
        }

        protected override void CallAgent_Click<T>(object sender, T e)
        {
            // Dials the agent's first mobile number through the shared intent helper.
            HelperControll.ConnectIntent(Activity, detail.AgentMobile1, HelperControll.IntentAction.Phone);
        }

        public override void OnDestroy()
        {
            if (Dismissed != null)
            {
                // Notifies whoever opened the dialog through NewInstance before the fragment is
                // torn down.
                Dismissed(null, new EventArgs());
            }
            if (web_view != null)
            {
                // Only the scraping path in GetPortalImage2 creates web_view, so it is destroyed
                // only when present.
                web_view.Destroy();
            }

            base.OnDestroy();
        }

        void gallery_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                // ViewPager positions start at 0 and the counter starts at 1, so position 2 shows
                // as "3/n".
                UpdateCount(e.Position + 1);
            });
        }

        void galleryList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                gallery.SetCurrentItem(e.Position, true);
            });
        }

        /// <summary>
        /// Runs InitUI once, then unregisters itself so later layout passes do not rebuild the UI
        /// or subscribe the button handlers again.
        /// </summary>
        public void OnGlobalLayout()
        {
            InitUI();

            var root = HelperControll.FindView(view, Resource.Id.root);
            var obs = root.ViewTreeObserver;
            // Before Android 4.1
            if ((int)Build.VERSION.SdkInt < 16)
            {
                obs.RemoveGlobalOnLayoutListener(this);
            }
            else  // Since API 16
            {
                obs.RemoveOnGlobalLayoutListener(this);
            }
        }

        /// <summary>
        /// Fills every listing field from detail and the static hide flags, then starts the
        /// asynchronous gallery, map and avatar loads. It must run after layout because it reads
        /// measured view sizes.
        /// </summary>
        protected override void InitUI()
        {
            // ImageView Rent_Sale
            var iv = HelperControll.FindImageView(view, Resource.Id.iv_rent_sale);
            // Pins the tag image to its measured size before the sale or rent drawable is set.
            iv.LayoutParameters = new LinearLayout.LayoutParams(iv.Width, iv.Height);
            iv.Visibility = ViewStates.Visible;
            // Ppty_For is compared to the enum member names, so only exactly "sale" or "rent"
            // picks a tag; any other value leaves the layout's default image.
            if (detail.Ppty_For == Shared.UIControls.BasePropertySearchDetail.PropertyFor.sale.ToString())
            {
                iv.SetImageResource(Resource.Drawable.tag_sale);
            }
            else if (detail.Ppty_For == Shared.UIControls.BasePropertySearchDetail.PropertyFor.rent.ToString())
            {
                iv.SetImageResource(Resource.Drawable.tag_rent);
            }

            // ImageView CEA Logo
            var imgCEALogo = GetURLCEALogo(detail.CEALicense);
            HelperControll.FindImageView(view, Resource.Id.imgLogoCEA).SetUrlDrawable(imgCEALogo, false);

            // TextView property name, district
            HelperControll.FindTextView(view, Resource.Id.txtPropertyName).Text = GetProjectName(detail.Proj_Name, detail.St_Name, detail.District);
            // TextView cost, type
            HelperControll.FindTextView(view, Resource.Id.txtPropertyFor).Text = GetPropertyFor(detail.PropertyType, detail.Ppty_For);
            HelperControll.FindTextView(view, Resource.Id.txtCost).Text = GetAskingPrice(detail.AskingPrice ?? 0);

            // The per-square-foot price uses the floor rate when a floor area exists and the land
            // rate otherwise. Rent keeps up to two decimals, so 3.456 shows as "3.46"; other
            // listings are rounded, so 1234.6 shows as "1,235".
            HelperControll.FindTextView(view, Resource.Id.txtSizePS).Text = GetAskingPricePSF(detail.Flr_Area != null ? (detail.Flr_psf ?? 0) : (detail.Land_psf ?? 0), detail.Ppty_For == "rent" ? "#,##.##" : "#,#");

            //property type
            if (detail.PropertyType.ToLower().Contains("hdb"))
            {
                // When the property type contains "hdb" in any case, the per-square-foot row is
                // hidden.
                HelperControll.FindTextView(view, Resource.Id.txtPropertyType).Text = detail.PropType;
                HelperControll.FindView(view, Resource.Id.view_size_ps).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindTextView(view, Resource.Id.txtPropertyType).Text = detail.PropType;
            }

            //Bedroom
            if (hideBedroom)
            {
                HelperControll.FindView(view, Resource.Id.view_bed_room).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindTextView(view, Resource.Id.txtBedroom).Text = GetBedorBathroom(detail.Bedroom ?? 0);
            }
            //Bath room
            if (hideBathroom)
            {
                HelperControll.FindView(view, Resource.Id.view_bath_room).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindTextView(view, Resource.Id.txtBathroom).Text = GetBedorBathroom(detail.Bathroom ?? 0);
            }

            //floorArea
            if (hideFloorArea)
            {
                HelperControll.FindView(view, Resource.Id.view_flooring_area).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindTextView(view, Resource.Id.txtFloorArea).Text = GetSize(detail.Flr_Area ?? 0);
            }
            //floorAreaRate
            if (hideFloorRate)
            {
                HelperControll.FindView(view, Resource.Id.view_flooring_area_rate).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindTextView(view, Resource.Id.txtFloorAreaRate).Text = GetAskingPricePSF(detail.Flr_psf ?? 0, detail.Ppty_For == "rent" ? "#,##.##" : "#,#");
            }

            //landArea
            if (hideLandArea)
            {
                HelperControll.FindView(view, Resource.Id.view_land_area).Visibility = ViewStates.Gone;
            }
            else if (detail.Land_Area == null || detail.Land_Area == 0 || detail.Land_psf == null || detail.Land_psf == 0)
            {
                HelperControll.FindView(view, Resource.Id.view_land_area).Visibility = ViewStates.Gone;
                HelperControll.FindView(view, Resource.Id.view_land_area_rate).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindView(view, Resource.Id.view_land_area).Visibility = ViewStates.Visible;
                HelperControll.FindView(view, Resource.Id.view_land_area_rate).Visibility = ViewStates.Visible;
                HelperControll.FindTextView(view, Resource.Id.txtLandArea).Text = GetSize(detail.Land_Area ?? 0);
                HelperControll.FindTextView(view, Resource.Id.txtLandAreaRate).Text = GetAskingPricePSF(detail.Land_psf ?? 0, "#,#");
            }

            //landAreaRate
            if (hideLandRate)
            {
                // Applied after the land-area logic, so this flag hides the rate row even when the
                // land data was complete and the area row stays visible.
                HelperControll.FindView(view, Resource.Id.view_land_area_rate).Visibility = ViewStates.Gone;
            }

            //tenure
            if (hideTenure)
            {
                HelperControll.FindView(view, Resource.Id.view_tenure).Visibility = ViewStates.Gone;
            }
            else
            {
                HelperControll.FindTextView(view, Resource.Id.txtTennure).Text = detail.Tenure;
            }

            HelperControll.FindTextView(view, Resource.Id.txtListingNo).Text = detail.Listing_Id.ToString();

            //Remarks
            if (string.IsNullOrEmpty(detail.Remarks))
            {
                HelperControll.FindView(view, Resource.Id.view_remarks).Visibility = ViewStates.Gone;
            }
            else
            {
                // Remarks are rendered as HTML markup instead of plain text.
                HelperControll.FindTextView(view, Resource.Id.txtRemarks).TextFormatted = Html.FromHtml(detail.Remarks ?? "");
            }

            //agent
            HelperControll.FindTextView(view, Resource.Id.txtAgentName).Text = detail.AgentName;
            HelperControll.FindTextView(view, Resource.Id.txtMobileNumber).Text = string.Format("{0}", detail.AgentMobile1);
            HelperControll.FindTextView(view, Resource.Id.txtLicenseCEAAgent).Text = GetCEALicense(detail.CEALicense);
            //LicenseCEAAgnet
            HelperControll.FindTextView(view, Resource.Id.txtCEAAgent).Text = GetCEAReg(detail.CEAReg);

            //Map
            zoneMap = HelperControll.FindView(view, Resource.Id.view_map);

            btnCallAgent = HelperControll.FindImageButton(view, Resource.Id.btnCallAgent);
            btnSendSMSAgent = HelperControll.FindImageButton(view, Resource.Id.btnSendSMSAgent);

            // Safe from double subscription only because OnGlobalLayout removes its listener after
            // the first InitUI call.
            btnCallAgent.Click += CallAgent_Click;
            btnSendSMSAgent.Click += SendSMSAgent_Click;

            // These three loads are started without awaiting, so their results fill in whenever
            // each one completes.
            LoadGalleryListAsync();
            GetMap();
            LoadImageAgentAsync(HelperControll.FindImageView(view, Resource.Id.imageView));
        }

        /// <summary>
        /// Binds items to the pager and keeps every page alive by setting the offscreen limit to
        /// the item count. It then shows the counter at "1/n".
        /// </summary>
        private void LoadGalleryAsync()
        {
            gallery.OffscreenPageLimit = items.Count;
            galleryAdater = new PhotoGallery2Adapter(items);
            galleryAdater.ItemClick += Gallery_Click;
            gallery.Adapter = galleryAdater;

            gallery.PageSelected += new EventHandler<ViewPager.PageSelectedEventArgs>(gallery_PageSelected);

            txtCountImage.Visibility = ViewStates.Visible;
            UpdateCount(1);
        }

        /// <summary>
        /// Picks one image source: a non-blank PortalLinkImage list first; else, for a non-null
        /// Source other than "AESTX" in any case, GetPortalImage2; else service image ids for the
        /// listing. Empty or null results hide the pager and counter.
        /// </summary>
        private async void LoadGalleryListAsync()
        {
            if (detail.PortalLinkImage != null && !string.IsNullOrEmpty(detail.PortalLinkImage.Trim()))
            {
                GetPortalImage();
            }
            else
            {
                if (detail.Source != null && detail.Source.ToUpper() != "AESTX")
                {
                    // On the WebView path this returns before any URLs exist, so items is still
                    // the empty list from OnCreateView and the gallery is hidden. It shows again
                    // only if ReloadGallery later receives a non-empty list.
                    await GetPortalImage2();
                }
                else
                {
                    items = await GetListUrlImageAsync(detail.Listing_Id); 
                }
            }

            if (items == null || items.Count == 0)
            {
                gallery.Visibility = ViewStates.Gone;
                txtCountImage.Visibility = ViewStates.Gone;
            }
            else
            {
                LoadGalleryAsync();
            }
        }

        /// <summary>
        /// Turns each image id into a URL using the agent's trimmed CEA registration, or "" when it
        /// is null, plus the CEA licence. It returns null when no ids come back.
        /// </summary>
        private async Task<List<string>> GetListUrlImageAsync(decimal listtingId)
        {
            var listId = await GetListIdImageAsync(listtingId);
            if (listId != null && listId.Count > 0)
            {
                return (from x in listId select GetURLImage(x, detail.CEAReg == null ? "" : detail.CEAReg.Trim(), detail.CEALicense)).ToList();
            }
            return null;
        }

        private async Task<List<decimal>> GetListIdImageAsync(decimal listtingId)
        {
            return await TaskHelper.Get(ServiceHelper.Service.GetListIdListingImageAsync(listtingId));
        }

        private void LoadImageAgentAsync(ImageView iv)
        {
            if (iv != null)
            {
                var url = Shared.Helper.Commons.GetUrlAvataFindAgent(detail.CEAReg, 0, 0);
                // The measured image width is passed on, so this relies on being called after
                // layout, and noavatar is used as the placeholder.
                iv.SetUrlDrawable(url, Resource.Drawable.noavatar, null, true, iv.Width);
            }
        }

        /// <summary>
        /// Splits PortalLinkImage on ';' and appends each entry that is not blank after trimming.
        /// The entry itself is stored untrimmed, so "a.jpg;;  ;b.jpg" adds "a.jpg" and "b.jpg".
        /// </summary>
        private void GetPortalImage()
        {
            var urls = detail.PortalLinkImage;
            if (!string.IsNullOrEmpty(urls))
            {
                if (items == null)
                {
                    items = new List<string>();
                }

                var list = urls.Split(new char[] { ';' });
                foreach (var url in list)
                {
                    if (!string.IsNullOrEmpty(url.Trim()))
                    {
                        items.Add(url);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless LinkPage is non-empty. When Source equals "propertyguru", the page
        /// is loaded in an invisible WebView with a JavaScript interface; any other Source fetches
        /// the URLs from the portal image service.
        /// </summary>
        private async Task GetPortalImage2()
        {
            if (detail != null && !string.IsNullOrEmpty(detail.LinkPage))
            {
                if (detail.Source.Equals("propertyguru"))
                {
                    web_view = new Android.Webkit.WebView(Context) { Visibility = ViewStates.Gone };
                    web_view.Settings.JavaScriptEnabled = true;
                    //setting interface
                    var jsInterface = new JSInterface(this, detail.Listing_Id);
                    // The "HtmlViewer" interface is registered only on API 17 and later; on older
                    // devices the page loads without it.
                    if ((int)Build.VERSION.SdkInt >= 17)
                        web_view.AddJavascriptInterface(jsInterface, "HtmlViewer");
                    web_view.SetWebViewClient(new CustomBrowsers());
                    web_view.LoadUrl(detail.LinkPage);
                }
                else
                {
                    items = await TaskHelper.Get(ServiceHelper.Service.GetPortalImages(detail.Listing_Id)); 
                }                
            }
        }

        /// <summary>
        /// Replaces items on the calling thread and touches views only on the UI thread. An empty
        /// list leaves the gallery hidden.
        /// </summary>
        public void ReloadGallery(List<string> listUrl)
        {
            items = listUrl;
            Activity.RunOnUiThread(() =>
            {
                if (items.Count > 0)
                {
                    gallery.Visibility = ViewStates.Visible;
                    txtCountImage.Visibility = ViewStates.Visible;
                    LoadGalleryAsync();
                }
            });
        }

        private void UpdateCount(decimal counter)
        {
            // Example: counter 3 with seven items reads "3/7".
            txtCountImage.Text = string.Format("{0}/{1}", counter, items.Count);
        }

        private void SetUpTitle(View view)
        {
            var titleGravity = GravityFlags.Left | GravityFlags.CenterVertical;
            // Null-conditional because this runs in OnCreateView, before OnResume has had a chance
            // to dismiss a dialog without a listing.
            var titleCenter = detail?.Proj_Name ?? detail?.St_Name;
            title = new Title(this, view, Resource.Id.title, true, true, false,
                Resource.Drawable.header_back_button, 0, titleCenter, false, titleGravity);
            // The left header button closes the dialog; OnDestroy then raises Dismissed.
            title.ButtonLeftClick += (s, a) =>
            {
                Dismiss();
            };
        }

        /// <summary>
        /// On touch down, the parent is asked not to intercept, so the child keeps vertical
        /// gestures; touch up allows interception again. It returns true every time after
        /// forwarding the event, consuming it.
        /// </summary>
        private class ListViewOnTouch : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        v.Parent.RequestDisallowInterceptTouchEvent(true);
                        break;
                    case MotionEventActions.Up:
                        v.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
                v.OnTouchEvent(e);
                return true;
            }
        }
    }

    /// <summary>
    /// Small dialog that asks for a listing id. The value prefilled by NewInstance is static, so it
    /// is shared between instances.
    /// </summary>
    public class PropertySearch_DialogFindId : Android.Support.V4.App.DialogFragment
    {
        private static string value;
        public event Commons.DialogEventHandler Dismissed;

        public static PropertySearch_DialogFindId NewInstance(string id)
        {
            PropertySearch_DialogFindId frag = new PropertySearch_DialogFindId();
            frag.Arguments = new Bundle();
            value = id ?? "";
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.ToiletUIDialogAnimation;
        }


        /// <summary>
        /// The dialog stays open after a valid id is raised through Dismissed; closing it is left
        /// to the subscriber.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootview = inflater.Inflate(Resource.Layout.PropertySearchDialogFindId, container, false);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            EditText txtId = HelperControll.FindEditText(rootview, Resource.Id.txtId);
            txtId.Text = value;

            TextView txtError = HelperControll.FindTextView(rootview, Resource.Id.txtMessage);
            txtError.Visibility = ViewStates.Gone;

            HelperControll.FindButton(rootview, Resource.Id.btnCancel).Click += delegate
            {
                HelperCommons.SoftKeyboardHidenOrShow(this.Activity, true);
                Dismiss();
            };

            HelperControll.FindButton(rootview, Resource.Id.btnOk).Click += delegate(object sender, EventArgs args)
            {
                // With no subscriber, OK does nothing at all, not even validation.
                if (Dismissed != null)
                {
                    int id = 0;
                    // The typed text is saved back into the static value even when it fails to
                    // parse.
                    value = txtId.Text;
                    // Only text that int.TryParse accepts is reported; "12a" or an empty box shows
                    // the error message instead.
                    if (!int.TryParse(value, out id))
                    {
                        txtError.Visibility = ViewStates.Visible;
                        return;
                    }

                    if (Dismissed != null)
                        this.Dismissed(this, new Commons.DialogEventArgs() { Text = value });
                }
            };
            return rootview;
        }
    }

    /// <summary>
    /// Full-screen image viewer that receives its URLs and starting page through the constructor,
    /// not a Bundle. It raises Dismissed when destroyed, which PropertySearch_DialogDetail uses to
    /// clear its guard flag.
    /// </summary>
    public class Frag_PropertySearch_DialogImage : Android.Support.V4.App.DialogFragment
    {
        private List<string> listUrl;
        private int positionSelected;
        public event EventHandler Dismissed;
        private ViewPager gallery;
        private PhotoGallery2Adapter galleryAdater;

        

        public Frag_PropertySearch_DialogImage(List<string> urls, int position)
        {
            this.listUrl = urls;
            this.positionSelected = position;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootview = inflater.Inflate(Resource.Layout.PropertySearchDialogImage, container, false);
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            // A transparent window background lets the images show without the dialog frame.
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var imgClose = HelperControll.FindImageButton(rootview, Resource.Id.imgButton1);
            imgClose.Click += (s, e) =>
            {
                Dismiss();
            };

            gallery = rootview.FindViewById<ViewPager>(Resource.Id.gallery2).JavaCast<ViewPager>();
            if (listUrl != null && listUrl.Count > 0)
            {
                // Every page is kept alive, matching the detail gallery's pager.
                gallery.OffscreenPageLimit = listUrl.Count;
                galleryAdater = new PhotoGallery2Adapter(listUrl);
                gallery.Adapter = galleryAdater;
                (new Handler()).Post(() =>
                {
                    if (positionSelected > 0)
                    {
                        this.Activity.RunOnUiThread(() =>
                        {
                            gallery.SetCurrentItem(positionSelected, true);
                        });
                    }
                });
            }

            return rootview;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (Dismissed != null)
            {
                // Raised after base teardown with null sender and arguments; listeners must not
                // read either.
                Dismissed(null, null);
            }
        }
    }
}

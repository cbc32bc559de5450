/*
 * Shows a read-only preview of the listing being composed in the parent Frag_SnapAndPost. The
 * preview has a photo pager with a counter, price, type, rooms, sizes, tenure, remarks, the
 * logged-in agent's details and a map marker at the listing's coordinates. All listing data comes
 * from the parent's Detail and Gallery. UpdateDetail refreshes both the text and the map, and the
 * map is also drawn when the SupportMapFragment reports ready. The pager's first global layout
 * triggers an initial fill and avatar load, after which the listener removes itself. The pager
 * adapter is rebuilt only while Frag_SnapAndPost_Gallery.GallaryIsChanged is set, and this class
 * clears that flag.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using App.Droid.Helpers;
using Core.App.Domain;
using Shared.Helper;
using static Shared.Models.User;
using System;
using System.Linq;
using Newtonsoft.Json;
using UrlImageViewHelper;

namespace App.Droid.Modules.SnapAndPost
{
    public class Frag_SnapAndPost_Summary : Fragment, IOnMapReadyCallback, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// GetURLCEALogo fills {0} with a CEA number. The image format takes an image id, a
        /// registration number, a licence number and a final 0.
        /// </summary>
        private const string FORMAT_URLCEALogo = "http://listing-host.example/ListingSGV2/Images/CEALogo/{0}.png";
        private const string FORMAT_URL_IMAGE = "http://listing-host.example/ListingSGV2/listingimage/{0}/{1}/{2}/{3}";

        View view;
        /// <summary>
        /// Source of Detail and Gallery. UpdateInfo, UpdateMap and UpdateCount all dereference it,
        /// so it must be set before they run.
        /// </summary>
        Frag_SnapAndPost viewParent;
        GoogleMap map;
        MarkerOptions markerOptions;
        Marker marker;
        GalleryItem2Adapter gvAdapter2;

        /// <summary>
        /// Scale-up animation played on the pager each time its adapter is rebuilt.
        /// </summary>
        Animation anim;
        SupportMapFragment mapFrag;

        TextView txtNoPhoto;
        TextView txtAskingPrice, txtAskingPricepsf, txtType, txtBedroom, txtBathroom, txtSize, txtTenure, txtRemark;
        TextView txtAgentName, txtCellPhone, txtCeaLicense, txtCeaReg;
        ImageView imageAgent;

        ViewPager gallery;
        TextView txtCountImage;
        TextView txtNoMarker;

        ImageView txtCategoryFor;
        TextView txtLandArea;
        View landAreaZone;

        View bedroomZone, bathroomZone;

        public Frag_SnapAndPost_Summary()
        {
        }

        public Frag_SnapAndPost_Summary(Frag_SnapAndPost pParent)
        {
            viewParent = pParent;
        }

        /// <summary>
        /// OffscreenPageLimit 10 keeps up to ten pages on each side of the current one alive. The
        /// global layout listener performs the first fill once the pager is laid out.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            gallery = view.FindViewById<ViewPager>(Resource.Id.galleryImage2).JavaCast<ViewPager>();
            gallery.OffscreenPageLimit = 10;
            gallery.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            gallery.PageSelected += gallery_PageSelected;
        }

        /// <summary>
        /// Pager positions are zero-based and the counter is one-based. Position 2 of 5 shows
        /// "3/5".
        /// </summary>
        void gallery_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            UpdateCount(e.Position + 1);
        }

       

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Falls back to the fragment in content_frame when it was not passed in, for example
            // after recreation by the system.
            viewParent = viewParent ?? FragmentManager.FindFragmentById(Resource.Id.content_frame) as Frag_SnapAndPost;
            if (view != null)
            {
                var parent = (ViewGroup)view.Parent;
                if (parent != null)
                {
                    parent.RemoveView(view);
                }
            }

            try
            {
                // Inflates without attaching to the container. A failure is only logged.
                view = inflater.Inflate(Resource.Layout.fragment_snap_post_summary, container, false);
            }
            catch (System.Exception e)
            {
                Log.Info("error", e.Message);
            }

            anim = AnimationUtils.LoadAnimation(Context, Resource.Animation.scale_up);

            txtNoPhoto = HelperControll.FindTextView(view, Resource.Id.txtNoPhoto);
            txtCategoryFor = HelperControll.FindImageView(view, Resource.Id.txtCategoryFor);
            txtAskingPricepsf = HelperControll.FindTextView(view, Resource.Id.txtAskingPricepsf);
            txtAskingPrice = HelperControll.FindTextView(view, Resource.Id.txtAskingPrice);
            txtType = HelperControll.FindTextView(view, Resource.Id.txtType);
            txtBedroom = HelperControll.FindTextView(view, Resource.Id.txtBedroom);
            txtBathroom = HelperControll.FindTextView(view, Resource.Id.txtBathroom);
            txtSize = HelperControll.FindTextView(view, Resource.Id.txtSize);
            txtTenure = HelperControll.FindTextView(view, Resource.Id.txtTenure);
            txtRemark = HelperControll.FindTextView(view, Resource.Id.txtRemark);
            txtAgentName = HelperControll.FindTextView(view, Resource.Id.txtAgentName);
            txtCellPhone = HelperControll.FindTextView(view, Resource.Id.txtCellPhone);
            txtCeaLicense = HelperControll.FindTextView(view, Resource.Id.txtCeaLicense);
            txtCeaReg = HelperControll.FindTextView(view, Resource.Id.txtCeaReg);
            imageAgent = HelperControll.FindImageView(view, Resource.Id.imageAgent);

            txtCountImage = HelperControll.FindTextView(view, Resource.Id.txtCountImage);
            txtNoMarker = HelperControll.FindTextView(view, Resource.Id.txtNoMarker);
            txtNoMarker.Visibility = ViewStates.Gone;

            txtLandArea = HelperControll.FindTextView(view, Resource.Id.txtLandArea);
            landAreaZone = HelperControll.FindView(view, Resource.Id.landAreaZone);
            bedroomZone = HelperControll.FindView(view, Resource.Id.bedroomZone);
            bathroomZone = HelperControll.FindView(view, Resource.Id.bathroomZone);

            GetMap();
            return view;
        }

        /// <summary>
        /// The guard keeps a second map child from being added when the view is created again.
        /// GetMapAsync calls OnMapReady later.
        /// </summary>
        void GetMap()
        {
            if (mapFrag == null)
            {
                mapFrag = new SupportMapFragment();
                var fragTx = ChildFragmentManager.BeginTransaction();
                fragTx.Add(Resource.Id.mapSummary, mapFrag);
                fragTx.Commit();
                mapFrag.GetMapAsync(this);
            }
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            map.MapType = GoogleMap.MapTypeNormal;
            map.UiSettings.ZoomControlsEnabled = true;
            map.UiSettings.CompassEnabled = true;

            // Draws the marker now if Detail was loaded before the map became ready.
            UpdateMap();
        }

        /// <summary>
        /// Entry point for the parent after its data changes. Text is refreshed first, then the
        /// marker.
        /// </summary>
        public void UpdateDetail()
        {
            UpdateInfo();
            UpdateMap();
        }

        void UpdateMap()
        {
            if (map != null && viewParent.Detail != null && !string.IsNullOrEmpty(viewParent.Detail.Map_Lat) && !string.IsNullOrEmpty(viewParent.Detail.Map_Long))
            {
                double lat = Convert.ToDouble(viewParent.Detail.Map_Lat);
                double lng = Convert.ToDouble(viewParent.Detail.Map_Long);
                LatLng posProject = new LatLng(lat, lng);

                if (marker != null) marker.Remove();
                // The marker is titled with the project name, and the camera zooms to level 16 on
                // it.
                markerOptions = new MarkerOptions().SetPosition(posProject).SetTitle(viewParent.Detail.Proj_Name);
                marker = map.AddMarker(markerOptions);
                marker.ShowInfoWindow();
                map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(posProject, 16));
            }
        }

        void UpdateInfo()
        {
            // With photos, the pager is hidden while the counter resets to 1 and the adapter is
            // possibly rebuilt. Without photos, the "no photo" text replaces the pager and the
            // counter.
            if (viewParent.Gallery != null && viewParent.Gallery.Count > 0)
            {
                txtNoPhoto.Visibility = ViewStates.Gone;

                if (gallery != null)
                {
                    gallery.Visibility = ViewStates.Invisible;
                    txtCountImage.Visibility = ViewStates.Visible;

                    UpdateCount(1);

                    if (Frag_SnapAndPost_Gallery.GallaryIsChanged)
                    {
                        if (gvAdapter2 != null)
                        {
                            // Detaching the old adapter first makes the pager drop its pages
                            // before the new adapter is posted.
                            gallery.Adapter = null;
                        }

                        gallery.Invalidate();
                        Handler _hander = new Handler();
                        // The rebuild is posted to the UI queue, so it runs after the current
                        // pass, once the cleared adapter has taken effect.
                        _hander.Post(() =>
                        {
                            gvAdapter2 = new GalleryItem2Adapter(viewParent.Gallery, Context);
                            gallery.Adapter = gvAdapter2;
                            gallery.Invalidate();
                            gallery.StartAnimation(anim);
                        });

                        // The flag is cleared right away, before the posted rebuild runs, so a
                        // second call in the meantime does not queue another rebuild.
                        Frag_SnapAndPost_Gallery.GallaryIsChanged = false;
                    }

                    gallery.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                txtNoPhoto.Visibility = ViewStates.Visible;
                txtCountImage.Visibility = ViewStates.Gone;
                if (gallery != null) gallery.Visibility = ViewStates.Invisible;
            }

            if (viewParent.Detail != null)
            {
                // Any value other than exactly "sale", null included, shows the rent icon.
                if (viewParent.Detail.Ppty_For == "sale") txtCategoryFor.SetImageResource(Resource.Drawable.ic_sale);
                else txtCategoryFor.SetImageResource(Resource.Drawable.ic_rent);

                txtAskingPrice.Text = string.Format("${0}", (viewParent.Detail.AskingPrice ?? 0).ToString("#,##0.##"));
                // Price per unit area is AskingPrice divided by Flr_Area, with a zero or missing
                // area replaced by 1. For example, 1,200,000 over 1,000 shows "$1,200", and with
                // no area it shows "$1,200,000".
                txtAskingPricepsf.Text = string.Format("${0}", ((viewParent.Detail.AskingPrice ?? 0) / ((viewParent.Detail.Flr_Area ?? 0) != 0 ? (viewParent.Detail.Flr_Area ?? 0) : 1)).ToString("#,##0.##"));

                // Property types containing "hdb" in any case show the room type, or "HDB" when
                // that is null. Other types show PropType.
                if (viewParent.Detail.PropertyType.ToLower().Contains("hdb")) txtType.Text = viewParent.Detail.RoomType ?? "HDB";
                else txtType.Text = viewParent.Detail.PropType;

                // Categories listed in Frag_SnapAndPost_Info.invalidPrCat2, compared in lowercase,
                // hide the bedroom and bathroom rows. Otherwise both counts are shown, with null
                // as 0.
                if (Frag_SnapAndPost_Info.invalidPrCat2.Contains(viewParent.Detail.PropCate.ToLower()))
                {
                    bedroomZone.Visibility = ViewStates.Gone;
                    bathroomZone.Visibility = ViewStates.Gone;
                }
                else
                {
                    bedroomZone.Visibility = ViewStates.Visible;
                    bathroomZone.Visibility = ViewStates.Visible;

                    txtBedroom.Text = (viewParent.Detail.Bedroom ?? 0).ToString();
                    txtBathroom.Text = (viewParent.Detail.Bathroom ?? 0).ToString();
                }

                txtSize.Text = string.Format("{0} {1}", (viewParent.Detail.Flr_Area ?? 0).ToString("#,##0.##"), viewParent.Detail.Size_Unit);
                txtTenure.Text = viewParent.Detail.Tenure;

                // Renders the HTML and then concatenates with an empty string, which turns it into
                // plain text and drops any styling.
                txtRemark.Text = Html.FromHtml(viewParent.Detail.Remarks ?? "") + "";

                // Agent details come from the logged-in user, not from Detail. The licence line
                // always shows the same fixed text.
                txtAgentName.Text = CurrentUser.LoginResponse.UserName;
                txtCellPhone.Text = string.Format("{0}", CurrentUser.LoginResponse.Mobile);
                txtCeaLicense.Text = string.Format("License No.: {0}", "L0000000A");
                txtCeaReg.Text = string.Format("CEA Reg: {0}", CurrentUser.LoginResponse.CeaNo);

                // The land area row appears only when Land_Area is set, using the same unit as the
                // floor area.
                if (viewParent.Detail.Land_Area != null)
                {
                    txtLandArea.Text = string.Format("{0} {1}", (viewParent.Detail.Land_Area??0).ToString("#,##0.##"), viewParent.Detail.Size_Unit);
                    landAreaZone.Visibility = ViewStates.Visible;
                }
                else
                    landAreaZone.Visibility = ViewStates.Gone;
            }
        }

        void galleryList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }

        internal string GetURLCEALogo(string ceaNo)
        {
            return string.Format(FORMAT_URLCEALogo, ceaNo);
        }

        /// <summary>
        /// The fourth placeholder is always 0.
        /// </summary>
        internal string GetURLImage(decimal idImage, string CEAReg, string CEALicense)
        {
            return string.Format(FORMAT_URL_IMAGE, idImage, CEAReg, CEALicense, 0);
        }

        internal string GetProjectName(string projectName, string streetName, string districtName)
        {
            // Uses the street name when the project name is empty, and appends "(D" plus the
            // district's first two characters plus ")" when a district is given. For example,
            // "Tower", "", "15 East" gives "Tower (D15)". A non-empty district must have at least
            // two characters.
            return string.Format("{0} {1}", string.IsNullOrEmpty(projectName) ? streetName : projectName, string.IsNullOrEmpty(districtName) ? "" : string.Format("(D{0})", districtName.Substring(0, 2)));
        }

        internal string GetPropertyFor(string propertyType, string propertyFor)
        {
            // Example: "Condo" and "Sale" give "Condo For Sale".
            return string.Format("{0} For {1}", propertyType, propertyFor);
        }

        /// <summary>
        /// Runs the first fill once the pager has been laid out, then unregisters so it runs only
        /// once. Below API 16 only the older RemoveGlobalOnLayoutListener method exists.
        /// </summary>
        public void OnGlobalLayout()
        {
            ViewTreeObserver vto = gallery.ViewTreeObserver;
            UpdateCount(1);
            UpdateInfo();
            GetAvataAgentAsync(imageAgent);


            if ((int)Build.VERSION.SdkInt < 16)
            {
                vto.RemoveGlobalOnLayoutListener(this);
            }
            else
            {
                vto.RemoveOnGlobalLayoutListener(this);
            }
        }


        void UpdateCount(int count)
        {
            // Shows "current/total", with the total taken as 0 when Gallery is null. The first of
            // four photos shows "1/4".
            txtCountImage.Text = string.Format("{0}/{1}", count, viewParent.Gallery?.Count ?? 0);
        }

        /// <summary>
        /// Fire-and-forget load of the agent's avatar. The URL is resolved from the user's CEA
        /// number and id, and the avata drawable is the image's default.
        /// </summary>
        private async void GetAvataAgentAsync(ImageView iv)
        {
            if (iv != null)
            {
                var url = await Commons.GetUrlAvata(CurrentUser.LoginResponse.CeaNo, CurrentUser.LoginResponse.UserId, 0, 0);
                AppLog.Log(url);
                iv.SetUrlDrawable(url, Resource.Drawable.avata);
            }
        }

        /// <summary>
        /// On touch-down, asks the parent not to intercept, so the touched view keeps the whole
        /// gesture. On touch-up it lets the parent intercept again. It then forwards the event to
        /// the view and always reports it as handled.
        /// </summary>
        class ListViewOnTouch : Java.Lang.Object, View.IOnTouchListener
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
}

/*
 * Runs a property search form with a sale/rent tab pair and two alternative filter zones, private
 * and HDB, then opens a result dialog with the chosen criteria. OnCreateView inflates the layout,
 * finds every control and wires its handlers. OnActivityCreated then runs InitUI, which fills each
 * spinner in turn from cached service data or from static option tables. The fields btnCurrent (0
 * sale, 1 rent), hdbSelected and selectedSearchP decide which option tables are used, which
 * spinners GetParameters reads, and whether the free text is sent as a project or a street name.
 * Each min spinner's handler narrows the matching max list so that a max below the chosen min is
 * not offered. Each spinner's list field must stay in step with its adapter, because selections
 * are read back by indexing the field with SelectedItemPosition.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using App.Droid.Modules.Common.Adapters;
using Core.App.Domain;
using Shared.Commons;
using Shared.Helper;
using Shared.Models;
using Shared.UIControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Service;
using App.Droid.Modules.PropertySearch;

namespace App.Droid.Modules.PropertySearch
{
    /// <summary>
    /// Fragment that owns every control of the search page and keeps, in fields, the option lists
    /// behind each spinner, so lists built once are reused on later InitUI calls.
    /// </summary>
    public class Frag_PropertySearch : BasePropertySearch
    {
        #region "Fields"
        private Android.Views.View view;
        private Android.Views.View layoutContent;
        private Loading loading;
        /// <summary>
        /// Last listing id accepted from the find-by-id dialog. It pre-fills that dialog next time,
        /// and ReLoadPage and InitUI clear it to "".
        /// </summary>
        private string id = "";

        /// <summary>
        /// Selected tab: 0 is sale and 1 is rent. GetButtonSelect also maps 2 to the listing-id
        /// button, but ButtonRentSale_Click only ever stores 0 or 1. It picks the price tables and
        /// the PropertyFor value sent with a search.
        /// </summary>
        private int btnCurrent;
        /// <summary>
        /// True while the HDB zone is shown; GetParameters then reads the HDB spinners instead of
        /// the private ones.
        /// </summary>
        private bool hdbSelected;

        /// <summary>
        /// District options built once from DistrictZone; entry 0 is a placeholder with an empty
        /// key, so no district selected sends an empty DistrictName.
        /// </summary>
        List<SelectListItem2> districtZones;

        /// <summary>
        /// Private area options. The max list is replaced with a filtered copy whenever the min
        /// changes, and its adapter is re-fed through UpdateMax.
        /// </summary>
        List<SelectListItem> sizeMin;
        Adapter_SelectListItem sizeMinAdapter;
        List<SelectListItem> sizeMax;
        Adapter_SelectListItem sizeMaxAdapter;

        /// <summary>
        /// HDB counterparts of the area lists, kept apart so each zone holds its own selection.
        /// </summary>
        List<SelectListItem> sizeMin_hdb;
        Adapter_SelectListItem sizeMinAdapter_hdb;
        List<SelectListItem> sizeMax_hdb;
        Adapter_SelectListItem sizeMaxAdapter_hdb;

        /// <summary>
        /// Private price options, taken from the sale tables (PriceMin/PriceMax) or the rent tables
        /// (PriceForRentMin/PriceForRent) according to btnCurrent.
        /// </summary>
        List<SelectListItem> priceMin;
        Adapter_SelectListItem priceMinAdapter;
        List<SelectListItem> priceMax;
        Adapter_SelectListItem priceMaxAdapter;

        /// <summary>
        /// HDB price options. After ChangePriceForRent these point at the same list objects as the
        /// private price fields until a min handler replaces a max list.
        /// </summary>
        List<SelectListItem> priceMin_hdb;
        Adapter_SelectListItem priceMinAdapter_hdb;
        List<SelectListItem> priceMax_hdb;
        Adapter_SelectListItem priceMaxAdapter_hdb;

        /// <summary>
        /// Bedroom options. The min list starts with a value-0 entry and the max list with an
        /// int.MaxValue entry.
        /// </summary>
        List<SelectListItem> bedRoomMin;
        Adapter_SelectListItem bedRoomMinAdapter;
        List<SelectListItem> bedRoomMax;
        Adapter_SelectListItem bedRoomMaxAdapter;

        List<SelectListItem> bedRoomMin_hdb;
        Adapter_SelectListItem bedRoomMinAdapter_hdb;
        List<SelectListItem> bedRoomMax_hdb;
        Adapter_SelectListItem bedRoomMaxAdapter_hdb;

        /// <summary>
        /// HDB estate options; entry 0 is a placeholder and the other keys are estate codes, though
        /// GetParameters sends the estate text.
        /// </summary>
        List<SelectListItem2> hdbEstate;

        List<SelectListItem2> hdbType;

        /// <summary>
        /// Raw estate records from the cache; they stay null if the load throws.
        /// </summary>
        List<EstateName> hdbEstateList;

        List<SelectListItem2> hdbCat;

        /// <summary>
        /// Private category options with a placeholder keyed "0". GetPropertyTypeAsync skips that
        /// key when it gathers types for all categories.
        /// </summary>
        List<SelectListItem2> propertyCat;
        /// <summary>
        /// Private type options for the current category, with a placeholder keyed "" at position
        /// 0.
        /// </summary>
        List<SelectListItem2> propertyType;

        /// <summary>
        /// Tenure options, with an empty-keyed placeholder at position 0.
        /// </summary>
        List<SelectListItem2> listTenure;

        /// <summary>
        /// Kept so GetPropertyTypeAsync can swap data into the existing adapter rather than build a
        /// new one on each category change.
        /// </summary>
        Adapter_SelectListItem propertyTypeAdapter;
        Adapter_SelectListItem hdbTypeAdapter;

        private Title title;

        private Android.Views.View zonePrivate;
        private Android.Views.View zoneHDB;
        private Android.Views.View zoneBedroom;

        private Android.Widget.Button btnSale;
        private Android.Widget.Button btnRent;
        private Android.Widget.Button btnListingId;
        private ImageView imagebtnSale;
        private ImageView imagebtnRent;
        private ImageView imagebtnListingId;

        private Android.Widget.Button btnSearchNow;
        private Android.Widget.Button btnReset;
        private EditText txtBlockNumber;

        private Spinner spPropertyCat;
        private Spinner spPropertyType;
        private Spinner spDistrictZone;
        private Spinner spHDBEstate;
        private Spinner spHDBType;
        private Spinner spHDBCat;
        private Spinner spAreaMin;
        private Spinner spAreaMax;
        private Spinner spAreaMin_hdb;
        private Spinner spAreaMax_hdb;
        private Spinner spPriceMin;
        private Spinner spPriceMax;
        private Spinner spPriceMax_hdb;
        private Spinner spPriceMin_hdb;
        private Spinner spBedRoomMin;
        private Spinner spBedRoomMax;
        private Spinner spBedRoomMin_hdb;
        private Spinner spBedRoomMax_hdb;
        private Spinner spTenure;

        private Android.Widget.Button btnPrivate;
        private Android.Widget.Button btnHDB;
        private ProgressBar progressPropertyType;
        private ProgressBar progressHDBType;

        private DelayAutoCompleteTextView txtSearch;
        private AutoCompleteAdapter txtSearchAdapter;

        /// <summary>
        /// True sends the search box text as ProjectName, false as StreetName.
        /// PrivateHDBZone_Select and the search popup menu change it through UpdateTextSearch.
        /// </summary>
        private bool selectedSearchP = true;
        /// <summary>
        /// Each lock flag makes its min-spinner handler ignore the first selection event the
        /// spinner raises, so narrowing starts only with a later choice. A handler clears its flag
        /// on that first event, and nothing in this class sets these flags again.
        /// </summary>
        private bool isLockPriceMin_hdb = true;
        private bool isLockPriceMin = true;
        private bool isLockAreaMin = true;
        private bool isLockAreaMin_hdb = true;
        private bool isLockBedRoomMin = true;
        private bool isLockBedRoomMin_hdb = true;
        #endregion

        /// <summary>
        /// Runs after the view exists, so InitUI can fill spinners that OnCreateView has already
        /// found and wired.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Highlights this page in the left menu and records it as the last section shown.
            SelectLeftMenu((int)Shared.Menu.MenuEnum.PropertySearch);
            HomePage.LastSelectedSection = (int)Shared.Menu.MenuEnum.PropertySearch;
            // Keeps the page in portrait whichever way the device is held.
            this.Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;

            // InitUI is async void, so it returns at its first await and loading carries on after
            // this method ends.
            InitUI();

            // Re-arms both category locks so the next selection event from each category spinner
            // is ignored rather than starting a type reload.
            isLockProperty = true;
            isLockHDBProperty = true;
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment instance and its fields, including the option lists and the inflated
            // view, are kept across configuration changes, which is why OnCreateView checks for an
            // earlier view.
            RetainInstance = true;
        }

        /// <summary>
        /// Hides the base factory so callers get this subclass, created with an empty arguments
        /// bundle.
        /// </summary>
        public new static Frag_PropertySearch NewInstance()
        {
            return new Frag_PropertySearch { Arguments = new Bundle() };
        }

        // This event fires 2nd, before views are created for the fragment
        // The onCreateView method is called when Fragment should create its View object hierarchy,
        // either dynamically or via XML layout inflation. 
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Defines the xml file for the fragment
            if (view != null)
            {
                // A retained view may still be attached to the old container, and a view can have
                // only one parent, so it is detached first.
                var parent = (ViewGroup)view.Parent;
                if (parent != null)
                    parent.RemoveView(view);
            }
            // Any exception from base creation or inflation is swallowed, and view keeps its
            // earlier value (null on the first call).
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                view = inflater.Inflate(Resource.Layout.Frag_PropertySearch, null);
            }
            catch
            {
            }
            // The loading overlay covers the scroll content; its reload action is routed to
            // Reload_Click, which reruns InitUI.
            layoutContent = HelperControll.FindView(view, Resource.Id.scrollContent);
            loading = new Loading(view, Resource.Id.loading, layoutContent);
            loading.ReLoadEvent += Reload_Click;

            //tabs
            btnSale = HelperControll.FindButton(view, Resource.Id.btnSale);
            btnRent = HelperControll.FindButton(view, Resource.Id.btnRent);
            btnListingId = HelperControll.FindButton(view, Resource.Id.btnListingId);

            imagebtnSale = HelperControll.FindImageView(view, Resource.Id.imagebtnSale);
            imagebtnRent = HelperControll.FindImageView(view, Resource.Id.imagebtnRent);
            imagebtnListingId = HelperControll.FindImageView(view, Resource.Id.imagebtnListingId);

            // All three tab indicator images start hidden; ButtonSelect shows the one for the
            // chosen tab.
            if (imagebtnSale != null) imagebtnSale.Visibility = Android.Views.ViewStates.Gone;
            if (imagebtnRent != null) imagebtnRent.Visibility = Android.Views.ViewStates.Gone;
            if (imagebtnListingId != null) imagebtnListingId.Visibility = Android.Views.ViewStates.Gone;

            //Tenure
            spTenure = HelperControll.FindSpinner(view, Resource.Id.spTenure);

            btnSearchNow = HelperControll.FindButton(view, Resource.Id.btnSearchNow);

            txtBlockNumber = HelperControll.FindEditText(view, Resource.Id.txtBlockNumber);

            zonePrivate = HelperControll.FindView(view, Resource.Id.zonePrivate);
            zoneHDB = HelperControll.FindView(view, Resource.Id.zoneHDB);
            zoneBedroom = HelperControll.FindView(view, Resource.Id.zoneBedroom);

            spPropertyCat = HelperControll.FindSpinner(view, Resource.Id.spPropertyCat);
            spPropertyType = HelperControll.FindSpinner(view, Resource.Id.spPropertyType);
            spDistrictZone = HelperControll.FindSpinner(view, Resource.Id.spDistrictZone);
            spHDBEstate = HelperControll.FindSpinner(view, Resource.Id.spHDBEstate);
            spHDBType = HelperControll.FindSpinner(view, Resource.Id.spHDBType);
            spHDBCat = HelperControll.FindSpinner(view, Resource.Id.spHDBCat);
            spAreaMin = HelperControll.FindSpinner(view, Resource.Id.spAreaMin);
            spAreaMax = HelperControll.FindSpinner(view, Resource.Id.spAreaMax);
            spAreaMin_hdb = HelperControll.FindSpinner(view, Resource.Id.spAreaMin_hdb);
            spAreaMax_hdb = HelperControll.FindSpinner(view, Resource.Id.spAreaMax_hdb);
            spPriceMin = HelperControll.FindSpinner(view, Resource.Id.spPriceMin);
            spPriceMax = HelperControll.FindSpinner(view, Resource.Id.spPriceMax);
            spPriceMax_hdb = HelperControll.FindSpinner(view, Resource.Id.spPriceMax_hdb);
            spPriceMin_hdb = HelperControll.FindSpinner(view, Resource.Id.spPriceMin_hdb);
            spBedRoomMin = HelperControll.FindSpinner(view, Resource.Id.spBedRoomMin);
            spBedRoomMax = HelperControll.FindSpinner(view, Resource.Id.spBedRoomMax);
            spBedRoomMin_hdb = HelperControll.FindSpinner(view, Resource.Id.spBedRoomMin_hdb);
            spBedRoomMax_hdb = HelperControll.FindSpinner(view, Resource.Id.spBedRoomMax_hdb);

            btnReset = HelperControll.FindButton(view, Resource.Id.btnReset);

            // Labels depend on login state. For a logged-in user the reset button runs an
            // internal-cobroke search instead of clearing the form (see ResetPage).
            if (!User.IsLogin)
            {
                btnSearchNow.SetText(Resource.String.property_search_search, TextView.BufferType.Normal);
                btnReset.SetText(Resource.String.property_search_reset, TextView.BufferType.Normal);
            }
            else
            {
                btnSearchNow.SetText(Resource.String.property_search_search_1, TextView.BufferType.Normal);
                btnReset.SetText(Resource.String.property_search_reset_1, TextView.BufferType.Normal);
            }
            
            btnSearchNow.Click += ButtonSearch_Click;
            btnReset.Click += ButtonReset_Click;

            // Sale and rent share one handler, which tells them apart by view Id.
            btnSale.Click += ButtonRentSale_Click;
            btnRent.Click += ButtonRentSale_Click;
            btnListingId.Click += ButtonListingId_Click;

            // Category spinners reload the matching type list, and min spinners narrow the
            // matching max list. Max spinners have no handler, so picking a max never changes the
            // min list.
            spPropertyCat.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(PropertyCat_ItemSelected);
            spHDBCat.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(HDBCat_ItemSelected);

            spAreaMin.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(AreMinPrivate_ItemSelected);
            spAreaMin_hdb.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(AreMinHDB_ItemSelected);
            spPriceMin.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(PriceMinPrivate_ItemSelected);
            spPriceMin_hdb.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(PriceMinHDB_ItemSelected);
            spBedRoomMin.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(BedRoomMinPrivate_ItemSelected);
            spBedRoomMin_hdb.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(BedRoomMinHDB_ItemSelected);

            // Marks sale as the chosen tab, matching btnCurrent's default of 0.
            ButtonSelect(btnSale, imagebtnSale);

            //tabs PrivateHDBZone_Select
            btnPrivate = HelperControll.FindButton(view, Resource.Id.btnPrivate);
            btnPrivate.Click += ButtonPrivate_Click;
            btnHDB = HelperControll.FindButton(view, Resource.Id.btnHDB);
            btnHDB.Click += ButtonHDB_Click;
            // These progress bars replace the type spinners only while a category change reloads
            // types.
            progressPropertyType = HelperControll.FindProgressBar(view, Resource.Id.progressPropertyType);
            progressPropertyType.Visibility = ViewStates.Gone;
            progressHDBType = HelperControll.FindProgressBar(view, Resource.Id.progressHDBType);
            progressHDBType.Visibility = ViewStates.Gone;

            var menu_search = HelperControll.FindImageButton(view, Resource.Id.menu_search);
            menu_search.Click += MenuSearch_Click;

            CreateTitle(view);

            // The search box uses a delayed autocomplete fed by AutoCompleteAdapter. Its
            // project/street mode mirrors selectedSearchP, and filtering starts stopped and
            // disabled.
            txtSearch = view.FindViewById<DelayAutoCompleteTextView>(Resource.Id.txtSearch);
            txtSearchAdapter = new AutoCompleteAdapter(Activity);
            txtSearch.Adapter = txtSearchAdapter;

            txtSearch.SetLoadingIndicator(HelperControll.FindProgressBar(view, Resource.Id.pbLoading));
            txtSearchAdapter.IsProjectSearch = selectedSearchP; 
            txtSearch.ItemClick += TextSearch_ItemClick;
            txtSearchAdapter.StopFilter = true;
            txtSearchAdapter.Enable = false;
            return view;
        }

        /// <summary>
        /// Writes the picked suggestion into the box with StopFilter set, then leaves StopFilter
        /// false afterwards.
        /// </summary>
        private void TextSearch_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            txtSearchAdapter.StopFilter = true;
            String clickedData = e.Parent.GetItemAtPosition(e.Position).ToString();
            txtSearch.Text =  clickedData;
            txtSearchAdapter.StopFilter = false;
        }


        /// <summary>
        /// Shows a popup with project and street search choices, ticking the current mode; a choice
        /// calls UpdateTextSearch with true for project and false for street.
        /// </summary>
        protected override void MenuSearch_Click<T>(object s, T e)
        {
            ImageButton btn = (ImageButton)s;

            PopupMenu menu = new PopupMenu(new ContextThemeWrapper(Context, Resource.Style.PopupMenu), btn);
            menu.MenuInflater.Inflate(Resource.Menu.menu_search, menu.Menu);
            menu.MenuItemClick += (sender, arg) =>
            {
                switch (arg.Item.ItemId)
                {
                    case Resource.Id.menu_search_project:
                        UpdateTextSearch(true);
                        break;
                    case Resource.Id.menu_search_street:
                        UpdateTextSearch(false);
                        break;
                }
            };
            if (selectedSearchP)
            {
                menu.Menu.FindItem(Resource.Id.menu_search_project).SetChecked(true);
            }
            else
            {
                menu.Menu.FindItem(Resource.Id.menu_search_street).SetChecked(true);
            }
                
            menu.Show();
        }

        #region "On Click"
        /// <summary>
        /// Private tab handler. It posts the zone switch to the UI thread and passes the sender on
        /// so that button gets the highlight colors.
        /// </summary>
        protected override async void ButtonPrivate_Click<T>(object sender, T e)
        {
            Android.Widget.Button button = (sender as Android.Widget.Button);
            Activity.RunOnUiThread(() =>
            {
                PrivateHDBZone_Select(false, sender);
            });
        }

        /// <summary>
        /// HDB tab handler; the same as ButtonPrivate_Click but selects the HDB zone.
        /// </summary>
        protected override async void ButtonHDB_Click<T>(object sender, T e)
        {
            Android.Widget.Button button = (sender as Android.Widget.Button);
            Activity.RunOnUiThread(() =>
            {
                PrivateHDBZone_Select(true, sender);
            });
        }

        /// <summary>
        /// Shows one zone, hides the other and records the choice in hdbSelected. It colors the
        /// pressed button as active and the other as gray, and sets the search mode: HDB gives
        /// street search, private gives project search. For example, pressing HDB shows zoneHDB,
        /// and the search text is then sent as StreetName.
        /// </summary>
        private void PrivateHDBZone_Select(bool isHDBSelected, object button) {
            zonePrivate.Visibility = isHDBSelected ? ViewStates.Gone : ViewStates.Visible;
            zoneHDB.Visibility = isHDBSelected ? ViewStates.Visible : ViewStates.Gone;

            hdbSelected = isHDBSelected;

            (button as Android.Widget.Button).SetBackgroundColor(HelperCommons.GetColor(this.Context, Resource.Color.frag_primaryColorDark));
            (button as Android.Widget.Button).SetTextColor(HelperCommons.GetColor(this.Context, Resource.Color.frag_primaryColorLight));

            if (isHDBSelected)
            {
                HelperCommons.SetBackground(this.Context, btnPrivate, Resource.Drawable.border_left_gray);
                btnPrivate.SetTextColor(HelperCommons.GetColor(Context, Resource.Color.frag_border_3));
                UpdateTextSearch(false);
            }
            else
            {
                HelperCommons.SetBackground(this.Context, btnHDB, Resource.Drawable.border_left_gray);
                btnHDB.SetTextColor(HelperCommons.GetColor(Context, Resource.Color.frag_border_3));
                UpdateTextSearch(true);
            }
        }
        #endregion

        #region "On Item Select"
        /// <summary>
        /// Skips the first event via its lock. It then rebuilds the HDB max price list from the
        /// full sale or rent table, keeping entries at or above the chosen min, and hands it to
        /// UpdateMax. For example, a min of 500000 drops every max entry below 500000.
        /// </summary>
        protected override async void PriceMinHDB_ItemSelected<T>(object sender, T e)
        {
            if (isLockPriceMin_hdb)
            {
                isLockPriceMin_hdb = false;
                return;
            }
            // Min and max are read from the current lists before the max list is replaced, so
            // UpdateMax can try to keep the old max in the new list.
            SelectListItem currentMin = priceMin_hdb[spPriceMin_hdb.SelectedItemPosition];
            SelectListItem currentMax = priceMax_hdb[spPriceMax_hdb.SelectedItemPosition];
            if (currentMin != null && currentMax != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    if (btnCurrent == 0)
                    {
                        priceMax_hdb = PriceMax.InitialObject.Where(x => x.Value >= currentMin.Value || x.Value == int.MaxValue).Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                    }
                    if (btnCurrent == 1)
                    {
                        priceMax_hdb = PriceForRent.InitialObject.Where(x => x.Value >= currentMin.Value || x.Value == int.MaxValue).Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                    }
                    UpdateMax(spPriceMax_hdb, priceMaxAdapter_hdb, priceMax_hdb, currentMin.Value, currentMax.Value);
                });
            }
        }

        /// <summary>
        /// Private version of PriceMinHDB_ItemSelected, working on priceMax, spPriceMax and
        /// priceMaxAdapter.
        /// </summary>
        protected override async void PriceMinPrivate_ItemSelected<T>(object sender, T e)
        {
            if (isLockPriceMin)
            {
                isLockPriceMin = false;
                return;
            }
            SelectListItem currentMin = priceMin[spPriceMin.SelectedItemPosition];
            SelectListItem currentMax = priceMax[spPriceMax.SelectedItemPosition];
            if (currentMin != null && currentMax != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    if (btnCurrent == 0)
                    {
                        priceMax = PriceMax.InitialObject.Where(x => x.Value >= currentMin.Value || x.Value == int.MaxValue).Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                    }
                    if (btnCurrent == 1)
                    {
                        priceMax = PriceForRent.InitialObject.Where(x => x.Value >= currentMin.Value || x.Value == int.MaxValue).Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                    }
                    UpdateMax(spPriceMax, priceMaxAdapter, priceMax, currentMin.Value, currentMax.Value);
                });
            }
        }

        /// <summary>
        /// Narrows the private max-area list to sizes at or above the chosen min. As in GetSizeMax,
        /// the first entry's value is then set to int.MaxValue. First() needs at least one entry to
        /// survive the filter.
        /// </summary>
        protected override async void AreMinPrivate_ItemSelected<T>(object sender, T e)
        {
            if (isLockAreaMin)
            {
                isLockAreaMin = false;
                return;
            }
            SelectListItem currentMin = sizeMin[spAreaMin.SelectedItemPosition];
            SelectListItem currentMax = sizeMax[spAreaMax.SelectedItemPosition];
            if (currentMin != null && currentMax != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    sizeMax = SizeMax.InitialObject.Where(x => x.Value >= currentMin.Value).Select(x => new SelectListItem { Value = (int)x.Value, Text = x.Text }).ToList();
                    sizeMax.First().Value = int.MaxValue;
                    UpdateMax(spAreaMax, sizeMaxAdapter, sizeMax, currentMin.Value, currentMax.Value);
                });
            }
        }

        /// <summary>
        /// HDB version of AreMinPrivate_ItemSelected, using the _hdb area lists and spinners.
        /// </summary>
        protected override async void AreMinHDB_ItemSelected<T>(object sender, T e)
        {
            if (isLockAreaMin_hdb)
            {
                isLockAreaMin_hdb = false;
                return;
            }
            SelectListItem currentMin = sizeMin_hdb[spAreaMin_hdb.SelectedItemPosition];
            SelectListItem currentMax = sizeMax_hdb[spAreaMax_hdb.SelectedItemPosition];
            if (currentMin != null && currentMax != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    sizeMax_hdb = SizeMax.InitialObject.Where(x => x.Value >= currentMin.Value).Select(x => new SelectListItem { Value = (int)x.Value, Text = x.Text }).ToList();
                    sizeMax_hdb.First().Value = int.MaxValue;
                    UpdateMax(spAreaMax_hdb, sizeMaxAdapter_hdb, sizeMax_hdb, currentMin.Value, currentMax.Value);
                });
            }
        }

        /// <summary>
        /// Rebuilds the private max-bedroom list from SizeBedRoom with an int.MaxValue "Max" entry
        /// and keeps counts at or above the chosen min. The int.MaxValue entry always passes the
        /// filter, so there is always an upper choice.
        /// </summary>
        protected override async void BedRoomMinPrivate_ItemSelected<T>(object sender, T e)
        {
            if (isLockBedRoomMin)
            {
                isLockBedRoomMin = false;
                return;
            }
            SelectListItem currentMin = bedRoomMin[spBedRoomMin.SelectedItemPosition];
            SelectListItem currentMax = bedRoomMax[spBedRoomMax.SelectedItemPosition];
            if (currentMin != null && currentMax != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    bedRoomMax = new SizeBedRoom().GetList(new SelectListItem { Value = int.MaxValue, Text = "Max" }).Where(x => x.Value >= currentMin.Value || x.Value == int.MaxValue).ToList();
                    UpdateMax(spBedRoomMax, bedRoomMaxAdapter, bedRoomMax, currentMin.Value, currentMax.Value);
                });
            }
        }

        /// <summary>
        /// HDB version of BedRoomMinPrivate_ItemSelected.
        /// </summary>
        protected override async void BedRoomMinHDB_ItemSelected<T>(object sender, T e)
        {
            if (isLockBedRoomMin_hdb)
            {
                isLockBedRoomMin_hdb = false;
                return;
            }
            SelectListItem currentMin = bedRoomMin_hdb[spBedRoomMin_hdb.SelectedItemPosition];
            SelectListItem currentMax = bedRoomMax_hdb[spBedRoomMax_hdb.SelectedItemPosition];
            if (currentMin != null && currentMax != null)
            {
                Activity.RunOnUiThread(() =>
                {
                    bedRoomMax_hdb = new SizeBedRoom().GetList(new SelectListItem { Value = int.MaxValue, Text = "Max" }).Where(x => x.Value >= currentMin.Value || x.Value == int.MaxValue).ToList();
                    UpdateMax(spBedRoomMax_hdb, bedRoomMaxAdapter_hdb, bedRoomMax_hdb, currentMin.Value, currentMax.Value);
                });
            }
        }
        #endregion

        /// <summary>
        /// Passes true when the sender is btnReset; any other sender makes ResetPage rerun InitUI
        /// instead of clearing selections.
        /// </summary>
        protected override void ButtonReset_Click<T>(object sender, T e)
        {
            Android.Widget.Button btnConfirm = (sender as Android.Widget.Button);
            ResetPage(btnReset.Id == btnConfirm.Id);
        }

        /// <summary>
        /// For a logged-in user this runs a search with InternalCobroke set and leaves the form
        /// untouched. Otherwise it clears the selections (isReset) or reloads every list through
        /// InitUI.
        /// </summary>
        private void ResetPage(bool isReset)
        {
            if (User.IsLogin)
            {
                this.PropertySearch(true);
                return;
            }
            if (isReset) ReLoadPage();
            else this.InitUI();
        }

        /// <summary>
        /// Opens the find-by-id dialog pre-filled with the last id. On dismissal, non-empty text
        /// that parses as an int becomes the new id, and SearchId runs 500 ms later. For example,
        /// "12345" is searched, while "12a" or empty text is ignored and id is left unchanged.
        /// </summary>
        protected override void ButtonListingId_Click<T>(object sender, T e)
        {
            Android.Support.V4.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
            PropertySearch_DialogFindId dialogFragment = PropertySearch_DialogFindId.NewInstance(id);
            dialogFragment.Show(ft, "dialog_fragment");
            dialogFragment.Dismissed += (s, a) =>
            {
                if (!string.IsNullOrEmpty(a.Text))
                {
                    int idNum = 0;
                    if (int.TryParse(a.Text, out idNum))
                    {
                        id = a.Text;

                        new Handler().PostDelayed(() => {
                            SearchId(id);
                        }, 500);
                    }
                }
                // The dialog is dismissed from its own Dismissed handler whether or not an id was
                // accepted.
                dialogFragment.Dismiss();
            };
            
        }

        /// <summary>
        /// Opens the result dialog for a single listing id with an empty request. Only the sale
        /// flag is derived, from btnCurrent == 0, and every hide flag is false. Nothing happens
        /// when the network check fails.
        /// </summary>
        private void SearchId(string idp)
        {
            
            if (ServiceHelper.Service.NetworkAvailable(true))
            {
                Android.Support.V4.App.FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                Frag_PropertySearch_DialogResult dialogResult = Frag_PropertySearch_DialogResult.NewInstance(new ListingRequest2(),
                                                                         idp, false, false, btnCurrent == 0, false, false, false, false, false, false, false);
                dialogResult.Show(ft, FragmentEnum.PropertySearchResult.ToString());
            }
        }

        /// <summary>
        /// A plain search from the search button sends InternalCobroke as false.
        /// </summary>
        protected override void ButtonSearch_Click<T>(object sender, T e)
        {
            this.PropertySearch(false);
        }

        /// <summary>
        /// Builds the request from the visible zone and opens the result dialog. The out flags tell
        /// that dialog which columns to hide and whether the results are sale and HDB.
        /// </summary>
        private void PropertySearch(bool isInternalCobroke)
        {
            bool hideBed, hideBath, isHDB, isSale, hideFloorRate, hidePrice, hideFloorArea, hideLandArea, hideLandRate, hideTenure;
            ListingRequest2 items = new ListingRequest2();

            items = GetParameters(out hideBed, out hideBath, out isHDB, out isSale, out hidePrice, out hideFloorArea, out hideFloorRate,
                                out hideLandArea, out hideLandRate, out hideTenure);

            items.InternalCobroke = isInternalCobroke;

            Frag_PropertySearch_DialogResult dialogResult = Frag_PropertySearch_DialogResult.NewInstance(items, "", hideBed, hideBath, isSale, isHDB,
                                                                                                         hidePrice, hideFloorArea, hideFloorRate,
                                                                                                         hideLandArea, hideLandRate, hideTenure);
            Android.Support.V4.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
            dialogResult.Show(ft, FragmentEnum.PropertySearchResult.ToString());
        }

        /// <summary>
        /// Switches tabs only when the pressed tab differs from btnCurrent. The old tab is
        /// unselected through GetButtonSelect(btnCurrent) before btnCurrent is overwritten;
        /// swapping those steps would unselect the new tab. Both zones' price lists are then
        /// replaced for the new mode.
        /// </summary>
        protected override void ButtonRentSale_Click<T>(object sender, T e)
        {
            Android.Widget.Button btnConfirm = (sender as Android.Widget.Button);
            if ((sender as Android.Widget.Button).Id == btnSale.Id && btnCurrent != 0)
            {
                Activity.RunOnUiThread(() =>
                {
                    ButtonSelect(btnSale, imagebtnSale);
                    ButtonUnSelect(GetButtonSelect(btnCurrent), GetImageViewSelect(btnCurrent));
                    btnCurrent = 0;
                    ChangePriceForRent(false);
                });
            }
            if (btnConfirm.Id == btnRent.Id && btnCurrent != 1)
            {
                Activity.RunOnUiThread(() =>
                {
                    ButtonSelect(btnRent, imagebtnRent);
                    ButtonUnSelect(GetButtonSelect(btnCurrent), GetImageViewSelect(btnCurrent));
                    btnCurrent = 1;
                    ChangePriceForRent(true);
                });
            }
        }
        /// <summary>
        /// Lets PropertyCat_ItemSelected ignore the category spinner's next selection event;
        /// OnActivityCreated sets it to true again.
        /// </summary>
        private bool isLockProperty = true;
        /// <summary>
        /// After the lock is spent, reloads private types for the selected category position on the
        /// UI thread.
        /// </summary>
        protected override async void PropertyCat_ItemSelected<T>(object sender, T e)
        {
            if (isLockProperty)
            {
                isLockProperty = false;
                return;
            }
            Activity.RunOnUiThread(() =>
            {
                GetPrivateTypeByPropertyCat((e as AdapterView.ItemSelectedEventArgs).Position);
            });
        }

        /// <summary>
        /// HDB equivalent of isLockProperty for the HDB category spinner.
        /// </summary>
        private bool isLockHDBProperty = true;
        protected override async void HDBCat_ItemSelected<T>(object sender, T e)
        {
            if (isLockHDBProperty)
            {
                isLockHDBProperty = false;
                return;
            }
            Activity.RunOnUiThread(() =>
            {
                GetHDBTypeByHDBCat((e as AdapterView.ItemSelectedEventArgs).Position);
            });
        }

        /// <summary>
        /// Reached from the loading overlay's reload action after a failed network check; it reruns
        /// the whole list load.
        /// </summary>
        protected override void Reload_Click<T>(object sender, T e)
        {
            InitUI();
        }

        /// <summary>
        /// Moves every spinner to position 0 and clears id and both text boxes. It returns to the
        /// sale tab, reloading the sale price tables, and to the private zone. Moving the positions
        /// can raise the selection handlers wired in OnCreateView, so type reloads and max-list
        /// narrowing may follow.
        /// </summary>
        private void ReLoadPage()
        {
            spPropertyCat.SetSelection(0);
            spPropertyType.SetSelection(0);
            spHDBCat.SetSelection(0);
            spDistrictZone.SetSelection(0);
            spHDBEstate.SetSelection(0);
            spHDBType.SetSelection(0);
            spAreaMin.SetSelection(0);
            spAreaMax.SetSelection(0);
            spAreaMin_hdb.SetSelection(0);
            spAreaMax_hdb.SetSelection(0);
            spPriceMin.SetSelection(0);
            spPriceMax.SetSelection(0);
            spPriceMax_hdb.SetSelection(0);
            spPriceMin_hdb.SetSelection(0);
            spBedRoomMin.SetSelection(0);
            spBedRoomMax.SetSelection(0);
            spBedRoomMin_hdb.SetSelection(0);
            spBedRoomMax_hdb.SetSelection(0);
            spTenure.SetSelection(0);
            id = "";
            txtSearch.Text = "";
            txtBlockNumber.Text = "";
            if (btnCurrent != 0)
            {
                ButtonSelect(btnSale, imagebtnSale);
                ButtonUnSelect(btnRent, imagebtnRent);
                btnCurrent = 0;
                // The default argument false loads the sale price tables into both zones.
                ChangePriceForRent();
            }
            if (hdbSelected)
            {
                PrivateHDBZone_Select(false, btnPrivate);
            }
        }

        /// <summary>
        /// Thin wrappers over the loading overlay, used by InitUI to show the spinner, hide it, or
        /// offer a reload.
        /// </summary>
        private async void ShowLoading()
        {
            loading.Show();
        }

        private async void HideLoading()
        {
            loading.Hide();
        }

        private async void ShowReload()
        {
            loading.ShowReload();
        }

        #region "Init Data"
        /// <summary>
        /// Loads private categories once through the file cache, keyed by a fixed cache name, with
        /// the service call for "prv" categories. If the fragment is detached when data arrives it
        /// returns and leaves propertyCat null, so the next call tries again. The adapter is
        /// rebuilt on every call.
        /// </summary>
        protected override async Task GetPropertyCat()
        {
            if (this.propertyCat == null)
            {
                var propertyCatTemp = await FileHelper.GetDataFromCacheAsync<PropertyCat_ListingSG>(Context, "rensavia.pr.propertycat.listingsg.prv", ServiceHelper.Service.ListPropertyCat(new GetListPrivateHdb() { CatName = "prv" }));
                if (!IsAdded) return;
                // Placeholder keyed "0" at position 0; GetParameters sends an empty Category when
                // it is selected.
                this.propertyCat = new List<SelectListItem2>() { new SelectListItem2("0", GetString(Resource.String.select_item)) };
                if (propertyCatTemp != null)
                    this.propertyCat.AddRange(propertyCatTemp.Select(x => new SelectListItem2 { Key = x.PropCatID.ToString(), Text = x.Name }).ToList());

            }
            Adapter_SelectListItem adapter = new Adapter_SelectListItem(Activity, propertyCat, spPropertyCat);
            spPropertyCat.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// On first use it loads types for all private categories (category id 0); later calls
        /// rebind the kept list.
        /// </summary>
        protected override async Task GetPropertyType()
        {
            if (this.propertyType == null)
                await GetPropertyTypeAsync(true, 0);
            else
            {
                propertyTypeAdapter = new Adapter_SelectListItem(Activity, propertyType, spPropertyType);
                spPropertyType.Adapter = propertyTypeAdapter;
                propertyTypeAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Hides the type spinner behind a progress bar while types for the chosen category are
        /// fetched, then selects the placeholder and shows or hides the bedroom zone. For example,
        /// the placeholder has key "0", which reloads the types of every category sorted by name.
        /// </summary>
        protected override async void GetPrivateTypeByPropertyCat(int position)
        {
            progressPropertyType.Visibility = ViewStates.Visible;
            spPropertyType.Visibility = ViewStates.Gone;

            if (propertyCat[position] != null)
            {
                string key = propertyCat[position].Key;
                // The key must parse as an int; category keys come from PropCatID values or the
                // "0" placeholder.
                await GetPropertyTypeAsync(true, int.Parse(key));
                spPropertyType.SetSelection(0);
                spPropertyType.Invalidate();
                // The bedroom zone is shown or hidden from the category's display text, not its
                // key.
                HideBedroom(propertyCat[position].Text);
            }
            progressPropertyType.Visibility = ViewStates.Gone;
            spPropertyType.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Builds district options once from the static DistrictZone table, keyed by district code,
        /// and binds them with left-aligned text.
        /// </summary>
        protected override void GetDistrict()
        {
            if (this.districtZones == null)
            {
                districtZones = DistrictZone.InitialObject.Select(x => new SelectListItem2 { Key = x.Code, Text = x.Name }).ToList();
                if (!this.IsAdded) return;
                districtZones.Insert(0, new SelectListItem2("", this.GetString(Resource.String.select_item)));
            }
            Adapter_SelectListItem adapter = new Adapter_SelectListItem(this.Activity, districtZones, spDistrictZone, false, Android.Views.GravityFlags.Left);
            spDistrictZone.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds min-area options once from SizeMin and rebinds a new adapter on every call.
        /// </summary>
        protected override void GetSizeMin()
        {
            if (sizeMin == null)
            {
                sizeMin = SizeMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
            }
            sizeMinAdapter = new Adapter_SelectListItem(Activity, sizeMin, spAreaMin);
            spAreaMin.Adapter = sizeMinAdapter;
            sizeMinAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds max-area options once, then sets the first entry's value to int.MaxValue.
        /// GetParameters also sends int.MaxValue whenever position 0 is chosen, meaning no upper
        /// size limit.
        /// </summary>
        protected override void GetSizeMax()
        {
            if (sizeMax == null)
            {
                sizeMax = SizeMax.InitialObject.Select(x => new SelectListItem { Value = (int)x.Value, Text = x.Text }).ToList();
                sizeMax.First().Value = int.MaxValue;
            }
            sizeMaxAdapter = new Adapter_SelectListItem(Activity, sizeMax, spAreaMax);
            spAreaMax.Adapter = sizeMaxAdapter;
            sizeMaxAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// The table is chosen by btnCurrent only when the list is first built; later tab changes
        /// replace the list through ChangePriceForRent.
        /// </summary>
        protected override void GetPriceMin()
        {
            if (priceMin == null)
            {
                if (btnCurrent == 0)
                {
                    priceMin = PriceMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
                if (btnCurrent == 1)
                {
                    priceMin = PriceForRentMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
            }
            priceMinAdapter = new Adapter_SelectListItem(Activity, priceMin, spPriceMin);
            spPriceMin.Adapter = priceMinAdapter;
            priceMinAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Max counterpart of GetPriceMin, using PriceMax for sale and PriceForRent for rent.
        /// </summary>
        protected override void GetPriceMax()
        {
            if (priceMax == null)
            {
                if (btnCurrent == 0)
                {
                    priceMax = PriceMax.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
                if (btnCurrent == 1)
                {
                    priceMax = PriceForRent.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
            }
            priceMaxAdapter = new Adapter_SelectListItem(Activity, priceMax, spPriceMax);
            spPriceMax.Adapter = priceMaxAdapter;
            priceMaxAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Builds min-bedroom options from SizeBedRoom with a value-0 "no bedrooms" entry. If the
        /// fragment is detached it returns before binding, since GetString needs an attached
        /// fragment.
        /// </summary>
        protected override void GetBedRoomMin()
        {
            if (bedRoomMin == null)
            {
                if (!IsAdded) return;
                bedRoomMin = new SizeBedRoom().GetList(new SelectListItem { Value = 0, Text = GetString(Resource.String.no_bedrooms) });
            }
            bedRoomMinAdapter = new Adapter_SelectListItem(Activity, bedRoomMin, spBedRoomMin);
            spBedRoomMin.Adapter = bedRoomMinAdapter;
            bedRoomMinAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Max-bedroom options use an int.MaxValue entry, so choosing it sends int.MaxValue as
        /// BedRoomMax.
        /// </summary>
        protected override void GetBedRoomMax()
        {
            if (bedRoomMax == null)
            {
                if (!IsAdded) return;
                bedRoomMax = new SizeBedRoom().GetList(new SelectListItem { Value = int.MaxValue, Text = GetString(Resource.String.all_bedrooms_count) });
            }
            bedRoomMaxAdapter = new Adapter_SelectListItem(Activity, bedRoomMax, spBedRoomMax);
            spBedRoomMax.Adapter = bedRoomMaxAdapter;
            bedRoomMaxAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Tenure keys come from the Tenure table's values; the placeholder's empty key sends an
        /// empty Tenure.
        /// </summary>
        protected override void GetTenure()
        {
            if (this.listTenure == null)
            {
                listTenure = Tenure.InitialObject.Select(x => new SelectListItem2 { Key = x.Value, Text = x.Text }).ToList();
                if (!IsAdded) return;
                listTenure.Insert(0, new SelectListItem2 { Key = "", Text = GetString(Resource.String.select_item) });
            }
            Adapter_SelectListItem adapter = new Adapter_SelectListItem(this.Activity, listTenure, spTenure);
            spTenure.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Same as GetPropertyCat but for HDB categories, using its own cache name and the "hdb"
        /// category request.
        /// </summary>
        protected override async Task GetPropertyHDBCat()
        {
            if (this.hdbCat == null)
            {
                var propertyCatTemp = await FileHelper.GetDataFromCacheAsync<PropertyCat_ListingSG>(Context, "rensavia.pr.propertycat.listingsg.hdb", ServiceHelper.Service.ListPropertyCat(new GetListPrivateHdb() { CatName = "hdb" }));
                if (!IsAdded) return;
                this.hdbCat = new List<SelectListItem2>() { new SelectListItem2("0", GetString(Resource.String.select_item)) };
                if (propertyCatTemp != null)
                    this.hdbCat.AddRange(propertyCatTemp.Select(x => new SelectListItem2 { Key = x.PropCatID.ToString(), Text = x.Name }).ToList());
            }
            Adapter_SelectListItem adapter = new Adapter_SelectListItem(Activity, hdbCat, spHDBCat);
            spHDBCat.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Loads types for all HDB categories on first use; later calls rebind the kept hdbType
        /// list.
        /// </summary>
        protected override async Task GetPropertyHDBType()
        {
            if (this.hdbType == null)
                await GetPropertyTypeAsync(false, 0);
            else
            {
                hdbTypeAdapter = new Adapter_SelectListItem(Activity, hdbType, spHDBType);
                spHDBType.Adapter = hdbTypeAdapter;
                hdbTypeAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Reloads HDB types for the chosen HDB category, showing a progress bar in place of the
        /// spinner until it ends, then selects the placeholder.
        /// </summary>
        protected override async void GetHDBTypeByHDBCat(int position)
        {
            progressHDBType.Visibility = ViewStates.Visible;
            spHDBType.Visibility = ViewStates.Gone;
            if (hdbCat[position] != null)
            {
                string key = hdbCat[position].Key;
                await GetPropertyTypeAsync(false, int.Parse(key));
                spHDBType.SetSelection(0);
                hdbTypeAdapter.SetData(hdbType);
                spPropertyType.Invalidate();
            }
            progressHDBType.Visibility = ViewStates.Gone;
            spHDBType.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// HDB counterpart of GetPriceMin; the table is chosen by btnCurrent only on first build.
        /// </summary>
        protected override void GetPriceMin_HDB()
        {
            if (priceMin_hdb == null)
            {
                if (btnCurrent == 0)
                {
                    priceMin_hdb = PriceMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
                if (btnCurrent == 1)
                {
                    priceMin_hdb = PriceForRentMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
            }
            priceMinAdapter_hdb = new Adapter_SelectListItem(this.Activity, priceMin_hdb, spPriceMin_hdb);
            spPriceMin_hdb.Adapter = priceMinAdapter_hdb;
            priceMinAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// HDB counterpart of GetPriceMax.
        /// </summary>
        protected override void GetPriceMax_HDB()
        {
            if (priceMax_hdb == null)
            {
                if (btnCurrent == 0)
                {
                    priceMax_hdb = PriceMax.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
                if (btnCurrent == 1)
                {
                    priceMax_hdb = PriceForRent.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                }
            }
            priceMaxAdapter_hdb = new Adapter_SelectListItem(Activity, priceMax_hdb, spPriceMax_hdb);
            spPriceMax_hdb.Adapter = priceMaxAdapter_hdb;
            priceMaxAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// HDB counterpart of GetSizeMin, reading the same SizeMin table.
        /// </summary>
        protected override void GetSizeMin_HDB()
        {
            if (sizeMin_hdb == null)
            {
                sizeMin_hdb = SizeMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
            }
            sizeMinAdapter_hdb = new Adapter_SelectListItem(Activity, sizeMin_hdb, spAreaMin_hdb);
            spAreaMin_hdb.Adapter = sizeMinAdapter_hdb;
            sizeMinAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// HDB counterpart of GetSizeMax, with the first entry forced to int.MaxValue.
        /// </summary>
        protected override void GetSizeMax_HDB()
        {
            if (sizeMax_hdb == null)
            {
                sizeMax_hdb = SizeMax.InitialObject.Select(x => new SelectListItem { Value = (int)x.Value, Text = x.Text }).ToList();
                sizeMax_hdb.First().Value = int.MaxValue;
            }
            sizeMaxAdapter_hdb = new Adapter_SelectListItem(Activity, sizeMax_hdb, spAreaMax_hdb);
            spAreaMax_hdb.Adapter = sizeMaxAdapter_hdb;
            sizeMaxAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// Unlike GetBedRoomMin, a detached fragment gets an empty list here, so the adapter is
        /// still bound.
        /// </summary>
        protected override void GetBedRoomMin_HDB()
        {
            if (bedRoomMin_hdb == null)
            {
                if (IsAdded)
                {
                    bedRoomMin_hdb = new SizeBedRoom().GetList(new SelectListItem { Value = 0, Text = GetString(Resource.String.no_bedrooms) });
                }
                else
                {
                    bedRoomMin_hdb = new List<SelectListItem>();
                }
            }
            bedRoomMinAdapter_hdb = new Adapter_SelectListItem(Activity, bedRoomMin_hdb, spBedRoomMin_hdb);
            spBedRoomMin_hdb.Adapter = bedRoomMinAdapter_hdb;
            bedRoomMinAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// HDB counterpart of GetBedRoomMax, also falling back to an empty list when detached.
        /// </summary>
        protected override void GetBedRoomMax_HDB()
        {
            if (bedRoomMax_hdb == null)
            {
                if (IsAdded)
                {
                    bedRoomMax_hdb = new SizeBedRoom().GetList(new SelectListItem { Value = int.MaxValue, Text = GetString(Resource.String.all_bedrooms_count) });
                }
                else
                {
                    bedRoomMax_hdb = new List<SelectListItem>();
                }

            }
            bedRoomMaxAdapter_hdb = new Adapter_SelectListItem(Activity, bedRoomMax_hdb, spBedRoomMax_hdb);
            spBedRoomMax_hdb.Adapter = bedRoomMaxAdapter_hdb;
            bedRoomMaxAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// Loads HDB estates once through the file cache. A failure shows a short server-error
        /// message and leaves the list with only its placeholder.
        /// </summary>
        protected override async Task GetHDBEstate()
        {
            if (this.hdbEstate == null)
            {
                try
                {
                    hdbEstateList = await FileHelper.GetDataFromCacheAsync<EstateName>(Context, "rensavia.pr.estatenameps", ServiceHelper.Service.EstatenamePS());
                }
                catch {
                    HelperCommons.ShowMessageShort(Shared.Helper.Commons.MessageServerError);
                }
                if (!IsAdded) return;
                this.hdbEstate = new List<SelectListItem2>() { new SelectListItem2 { Key = "", Text = GetString(Resource.String.select_item) } };
                if (hdbEstateList != null)
                    this.hdbEstate.AddRange(hdbEstateList.Select(x => new SelectListItem2 { Key = x.Code, Text = x.Name }).ToList());
            }
            Adapter_SelectListItem adapter = new Adapter_SelectListItem(this.Activity, hdbEstate, spHDBEstate);
            spHDBEstate.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        } 

        /// <summary>
        /// Shows the loading overlay and, when the network is up, fills every spinner in order.
        /// GetPropertyType must follow GetPropertyCat, and GetPropertyHDBType must follow
        /// GetPropertyHDBCat, because loading all types reads the category keys. Without a network
        /// only the reload option is shown. The tab and zone highlighting is then restored from
        /// btnCurrent and hdbSelected.
        /// </summary>
        protected override async void InitUI()
        {
            ShowLoading();
            // Fill data in spiner
            if (ServiceHelper.Service.NetworkAvailable(false))
            {
                // Search and reset stay unclickable until every list is loaded, so GetParameters
                // does not index a list that is still null.
                btnSearchNow.Clickable = false;
                btnReset.Clickable = false;

                // Get Property Cat
                await GetPropertyCat();

                // Get Property Type
                await GetPropertyType();

                // Get District
                GetDistrict();

                // Get Size Min
                GetSizeMin();

                // Get Size Max
                GetSizeMax();

                // Get Price Min
                GetPriceMin();

                // Get Price Max
                GetPriceMax();

                // Get Bedroom Min
                GetBedRoomMin();

                // Get Bedroom Max
                GetBedRoomMax();

                // Tenure
                GetTenure();

                // HDB Property Cat
                await GetPropertyHDBCat();

                // HDB Property Type
                await GetPropertyHDBType();

                // Get Price Min HDB
                GetPriceMin_HDB();

                // Get Price Max HDB
                GetPriceMax_HDB();

                // Get Size Min HDB
                GetSizeMin_HDB();

                // Get Size Max HDB
                GetSizeMax_HDB();

                // Get Bedroom Min HDB
                GetBedRoomMin_HDB();

                // Get Bedroom Max HDB
                GetBedRoomMax_HDB();

                // Get HDB Estate 
                await GetHDBEstate();

                id = "";
                btnSearchNow.Clickable = true;
                btnReset.Clickable = true;

                HideLoading();
            }
            else
            {
                ShowReload();
            }
            // Needed after the view is rebuilt for a retained fragment: the fields keep rent or
            // HDB while the fresh layout shows sale and private.
            if (btnCurrent != 0)
            {
                ButtonUnSelect(btnSale, imagebtnSale);
                ButtonSelect(btnRent, imagebtnRent);
            }
            if (hdbSelected) {
                PrivateHDBZone_Select(true, btnHDB);
            }
        }
        #endregion

        #region "Methods In UI"
        /// <summary>
        /// Turns the current selections into a ListingRequest2 and sets the out flags, reading only
        /// the spinners of the visible zone. Every out flag starts false and is set only where a
        /// rule applies. Each list lookup uses the spinner's position, so lists and adapters must
        /// match.
        /// </summary>
        private ListingRequest2 GetParameters(out bool hideBed, out bool hideBath, out bool isHDB, out bool isSale,
            out bool hidePrice, out bool hideFloorArea, out bool hideFloorRate, out bool hideLandArea, out bool hideLandRate, out bool hideTenure)
        {
            ListingRequest2 items = new ListingRequest2();
            // Only a logged-in user adds its user id and CEA number to the request.
            if (User.CurrentUser.LoginResponse != null) {
                items.NRICNo = User.CurrentUser.LoginResponse.UserId;
                items.CeaRegNo = User.CurrentUser.LoginResponse.CeaNo;
            }
            hideBed = false;
            hideBath = false;
            isHDB = false;
            isSale = false;
            hidePrice = false;
            hideFloorArea = false;
            hideFloorRate = false;
            hideTenure = false;
            hideLandArea = false;
            hideLandRate = false;
            // btnCurrent 0 sends "sale"; any other value sends "rent".
            if (btnCurrent == 0)
            {
                items.PropertyFor = "sale";
                isSale = true;
            }
            else
            {
                items.PropertyFor = "rent";
                isSale = false;
            }

            // Cleared first so a private search sends empty HDB fields.
            items.HDBEState = "";
            items.HDBType = "";

            if (!hdbSelected)
            {
                SelectListItem2 prCat = propertyCat[spPropertyCat.SelectedItemPosition];
                if (prCat != null)
                {
                    // Position 0 is the placeholder, so Category stays empty and PropCatID stays
                    // unset.
                    if (spPropertyCat.SelectedItemPosition == 0)
                    {
                        items.Category = "";
                    }
                    else
                    {
                        items.Category = prCat.Text;
                        items.PropCatID = int.Parse(prCat.Key);
                        // Sets hideBed when any validHideBedroom entry contains the lowercased
                        // category text. For example, an entry "landed house" would match a
                        // category named "Landed".
                        if (validHideBedroom.Any(x => x.Contains(prCat.Text.ToLower())))
                        {
                            hideBed = true;
                        }
                        if (validHideBathroom.Any(x => x.Contains(prCat.Text.ToLower())))
                        {
                            hideBath = true;
                        }
                    }
                }

                // Type position 0 is the placeholder, so no PropTypeID is sent.
                if (spPropertyType.SelectedItemPosition != 0)
                {
                    SelectListItem2 prType = propertyType[spPropertyType.SelectedItemPosition];
                    if (prType != null)
                    {
                        items.PropTypeID = int.Parse(prType.Key);
                    }
                }

                SelectListItem ppMin = priceMin[spPriceMin.SelectedItemPosition];
                items.PriceMin = 0;
                if (ppMin != null)
                {
                    items.PriceMin = ppMin.Value;
                }

                SelectListItem ppMax = priceMax[spPriceMax.SelectedItemPosition];
                items.PriceMax = 0;
                if (ppMax != null)
                {
                    items.PriceMax = ppMax.Value;
                }

                SelectListItem2 tent = listTenure[spTenure.SelectedItemPosition];
                if (tent != null)
                {
                    items.Tenure = tent.Key;
                }

                SelectListItem2 dDistrict = districtZones[spDistrictZone.SelectedItemPosition];
                if (dDistrict != null)
                {
                    items.DistrictName = dDistrict.Key;
                }

                SelectListItem dSizeMin = sizeMin[spAreaMin.SelectedItemPosition];
                items.SizeMin = 0;
                if (dSizeMin != null)
                {
                    items.SizeMin = dSizeMin.Value;
                }

                SelectListItem dSizeMax = sizeMax[spAreaMax.SelectedItemPosition];
                items.SizeMax = 0;
                if (dSizeMax != null)
                {
                    // Position 0 always sends int.MaxValue, no upper limit, whatever the entry's
                    // value is.
                    items.SizeMax = spAreaMax.SelectedItemPosition == 0 ? int.MaxValue : dSizeMax.Value;
                }

                SelectListItem dBedRoomMin = bedRoomMin[spBedRoomMin.SelectedItemPosition];
                items.BedRoomMin = 0;
                if (dBedRoomMin != null)
                {
                    items.BedRoomMin = dBedRoomMin.Value;
                }

                SelectListItem dBedRoomMax = bedRoomMax[spBedRoomMax.SelectedItemPosition];
                items.BedRoomMax = 0;
                if (dBedRoomMax != null)
                {
                    items.BedRoomMax = dBedRoomMax.Value;
                }

            }
            else
            {
                // HDB searches fix Category and PropertyType to "HDB" and read the HDB spinners;
                // district and tenure are not sent.
                isHDB = true;
                items.Category = "HDB";
                items.PropertyType = "HDB";
                if (spHDBEstate.SelectedItemPosition == 0)
                {
                    items.HDBEState = "";
                }
                else
                {
                    // The estate's display text is sent, not its code key.
                    SelectListItem2 estate = hdbEstate[spHDBEstate.SelectedItemPosition];
                    if (estate != null)
                    {
                        items.HDBEState = estate.Text;
                    }
                }

                if (spHDBCat.SelectedItemPosition != 0)
                {
                    SelectListItem2 prCat_hdb = hdbCat[spHDBCat.SelectedItemPosition];
                    if (prCat_hdb != null)
                    {
                        items.PropCatID = int.Parse(prCat_hdb.Key);
                    }
                }
                if (spHDBType.SelectedItemPosition != 0)
                {
                    SelectListItem2 prType_hdb = hdbType[spHDBType.SelectedItemPosition];
                    if (prType_hdb != null)
                    {
                        items.PropTypeID = int.Parse(prType_hdb.Key);
                    }
                }
                SelectListItem ppMin_hdb = priceMin_hdb[spPriceMin_hdb.SelectedItemPosition];
                items.PriceMin = 0;
                if (ppMin_hdb != null)
                {
                    items.PriceMin = ppMin_hdb.Value;
                }

                SelectListItem ppMax_hdb = priceMax_hdb[spPriceMax_hdb.SelectedItemPosition];
                items.PriceMax = 0;
                if (ppMax_hdb != null)
                {
                    items.PriceMax = ppMax_hdb.Value;
                }

                // Block number is trimmed; blank input sends "".
                string blockNum = txtBlockNumber.Text.Trim();
                items.BlockNumber = !string.IsNullOrEmpty(blockNum) ? blockNum : "";

                SelectListItem dSizeMin_hdb = sizeMin_hdb[spAreaMin_hdb.SelectedItemPosition];
                items.SizeMin = 0;
                if (dSizeMin_hdb != null)
                {
                    items.SizeMin = dSizeMin_hdb.Value;
                }

                SelectListItem dSizeMax_hdb = sizeMax_hdb[spAreaMax_hdb.SelectedItemPosition];
                items.SizeMax = 0;
                if (dSizeMax_hdb != null)
                {
                    items.SizeMax = spAreaMax_hdb.SelectedItemPosition == 0 ? int.MaxValue : dSizeMax_hdb.Value;
                }

                SelectListItem dBedRoomMin_hdb = bedRoomMin_hdb[spBedRoomMin_hdb.SelectedItemPosition];
                items.BedRoomMin = 0;
                if (dBedRoomMin_hdb != null)
                {
                    items.BedRoomMin = dBedRoomMin_hdb.Value;
                }

                SelectListItem dBedRoomMax_hdb = bedRoomMax_hdb[spBedRoomMax_hdb.SelectedItemPosition];
                items.BedRoomMax = 0;
                if (dBedRoomMax_hdb != null)
                {
                    items.BedRoomMax = dBedRoomMax_hdb.Value;
                }

                // Rent searches in the HDB zone hide the floor-area column.
                if (!isSale) hideFloorArea = true;
            }

            // The trimmed box text goes to ProjectName or StreetName by selectedSearchP; the other
            // field is left unset.
            string getTextSearch = txtSearch.Text.Trim();
            if (selectedSearchP)
                items.ProjectName = !string.IsNullOrEmpty(getTextSearch) ? getTextSearch : "";
            else
                items.StreetName = !string.IsNullOrEmpty(getTextSearch) ? getTextSearch : "";

            // Every new search asks for page 1 with no sort order.
            items.SortType = null;
            items.Page = 1;

            return items;
        }

        /// <summary>
        /// A logged-in user gets a title bar with menu and user icons. Its right button clears the
        /// form through ReLoadPage, and its left button acts as a click on the first row of the
        /// left menu list. A guest gets a title without icons or handlers.
        /// </summary>
        protected override void CreateTitle<T>(T view)
        {
            if (User.IsLogin)
            {
                title = new Title(this, (view as View),
                    Resource.Id.titleBar, true, true, true,
                    Resource.Drawable.ic_menu_dark_vector, Resource.Drawable.ic_user, Shared.Helper.Commons.StringValue(Resource.String.property_search_title, Activity),
                    false);
                title.btnRight.Click += (s, e) =>
                {
                    ReLoadPage();
                };
                title.btnLeft.Click += (s, e) =>
                {
                    HomePage.LeftMenu.ListView.PerformItemClick(HomePage.LeftMenu.ListView.GetChildAt(0), 0, HomePage.LeftMenu.ListView.GetChildAt(0).Id);
                };
            }
            else
            {
                title = new Title(this, (view as View),
                    Resource.Id.titleBar, true, true, true,
                    0, 0, Shared.Helper.Commons.StringValue(Resource.String.property_search_title, Activity));
            }
        }

        /// <summary>
        /// Puts the new list into the adapter and chooses the max position. Position 0 stays 0, and
        /// a max below the min goes to 0. Otherwise the old max value is found in the new list,
        /// falling back to 0 if it is gone. For example, with max 800000 and min 900000 the max
        /// resets to 0; with max 1000000 it stays selected at its new index.
        /// </summary>
        private void UpdateMax(Spinner sp, Adapter_SelectListItem adapter, List<SelectListItem> items, int min, int max)
        {
            adapter.SetData(items);
            if (sp.SelectedItemPosition == 0 || max < min)
            {
                sp.SetSelection(0);
            }
            else
            {
                int pos = items.FindIndex(x => x.Value == max);
                if (pos != -1)
                {
                    sp.SetSelection(pos);
                }
                else
                {
                    sp.SetSelection(0);
                }
            }
        }

        /// <summary>
        /// Posted to the UI thread; sets the search mode, the box hint and the adapter's project
        /// flag together so they stay in step.
        /// </summary>
        private void UpdateTextSearch(bool isProjectSearch)
        {
            this.Activity.RunOnUiThread(() =>
            {
                selectedSearchP = isProjectSearch;
                txtSearch.SetHint(isProjectSearch ? Resource.String.home_txtsearch_project : Resource.String.home_txtsearch_street);
                txtSearchAdapter.IsProjectSearch = isProjectSearch;
            });
        }

        /// <summary>
        /// Null-tolerant, so tabs whose views were not found are skipped.
        /// </summary>
        private void ButtonSelect(Android.Widget.Button btn, ImageView image)
        {
            if (btn != null) btn.SetTextColor(HelperCommons.GetColor(Context, Resource.Color.frag_primaryColor));
            if (image != null) image.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Unlike ButtonSelect, btn must not be null; GetButtonSelect returns null for any position
        /// other than 0–2.
        /// </summary>
        private void ButtonUnSelect(Android.Widget.Button btn, ImageView image)
        {
            btn.SetTextColor(HelperCommons.GetColor(Context, Resource.Color.frag_text_1));
            if (image != null) image.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Maps a tab index to its button: 0 sale, 1 rent, 2 listing id, otherwise null.
        /// </summary>
        private Android.Widget.Button GetButtonSelect(int position)
        {
            switch (position)
            {
                case 0: 
                    return btnSale;
                case 1: 
                    return btnRent;
                case 2: 
                    return btnListingId;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same mapping as GetButtonSelect for the tab indicator images.
        /// </summary>
        private ImageView GetImageViewSelect(int position)
        {
            switch (position)
            {
                case 0:
                    return imagebtnSale;
                case 1:
                    return imagebtnRent;
                case 2:
                    return imagebtnListingId;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Hides the bedroom zone when any validHideBedroom entry contains the lowercased category
        /// text, and shows it otherwise.
        /// </summary>
        private void HideBedroom(string validKey)
        {
            zoneBedroom.Visibility = validHideBedroom.Any(x => x.Contains(validKey.ToLower())) ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Builds fresh min and max price lists from the rent or sale tables and binds them to both
        /// zones with position 0 selected. The private and HDB fields receive the same list
        /// objects.
        /// </summary>
        private void ChangePriceForRent(bool forRent = false)
        {
            List<SelectListItem> optionMin = null, optionMax = null;
            if (forRent)
            {
                optionMin = PriceForRentMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                optionMax = PriceForRent.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
            }
            else
            {
                optionMin = PriceMin.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
                optionMax = PriceMax.InitialObject.Select(x => new SelectListItem { Value = x.Value, Text = x.Text }).ToList();
            }

            // Private
            this.priceMin = optionMin;
            this.priceMinAdapter = new Adapter_SelectListItem(Activity, priceMin, spPriceMin);
            spPriceMin.Adapter = priceMinAdapter;
            spPriceMin.SetSelection(0);
            this.priceMinAdapter.NotifyDataSetChanged();

            this.priceMax = optionMax;
            this.priceMaxAdapter = new Adapter_SelectListItem(Activity, priceMax, spPriceMax);
            spPriceMax.Adapter = priceMaxAdapter;
            spPriceMax.SetSelection(0);
            this.priceMaxAdapter.NotifyDataSetChanged();

            // HDB
            this.priceMin_hdb = optionMin;
            this.priceMinAdapter_hdb = new Adapter_SelectListItem(Activity, priceMin_hdb, spPriceMin_hdb);
            spPriceMin_hdb.Adapter = priceMinAdapter_hdb;
            spPriceMin_hdb.SetSelection(0);
            this.priceMinAdapter_hdb.NotifyDataSetChanged();

            this.priceMax_hdb = optionMax;
            this.priceMaxAdapter_hdb = new Adapter_SelectListItem(Activity, priceMax_hdb, spPriceMax_hdb);
            spPriceMax_hdb.Adapter = priceMaxAdapter_hdb;
            spPriceMax_hdb.SetSelection(0);
            this.priceMaxAdapter_hdb.NotifyDataSetChanged();
        }

        /// <summary>
        /// Fills the private or HDB type list. Category id 0 means every category: the types of
        /// each category key except the placeholder "0" are merged and sorted by name. For example,
        /// keys "0", "3" and "7" fetch the types of 3 and 7. Any other id filters the cached types
        /// to that category. A detached fragment returns before the list is replaced.
        /// </summary>
        private async Task GetPropertyTypeAsync(bool isPrivate, int propertyCatId)
        {
            List<PropertyType_ListingSG> data = new List<PropertyType_ListingSG>();
            if (propertyCatId == 0)//ALL
            {
                if (isPrivate)
                {
                    if (this.propertyCat != null)
                        data = await GetPropertyTypeByListIdAsync(this.propertyCat.Where(x=>x.Key!="0").Select(x => int.Parse(x.Key)).ToList());
                }
                else
                {
                    if (this.hdbCat != null)
                        data = await GetPropertyTypeByListIdAsync(this.hdbCat.Where(x=>x.Key!="0").Select(x => int.Parse(x.Key)).ToList());
                }
            }
            else
            {
                data = await GetPropertyTypeByIdAsync(propertyCatId);
            }
            if (isPrivate)
            {
                if (!this.IsAdded) return;
                this.propertyType = new List<SelectListItem2>() { new SelectListItem2("", GetString(Resource.String.select_item)) };
                if (data != null)
                    this.propertyType.AddRange(data.Select(x => new SelectListItem2 { Key = x.PropTypeID.ToString(), Text = x.Name }).ToList());
                // The adapter is created once and re-fed afterwards, so a type reload does not
                // replace the spinner's adapter.
                if (this.propertyTypeAdapter == null)
                {
                    this.propertyTypeAdapter = new Adapter_SelectListItem(this.Activity, this.propertyType, spPropertyType);
                    spPropertyType.Adapter = propertyTypeAdapter;
                }
                else
                    propertyTypeAdapter.SetData(this.propertyType);
                propertyTypeAdapter.NotifyDataSetChanged();
            }
            else
            {
                if (!this.IsAdded) return;
                this.hdbType = new List<SelectListItem2>() { new SelectListItem2("", GetString(Resource.String.select_item)) };
                if (data != null)
                    this.hdbType.AddRange(data.Select(x => new SelectListItem2 { Key = x.PropTypeID.ToString(), Text = x.Name }).ToList());
                if (this.hdbTypeAdapter == null)
                {
                    this.hdbTypeAdapter = new Adapter_SelectListItem(this.Activity, this.hdbType, spHDBType);
                    spHDBType.Adapter = hdbTypeAdapter;
                }
                else
                    hdbTypeAdapter.SetData(this.hdbType);
                hdbTypeAdapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Fetches each category's types one after another, skips null or empty results, and
        /// returns them all ordered by Name.
        /// </summary>
        private async Task<List<PropertyType_ListingSG>> GetPropertyTypeByListIdAsync(List<int> propertyCatIds)
        {
            List<PropertyType_ListingSG> items = new List<PropertyType_ListingSG>();
            foreach (int id in propertyCatIds)
            {
                List<PropertyType_ListingSG> r = await GetPropertyTypeByIdAsync(id);
                if (r != null && r.Count > 0) items.AddRange(r);
            }
            return items.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// All property types, loaded once and filtered in memory per category; null until a load
        /// succeeds, so a failed load is retried on the next call.
        /// </summary>
        List<PropertyType_ListingSG> propertyTypes;

        /// <summary>
        /// Returns null when the type list cannot be loaded, otherwise the types whose PropCatID
        /// matches, which may be empty.
        /// </summary>
        private async Task<List<PropertyType_ListingSG>> GetPropertyTypeByIdAsync(int propertyCatId)
        {
            if(propertyTypes==null)
                propertyTypes = await FileHelper.GetDataFromCacheAsync<PropertyType_ListingSG>(Context, "rensavia.pr.propertytype.all", ServiceHelper.Service.ListPropertyType(0));
            if(propertyTypes==null)
                return null;
            return propertyTypes.Where(x => x.PropCatID == propertyCatId).ToList();
               
        }
        #endregion
    }
}

/*
 * Drives an Android fragment that collects caveat search criteria (district, property category and
 * type, tenure, area, rate, price, contract dates, block and unit numbers, and a project or street
 * name) and opens a result dialog with them. OnCreateView inflates the layout and wires handlers,
 * then OnActivityCreated calls InitUI, which fills the spinners and sets default dates. Selection
 * state lives in fields such as selectedFloor, selectedSqft, selectedSearchP and the two contract
 * dates. The click handlers change those fields, and GetParameters reads them to build a
 * CaveatRequest2. Because RetainInstance is set, the fields and cached lists outlive the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Android.Support.V4.App;
using Core.App.Domain;
using App.Droid.Modules.Common;
using Shared.Commons;
using Shared.UIControls;
using Shared.Helper;
using App.Droid.Modules.Common.Adapters;
using Shared.Models;
using App.Droid.Helpers;

namespace App.Droid.Modules.CaveatSG
{
    /// <summary>
    /// Most UI event handlers are generic overrides of BaseCaveatSG members. Where the concrete
    /// event args are needed, the code casts the generic argument through object.
    /// </summary>
    public class Frag_CaveatSG : BaseCaveatSG
    {
        private View view;
        private Spinner spDistrict;
        private Spinner spPropertyCat;
        private Spinner spPropertyType;
        private Button btnAreaTypeFloor, btnAreaTypeLand, btnAreaUnitSqft, btnAreaUnitSqm;
        /// <summary>
        /// True means the area and rate inputs are sent as floor values, and false means land
        /// values. ResetUI sets it back to true.
        /// </summary>
        private bool selectedFloor = true;
        /// <summary>
        /// True sends SizeUnit "SQFT", false sends "SQM".
        /// </summary>
        private bool selectedSqft = true;
        private EditText txtAreaMin, txtAreaMax, 
        txtRateMin, txtRateMax, txtTransactionPriceMin, txtTransactionPriceMax;
        private TextView txtContactDateFrom, txtContactDateTo;
        private Spinner spTenure;
        private Button btnSearchNow, btnReset;
        private ScrollView scrollviewContents;
        private DatePickerDialog dateTimePicker;
        private const int DATEFROM_DIALOG_ID = 1;
        private const int DATETO_DIALOG_ID = 2;
        /// <summary>
        /// Nullable until UpdateUI fills them. The date picker handlers read .Value, so they depend
        /// on InitUI having run first.
        /// </summary>
        private DateTime? contactFromDate, contactToDate;
        /// <summary>
        /// Guards against the first ItemSelected event that the property-category spinner raises
        /// once its adapter is set. OnActivityCreated re-arms it after InitUI, and
        /// PropertyCat_ItemSelected clears it on that first event and ignores it.
        /// </summary>
        private bool isLockStrata = true;
        /// <summary>
        /// Built once and cached. Index 0 of each list is an "All" entry, so spinner positions
        /// match list indexes.
        /// </summary>
        private List<SelectListItem2> listDistricts;
        private List<SelectListItem2> listPropertyCat, listPropertyType, listTenure;
        private ProgressBar progressBarLanded;
        /// <summary>
        /// Kept across calls so GetPropertyType can swap its data in place. GetParameters reads the
        /// selected type through it.
        /// </summary>
        private Adapter_SelectListItem propertyTypeAdapter;
        private ImageButton btnMenuSearch;

        private EditText txtBlockNo, txtUnitNo;
        private DelayAutoCompleteTextView txtSearch;
        private AutoCompleteAdapter txtSearchAdapter;
        /// <summary>
        /// True puts the search text into ProjectName, false into StreetName. The autocomplete
        /// adapter is told the same mode.
        /// </summary>
        private bool selectedSearchP = true;

        /// <summary>
        /// Runs after OnCreateView, so every view field is already bound when InitUI fills the
        /// spinners.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            SelectLeftMenu((int)WebEnum.LeftMenu.CaveatSG);

            HomePage.LastSelectedSection = (int)WebEnum.LeftMenu.CaveatSG;
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait;
            InitUI();
            // Set after InitUI so the spinner's initial selection event is dropped and does not
            // rebuild property types or click an area-type button.
            isLockStrata = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment instance and its cached lists survive configuration changes. This is
            // why InitUI can reuse listPropertyType and OnCreateView checks for an earlier view.
            RetainInstance = true;
        }

        public static Frag_CaveatSG NewInstance()
        {
            return new Frag_CaveatSG { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			#region OnCreateView (UI)
			// A retained view may still be attached to the old container. It is removed from that
			// parent before a fresh layout is inflated.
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
			    base.OnCreateView(inflater, container, savedInstanceState);
			    view = inflater.Inflate(Resource.Layout.pg_caveat_sg, null);
			}
			catch { }

			spDistrict = view.FindSpinner(Resource.Id.spDistrict);
			spPropertyCat = view.FindSpinner(Resource.Id.spPropertyCat);
			spPropertyType = view.FindSpinner(Resource.Id.spPropertyType);
			btnAreaTypeFloor = view.FindButton(Resource.Id.btnAreaTypeFloor);
			btnAreaTypeLand = view.FindButton(Resource.Id.btnAreaTypeLand);
			btnAreaUnitSqft = view.FindButton(Resource.Id.btnAreaUnitSqft);
			btnAreaUnitSqm = view.FindButton(Resource.Id.btnAreaUnitSqm);

			txtAreaMin = view.FindEditText(Resource.Id.txtAreaMin);
			// Each numeric field gets its own NumberTextWatcher. GetParameters strips commas
			// before parsing, so thousands separators in the text are tolerated.
			txtAreaMin.AddTextChangedListener(new NumberTextWatcher(txtAreaMin));
			txtAreaMax = view.FindEditText(Resource.Id.txtAreaMax);
			txtAreaMax.AddTextChangedListener(new NumberTextWatcher(txtAreaMax));
			txtRateMin = view.FindEditText(Resource.Id.txtRateMin);
			txtRateMin.AddTextChangedListener(new NumberTextWatcher(txtRateMin));
			txtRateMax = view.FindEditText(Resource.Id.txtRateMax);
			txtRateMax.AddTextChangedListener(new NumberTextWatcher(txtRateMax));
			txtTransactionPriceMin = view.FindEditText(Resource.Id.txtTransactionPriceMin);
			txtTransactionPriceMin.AddTextChangedListener(new NumberTextWatcher(txtTransactionPriceMin));
			txtTransactionPriceMax = view.FindEditText(Resource.Id.txtTransactionPriceMax);
			txtTransactionPriceMax.AddTextChangedListener(new NumberTextWatcher(txtTransactionPriceMax));
			txtContactDateFrom = view.FindTextView(Resource.Id.txtContactDateFrom);
			txtContactDateTo = view.FindTextView(Resource.Id.txtContactDateTo);
			spTenure = view.FindSpinner(Resource.Id.spTenure);
			btnSearchNow = view.FindButton(Resource.Id.btnSearchNow);
			// Search and Reset start non-clickable. InitUI makes them clickable once the lists
			// GetParameters indexes into have been built.
			btnSearchNow.Clickable = false;
			btnReset = view.FindButton(Resource.Id.btnReset);
			btnReset.Clickable = false;
			scrollviewContents = view.FindScrollView(Resource.Id.scrollviewContents);
			progressBarLanded = view.FindProgressBar(Resource.Id.progressBarLanded);
			progressBarLanded.Visibility = ViewStates.Gone;

			btnMenuSearch = view.FindImageButton(Resource.Id.btnMenuSearch);
			btnMenuSearch.Click += MenuSearch_Click;

			txtBlockNo = view.FindEditText(Resource.Id.txtBlockNo);
			txtUnitNo = view.FindEditText(Resource.Id.txtUnitNo);


			// autocomplete search
			txtSearch = view.FindViewById<DelayAutoCompleteTextView>(Resource.Id.txtSearch);
			txtSearchAdapter = new AutoCompleteAdapter(this.Activity);
			// The autocomplete adapter starts disabled and takes the current search mode from
			// selectedSearchP.
			txtSearchAdapter.Enable = false;
			txtSearch.Adapter = txtSearchAdapter;
			txtSearch.SetLoadingIndicator(view.FindProgressBar(Resource.Id.pb_loading_indicator));
			txtSearchAdapter.IsProjectSearch = selectedSearchP;
			txtSearch.ItemClick += (s, e) =>
			{
				// StopFilter is raised only while the chosen suggestion is written into the box,
				// and lowered right after.
				txtSearchAdapter.StopFilter = true;
				string selected = e.Parent.GetItemAtPosition(e.Position).ToString();
				txtSearch.Text = selected;
				txtSearchAdapter.StopFilter = false;
			};
			#endregion

			txtContactDateFrom.Click += ContactDateFrom_Click;
			txtContactDateTo.Click += ContactDateTo_Click;
			btnSearchNow.Click += Search_Click;
			btnReset.Click += Reset_Click;
			btnAreaTypeFloor.Click += AreaType_Click;
			btnAreaTypeLand.Click += AreaType_Click;
			btnAreaUnitSqft.Click += AreaUnit_Click;
			btnAreaUnitSqm.Click += AreaUnit_Click;
			spPropertyCat.ItemSelected += PropertyCat_ItemSelected;

			CreateTitle(view);
			return view;
        }

		/// <summary>
		/// Shows a popup for switching between the two search modes and pre-checks the item that
		/// matches selectedSearchP.
		/// </summary>
		protected override void MenuSearch_Click<T>(object sender, T e)
		{
			var popupMenu = new Android.Widget.PopupMenu(new ContextThemeWrapper(Context, Resource.Style.PopupMenu_Style), btnMenuSearch);
			popupMenu.MenuInflater.Inflate(Resource.Menu.search_name, popupMenu.Menu);

			// The menu_search_str_name item passes true and menu_search_project_name passes false
			// to UpdatedHintTextSearch. The same mapping decides which item is checked below.
			popupMenu.MenuItemClick += (s, arg) =>
			{
				switch (arg.Item.ItemId)
				{
					case Resource.Id.menu_search_str_name:
						UpdatedHintTextSearch(true);
						break;
					case Resource.Id.menu_search_project_name:
						UpdatedHintTextSearch(false);
						break;
				}
			};
			//Check option current
			if (selectedSearchP)
			{
				popupMenu.Menu.FindItem(Resource.Id.menu_search_str_name).SetChecked(true);
			}
			else
			{
				popupMenu.Menu.FindItem(Resource.Id.menu_search_project_name).SetChecked(true);
			}
			popupMenu.Show();
		}

		/// <summary>
		/// Rebuilds the property-type list for the chosen category, resets the type spinner to its
		/// first entry, and syncs the floor/land toggle.
		/// </summary>
		protected override void PropertyCat_ItemSelected<T>(object sender, T e)
        {
            if (isLockStrata)
            {
                isLockStrata = false;
                return;
            }
           
                // Position indexes listPropertyCat directly, which holds because that list is the
                // adapter's data. Position 0 is the "All" entry with key "0".
                var itemSelected = listPropertyCat[((AdapterView.ItemSelectedEventArgs)(object)e).Position];
                if (itemSelected != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        GetPropertyType(int.Parse(itemSelected.Key));
                        spPropertyType.Invalidate();
                        spPropertyType.SetSelection(0);
                        // A category whose text contains "landed" in any case switches to land
                        // area. Any other category switches to floor. PerformClick goes through
                        // AreaType_Click, which does nothing if that button is already active.
                        if (itemSelected.Text.ToLower().Contains("landed"))
                        {
                            this.btnAreaTypeLand.PerformClick();
                        }
                        else
                        {
                            this.btnAreaTypeFloor.PerformClick();
                        }
                    });
                }
            
        }

        /// <summary>
        /// Acts as a two-button radio group. Only a click that changes the state repaints, so
        /// clicking the active button is a no-op.
        /// </summary>
        protected override void AreaType_Click<T>(object sender, T e)
        {
            Activity.RunOnUiThread(() =>
            {
                var button = sender as Button;
                // Matched by view Id rather than by reference, comparing the sender's Id with each
                // button's Id.
                if (button.Id == btnAreaTypeFloor.Id && !selectedFloor)
                {
                    selectedFloor = true;
                    SetButtonActive(btnAreaTypeFloor, true);
                    SetButtonActive(btnAreaTypeLand, false);
                }
                else if (button.Id == btnAreaTypeLand.Id && selectedFloor)
                {
                    selectedFloor = false;
                    SetButtonActive(btnAreaTypeFloor, false);
                    SetButtonActive(btnAreaTypeLand, true);
                }
            });
        }

        /// <summary>
        /// Same radio logic as AreaType_Click, applied to the sqft/sqm pair and selectedSqft.
        /// </summary>
        protected override void AreaUnit_Click<T>(object sender, T e)
        {
			Activity.RunOnUiThread(() =>
			{
				var button = sender as Button;
				if (button.Id == btnAreaUnitSqft.Id && !selectedSqft)
				{
					selectedSqft = true;
					SetButtonActive(btnAreaUnitSqft, true);
					SetButtonActive(btnAreaUnitSqm, false);
				}
				else if (button.Id == btnAreaUnitSqm.Id && selectedSqft)
				{
					selectedSqft = false;
					SetButtonActive(btnAreaUnitSqft, false);
					SetButtonActive(btnAreaUnitSqm, true);
				}
			});
        }

        /// <summary>
        /// Returns every input to its default, including the date range.
        /// </summary>
        protected override void Reset_Click<T>(object sender, T e)
        {
            Activity.RunOnUiThread(() =>
            {
                ResetUI();
            });
        }

        /// <summary>
        /// Builds the request from the current inputs at click time and shows it in a dialog
        /// fragment, tagged with the CaveatSGResult name.
        /// </summary>
        protected override void Search_Click<T>(object sender, T e)
        {
            var caveatResult = Frag_CaveatSG_DialogResult.NewInstance(GetParameters());
            Android.Support.V4.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
            caveatResult.Show(transaction, FragmentEnum.CaveatSGResult.ToString());
        }

        protected override void ContactDateFrom_Click<T>(object sender, T e)
        {
            // Android's date picker uses 0-based months while DateTime uses 1-based ones, so 1 is
            // subtracted. March (3) opens as month 2.
            dateTimePicker = new DatePickerDialog(Context, OnDateFromSet, contactFromDate.Value.Year, contactFromDate.Value.Month - 1, contactFromDate.Value.Day);
            dateTimePicker.Show();
        }

        protected override void ContactDateTo_Click<T>(object sender, T e)
        {
            dateTimePicker = new DatePickerDialog(Context, OnDateToSet, contactToDate.Value.Year, contactToDate.Value.Month - 1, contactToDate.Value.Day);
            dateTimePicker.Show();
        }

        /// <summary>
        /// e.Date comes back as a DateTime, so no month adjustment is needed on the way back.
        /// </summary>
        void OnDateFromSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            contactFromDate = e.Date;
            UpdateDisplayDatetime(txtContactDateFrom, contactFromDate.Value);
        }

        void OnDateToSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            contactToDate = e.Date;
            UpdateDisplayDatetime(txtContactDateTo, contactToDate.Value);
        }

        /// <summary>
        /// Formats as two-digit day, abbreviated month name and four-digit year, using the current
        /// culture's month names.
        /// </summary>
        void UpdateDisplayDatetime(TextView edittext, DateTime date)
        {
            edittext.Text = date.ToString("dd-MMM-yyyy");
        }

        /// <summary>
        /// Fills listPropertyType for a category id and points the type spinner at it. With
        /// isCallback set, the cached list is rebound to a new adapter without being rebuilt.
        /// InitUI uses this after the fragment is retained.
        /// </summary>
        void GetPropertyType(int propertyCatId, bool isCallback = false)
        {
            if (isCallback)
            {
                propertyTypeAdapter = new Adapter_SelectListItem(Context, listPropertyType, spPropertyType);
                spPropertyType.Adapter = propertyTypeAdapter;
                propertyTypeAdapter.NotifyDataSetChanged();
                return;
            }

            listPropertyType = new List<SelectListItem2>();
            // Id 0 is the "All" category. The result is a leading "All" entry with key "" followed
            // by the types of every real category in list order, with each category's own "all"
            // entry (any case) dropped. Categories that return null are skipped.
            if (propertyCatId == 0)
            {
                listPropertyType.Add(new SelectListItem2("", GetString(Resource.String.app_all)));
                foreach (var item in listPropertyCat.Where(x => x.Key != "0").ToList())
                {
                    var propertyTypes = LandedCaveatUpdate.getPropertyTypeCaveat(int.Parse(item.Key));
                    if (propertyTypes != null)
                    {
                        listPropertyType.AddRange(
                            propertyTypes.Where(x => x.Name.ToLower() != "all").Select(x => new SelectListItem2(x.Code, x.Name)).ToList()
                            );
                    }
                }
            }
            else
            {
                // For a specific category, its types are used as returned, including any "all"
                // entry it contains.
                var propertyTypes = LandedCaveatUpdate.getPropertyTypeCaveat(propertyCatId);
                listPropertyType.AddRange(
                    propertyTypes.Select(x => new SelectListItem2(x.Code, x.Name)).ToList()
                    );
            }
            // The first call creates the adapter. Later calls swap the data so the spinner keeps
            // the same adapter instance.
            if (propertyTypeAdapter == null)
            {
                propertyTypeAdapter = new Adapter_SelectListItem(Context, listPropertyType, spPropertyType);
                spPropertyType.Adapter = propertyTypeAdapter;
            }
            else
            {
                propertyTypeAdapter.SetData(listPropertyType);
            }
            propertyTypeAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// The list is built once from DistrictZone.InitialObject, while a new adapter is created
        /// on every call.
        /// </summary>
        protected override void GetDistrict()
        {
            if (listDistricts == null)
            {
                listDistricts = DistrictZone.InitialObject.Select(x => new SelectListItem2
                {
                    Key = x.Code,
                    Text = x.Name
                }).ToList();
                // The "All" entry has key "", which GetParameters sends as an empty Location.
                listDistricts.Insert(0, new SelectListItem2("", GetString(Resource.String.app_all)));
            }

            var districtAdapter = new Adapter_SelectListItem(Context, listDistricts, spDistrict, false, GravityFlags.Left);
            spDistrict.Adapter = districtAdapter;
            districtAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Category keys are the codes as strings. The "All" entry uses "0" rather than "" because
        /// GetPropertyType parses keys with int.Parse.
        /// </summary>
        protected override void GetPropertyCat()
        {
            if (listPropertyCat == null)
            {
                listPropertyCat = PropertyTypeCaveat.InitialObject.Select(x => new SelectListItem2
                {
                    Key = x.Code.ToString(),
                    Text = x.Name
                }).ToList();
                listPropertyCat.Insert(0, new SelectListItem2("0", GetString(Resource.String.app_all)));
            }
            var propertyCatAdapter = new Adapter_SelectListItem(Context, listPropertyCat, spPropertyCat);
            spPropertyCat.Adapter = propertyCatAdapter;
            propertyCatAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Tenure options are cached after the first call. The "All" entry has key "", and that key
        /// is sent as Tenure.
        /// </summary>
        protected override void GetTenure()
        {
            if (listTenure == null)
            {
                listTenure = Tenure.InitialObject.Select(x => new SelectListItem2
                {
                    Key = x.Value,
                    Text = x.Text
                }).ToList();
                listTenure.Insert(0, new SelectListItem2
                {
                    Key = "",
                    Text = GetString(Resource.String.app_all)
                });
            }
            var tenureAdapter = new Adapter_SelectListItem(Context, listTenure, spTenure);
            spTenure.Adapter = tenureAdapter;
            tenureAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Order matters: categories must exist before GetPropertyType(0) reads listPropertyCat,
        /// and the buttons become clickable only after every spinner list exists.
        /// </summary>
        protected override void InitUI()
        {
			GetDistrict();
			GetPropertyCat();
            // A null listPropertyType means a first start, so types for all categories are built.
            // Otherwise the retained list is rebound to the new spinner.
            if (listPropertyType == null)
            {
                GetPropertyType(0);
            }
            else
            {
                GetPropertyType(0, true);
            }
            GetTenure();
            btnSearchNow.Clickable = true;
            btnReset.Clickable = true;
            UpdateUI();
        }
        /// <summary>
        /// Restores defaults: first spinner entries, empty text inputs, floor and sqft active, and
        /// a contract range from one year before today to today. UpdateUI then redraws the date
        /// labels.
        /// </summary>
        void ResetUI()
        {
            spDistrict.SetSelection(0);
            spPropertyCat.SetSelection(0);
            spPropertyType.SetSelection(0);
            spTenure.SetSelection(0);
            txtSearch.Text = "";
            txtAreaMin.Text = "";
            txtAreaMax.Text = "";
            txtRateMax.Text = "";
            txtRateMin.Text = "";
            txtBlockNo.Text = "";
            txtUnitNo.Text = "";
            selectedFloor = true;
            selectedSqft = true;
            SetButtonActive(btnAreaTypeFloor, true);
            SetButtonActive(btnAreaTypeLand, false);
            SetButtonActive(btnAreaUnitSqft, true);
            SetButtonActive(btnAreaUnitSqm, false);
            txtTransactionPriceMax.Text = "";
            txtTransactionPriceMin.Text = "";
            // The default range runs from today minus one year to today. The same defaults are
            // applied in UpdateUI when a date is null.
            contactFromDate = DateTime.Today.AddYears(-1);
            contactToDate = DateTime.Today;
            UpdateUI();
        }

        /// <summary>
        /// Repaints toggles only for their non-default states, fills any missing contract date with
        /// its default, and shows both dates. When selectedFloor or selectedSqft is true, those
        /// buttons keep their current colours.
        /// </summary>
        void UpdateUI()
        {
            if (!selectedFloor)
            {
                SetButtonActive(btnAreaTypeFloor, false);
                SetButtonActive(btnAreaTypeLand, true);
            }
            if (!selectedSqft)
            {
                SetButtonActive(btnAreaUnitSqft, false);
                SetButtonActive(btnAreaUnitSqm, true);
            }
            if (!contactFromDate.HasValue)
            {
                contactFromDate = DateTime.Today.AddYears(-1);
            }
            if (!contactToDate.HasValue)
            {
                contactToDate = DateTime.Today;
            }
            UpdateDisplayDatetime(txtContactDateFrom, contactFromDate.Value);
            UpdateDisplayDatetime(txtContactDateTo, contactToDate.Value);
        }

        /// <summary>
        /// Collects every input into a CaveatRequest2, starting on page 1 sorted by "DateDESC".
        /// User fields use null-conditional access, so they are null when there is no
        /// LoginResponse.
        /// </summary>
        CaveatRequest2 GetParameters()
        {
            var parameter = new CaveatRequest2
            {
                NRICNo = User.CurrentUser.LoginResponse?.UserId,
                CeaRegNo = User.CurrentUser.LoginResponse?.CeaNo,
                Page = 1,
                SortType = "DateDESC",
                SizeUnit = "SQFT"
            };
            if (!selectedSqft)
            {
                parameter.SizeUnit = "SQM";
            }
            parameter.Location = "";
            parameter.Postal = "";
            // The district position indexes listDistricts directly. Choosing "All" at position 0
            // yields Location "".
            var selectedDistrict = listDistricts[this.spDistrict.SelectedItemPosition];
			if (selectedDistrict != null)
			{
				parameter.Location = listDistricts[this.spDistrict.SelectedItemPosition].Key;
			}
			
            #region ProjectName or StreetName
            // Empty text leaves both ProjectName and StreetName unset. Otherwise only the one
            // matching selectedSearchP is filled.
            string searchText = txtSearch != null ? txtSearch.Text ?? "" : "";
            if (searchText != "")
            {
                if (selectedSearchP)
                {
                    parameter.ProjectName = searchText;
                }
                else
                {
                    parameter.StreetName = searchText;
                }
            }
            #endregion

            // The property type is read through the adapter's indexer at the spinner's position.
            if (propertyTypeAdapter[this.spPropertyType.SelectedItemPosition] != null)
            {
                parameter.PropertyType = propertyTypeAdapter[this.spPropertyType.SelectedItemPosition].Key;
            }

            double area_min = 0;
            double area_max = 0;
            double rate_min = 0;
            double rate_max = 0;
            // Commas are removed before parsing, so "1,200" becomes 1200. Empty or unparsable text
            // stays 0.
            if (!string.IsNullOrEmpty(txtAreaMin.Text) && !double.TryParse(txtAreaMin.Text.Replace(",", ""), out area_min))
            {
                area_min = 0;
            }
            if (!string.IsNullOrEmpty(txtAreaMax.Text) && !double.TryParse(txtAreaMax.Text.Replace(",", ""), out area_max))
            {
                area_max = 0;
            }
            if (!string.IsNullOrEmpty(txtRateMin.Text) && !double.TryParse(txtRateMin.Text.Replace(",", ""), out rate_min))
            {
                rate_min = 0;
            }
            if (!string.IsNullOrEmpty(txtRateMax.Text) && !double.TryParse(txtRateMax.Text.Replace(",", ""), out rate_max))
            {
                rate_max = 0;
            }
            
            // Only positive values are sent. For example, area min "1,200" with max empty sets
            // FloorArea 1200 and leaves FloorAreaMax unset. TypeUnit is "Floor" or "Land" either
            // way.
            if (selectedFloor)
            {

                if (area_min > 0) parameter.FloorArea = area_min;
                if (area_max > 0) parameter.FloorAreaMax = area_max;
                if (rate_min > 0) parameter.FloorRate = rate_min;
                if (rate_max > 0) parameter.FloorRateMax = rate_max;
                parameter.TypeUnit = "Floor";
            }
            else
            {

                if (area_min > 0)  parameter.LandArea = area_min;
                if (area_max > 0) parameter.LandAreaMax = area_max;
                if (rate_min > 0) parameter.LandRate = rate_min;
                if (rate_max > 0) parameter.LandRateMax = rate_max;
                parameter.TypeUnit = "Land";
            }

            // Unlike area and rate, a price of 0 is sent if typed. Unparsable text leaves PriceMin
            // unset.
            if (!string.IsNullOrEmpty(txtTransactionPriceMin.Text))
            {
                var number = txtTransactionPriceMin.Text.Replace(",", "");
                double price_min = 0;
                if (double.TryParse(number, out price_min))
                {
                    parameter.PriceMin = price_min;
                }
            }
            if (!string.IsNullOrEmpty(txtTransactionPriceMax.Text))
            {
                var number = txtTransactionPriceMax.Text.Replace(",", "");
                double price_max = 0;
                if (double.TryParse(number, out price_max))
                {
                    parameter.PriceMax = price_max;
                }
            }

            // Dates default to "". They are formatted from the stored DateTime, not from the label
            // text, whenever the label is non-empty.
            parameter.ContractDateFrom = "";
            if (!string.IsNullOrEmpty(txtContactDateFrom.Text))
                parameter.ContractDateFrom = Commons.ToStringFormatStandard(contactFromDate.Value);

            parameter.ContractDateTo = "";
            if (!string.IsNullOrEmpty(txtContactDateTo.Text))
                parameter.ContractDateTo = Commons.ToStringFormatStandard(contactToDate.Value);

            // Tenure position 0 sends key "", the "All" entry.
            if (listTenure[this.spTenure.SelectedItemPosition] != null)
                parameter.Tenure = listTenure[this.spTenure.SelectedItemPosition].Key;

            //Add BlockNo, UnitNo

            parameter.UnitNo = this.txtUnitNo.Text;
            // Block and unit numbers are passed through as typed, with no trimming or validation.
            parameter.HouseNo = this.txtBlockNo.Text;

            return parameter;
        }

        /// <summary>
        /// Builds the title bar inside titlebarCaveat using the caveat menu string and centred
        /// text.
        /// </summary>
        protected override void CreateTitle<T>(T view)
        {
            var titleView = new Title(this,
              view,
              Resource.Id.titlebarCaveat,
              showTitleBar: true,
              showMenu: true,
              isHomePage: true,
              layoutId: 0,
              menuId: 0,
              title: GetString(Resource.String.MenuCaveat),
              showButton: false,
              titleGravity: GravityFlags.Center
          );
        }

		#region Function help
		/// <summary>
		/// Active means a deep blue background with white text, and inactive is the reverse. A null
		/// button is ignored.
		/// </summary>
		private void SetButtonActive(Button btn, bool active = true)
		{
			if (btn == null) return;
			if (active)
			{
				btn.SetBackgroundColor(HelperCommons.GetColor(Context, Resource.Color.deep_blue_color));
				btn.SetTextColor(HelperCommons.GetColor(Context, Resource.Color.app_white_color));
			}
			else
			{
				btn.SetBackgroundColor(HelperCommons.GetColor(Context, Resource.Color.app_white_color));
				btn.SetTextColor(HelperCommons.GetColor(Context, Resource.Color.deep_blue_color));
			}
		}

		/// <summary>
		/// Updates the mode flag, the hint text and the autocomplete adapter's mode together, so
		/// later suggestions and GetParameters use the same mode.
		/// </summary>
		private void UpdatedHintTextSearch(bool isProjectSearch)
		{
			Activity.RunOnUiThread(() =>
			{
				selectedSearchP = isProjectSearch;
				txtSearch.SetHint(isProjectSearch ? Resource.String.hint_project_name : Resource.String.hint_street_name);
				txtSearchAdapter.IsProjectSearch = isProjectSearch;
			});
		}
		#endregion
	}
}

/*
 * Collects the details of a property listing in a form that switches between a private-property
 * layout and an HDB layout, then validates them into a CreateUpdateReponseListing. After the
 * activity is created, SetUpUIAsync fills the spinners from service calls and static lists. From
 * then on, a selection on a parent spinner refetches its child spinner: category to type, district
 * to project name to street, and estate to street. Typing a six-digit postal code looks the
 * address up and replaces the affected spinners with the single result; clearing the code rebuilds
 * the defaults. CheckInfomation reads every selection by position, shows a marker for each missing
 * field and fills the static InfoAddress. One-shot lock flags and the shared isException field
 * coordinate the asynchronous handlers.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using System.Linq;
using App.Droid.Modules.Common;
using Android.Widget;
using App.Droid.Modules.Common.Adapters;
using System.Collections.Generic;
using Shared.Commons;
using Android.Content;
using Core.App.Domain;
using Shared.Helper;
using App.Droid.Helpers;
using Android.Text;

namespace App.Droid.Modules.SnapAndPost
{
	/// <summary>
	/// Each spinner is paired with a List&lt;SelectListItem2&gt; in the same order, because the
	/// code reads values back as list[spinner.SelectedItemPosition]. A list therefore has to be
	/// replaced together with the adapter or data shown by its spinner.
	/// </summary>
	public class Frag_SnapAndPost_Info : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// Kept across OnCreateView calls so that an earlier inflated view can be detached from its
		/// parent before a new one replaces it.
		/// </summary>
		private View view;
		private Loading loading;
		private View layoutContent;

		/// <summary>
		/// One-shot guard for spHDBEstate. It starts true so that the first ItemSelected event the
		/// spinner raises is consumed instead of starting a street fetch.
		/// </summary>
		private bool isLockHDB = true;
		/// <summary>
		/// One-shot guard for spPropertyCat. The first selection event is swallowed; every later
		/// one calls GetPropertyTypeByCat.
		/// </summary>
		private bool isLockProperty = true;
		/// <summary>
		/// One-shot guard for the district spinner spDistrictZonePrivate. PostalCodeFindAsync sets
		/// it back to true so that the next district selection event does not call
		/// GetProjectNameByDistrict and overwrite a project name filled from a postal code.
		/// </summary>
		private bool isLockStreet = true;
		/// <summary>
		/// One-shot guard for spProjectName. PostalCodeFindAsync sets it back to true so that a
		/// street filled from a postal code is not replaced by GetStreetNameByProject on the next
		/// project selection event.
		/// </summary>
		private bool isLockProjectName = true;
		/// <summary>
		/// Shared by GetStreetNameByProject, GetStreetNameByEstate, GetProjectNameByDistrict and
		/// LoadStreetByDistrict. It holds whether the most recent of their service calls failed.
		/// While it is true, they keep the spinner's previous adapter instead of binding the new
		/// list.
		/// </summary>
		private bool isException = false;
		/// <summary>
		/// True shows and validates the private form; false shows and validates the HDB form. Only
		/// btnPrivate_Click changes it.
		/// </summary>
		private bool selectedPrivate = true;
		/// <summary>
		/// Maps to detail.Ppty_For in CheckInfomation: true gives "sale", false gives "rent".
		/// </summary>
		private bool selectedForSale = true;
		/// <summary>
		/// One-shot guard for spHDBCat. It swallows the first selection event; later events call
		/// GetHDBTypeByCat.
		/// </summary>
		private bool isLockHDBProperty = true;

        /// <summary>
        /// Set when a private-form postal lookup has replaced a spinner's contents. It enables the
        /// clear button, lets CheckInfomation accept a project name with an empty key, and makes a
        /// later empty postal field restore the default lists.
        /// </summary>
        private bool postalCodeChange = false;
		/// <summary>
		/// HDB counterpart of postalCodeChange, set when the lookup filled the HDB street spinner.
		/// </summary>
		private bool postalCodeChange_hdb = false;

		/// <summary>
		/// Static, so it is shared by every instance of this fragment. CheckInfomation creates it
		/// on first use and writes the project, street, district, block and postal code into it.
		/// </summary>
		public static InfoProperty InfoAddress;

		private List<SelectListItem2> listPropertyCat;
		private List<SelectListItem2> listPropertyType;
		private List<SelectListItem2> listDistrictZonePrivate;
		private List<SelectListItem2> listHDBEstate;
		private List<SelectListItem2> listHDBType;
        /// <summary>
        /// HDB-form street list, shown by spStreetName and filled by estate or by postal lookup.
        /// </summary>
        private List<SelectListItem2> listStreetName;
        /// <summary>
        /// Private-form street list, shown by spStreetName1 and filled by project name, by
        /// district, or by postal lookup.
        /// </summary>
        private List<SelectListItem2> listStreetName1;
        private List<SelectListItem2> listProjectName;
        private List<SelectListItem2> listFloorArea;
        private List<SelectListItem2> listLandArea;
        private List<SelectListItem2> listTenure;
		private List<SelectListItem2> listHDBCat;

		/// <summary>
		/// Adapters kept in fields are the ones later refreshed through SetData or replaced.
		/// Category, tenure and area spinners get adapters that are not stored.
		/// </summary>
		private Adapter_SelectListItem propertyTypeAdapter;
		private Adapter_SelectListItem projectNameAdapter;
		private Adapter_SelectListItem hdbTypeAdapter;
		private Adapter_SelectListItem hdbEstateAdapter;
		private Adapter_SelectListItem streetAdapter;
		private Adapter_SelectListItem street1Adapter;
		private Adapter_SelectListItem districtPrivateAdapter;

		private Button btnPrivate;
		private Button btnHDB;
        private Button btnForRent;
        private Button btnForSale;

		private Spinner spPropertyCat;
		private Spinner spPropertyType;
        private Spinner spDistrictZonePrivate;
        private Spinner spProjectName;
        private Spinner spHDBEstate;
        private Spinner spHDBType;
        private Spinner spStreetName;
		private Spinner spStreetName1;

        private EditText txtBlockNumber;
		private Spinner spFloorArea;
        private EditText txtFloorArea;
        private EditText txtAskingPrice;

		private SeekBar sbBedRoom;
		private SeekBar sbBathRoom;

		private Spinner spTenure;
        private Spinner spHDBCat;
        private EditText txtDescription;

        private ProgressBar progressPropertyType;
		private ProgressBar progressProjectName;
		private ProgressBar progressStreetName;
		private ProgressBar progressStreetName1;
		private ProgressBar progressHDBType;

		private View privateZone;
		private View hdbZone;

		private TextView spPropertyCat_req;
		private TextView spPropertyType_req;
		private TextView spDistrictZonePrivate_req;
		private TextView spProjectName_req;
		private TextView spHDBEstate_req;
		private TextView spHDBType_req;
		private TextView spStreetName_req;
		private TextView spStreetName1_req;
		private TextView txtBlockNumber_req;
		private TextView txtFloorArea_req;
		private TextView txtAskingPrice_req;
		private TextView spTenure_req;
		private TextView txtDescription_req;
		private TextView spHDBCat_req;
        private TextView txtProgressBedroom;
        private TextView txtProgressBathroom;
        private EditText txtPostalPRV;
        private EditText txtPostalHDB;
		private ImageButton btnClearPostCode;
		private ImageButton btnClearPostCode_hdb;

        private View projectNameZone;
        private View landAreaZone;
        private EditText txtLandArea;
        private Spinner spLandArea;
        private TextView txtLandArea_req;
        private View bedroomZone;
        private View bathroomZone;

        /// <summary>
        /// Category names compared after ToLower, so entries must stay lower case. A match hides
        /// the project-name zone and shows the land-area zone.
        /// </summary>
        public static string[] invalidPrCat = new[]{ "landed", "land sale" };
        /// <summary>
        /// Lower-cased category names for which the bedroom and bathroom zones are hidden.
        /// </summary>
        public static string[] invalidPrCat2 = new[]{ "commercial", "industrial", "retail", "hotel" };

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Runs after OnCreateView has bound every control field, which SetUpUIAsync and the
            // loaders it calls depend on.
            SetUpUIAsync();
        }

        public Frag_SnapAndPost_Info()
		{
		}

		/// <summary>
		/// Inflates the layout, binds every control to a field, hides the progress bars and
		/// required-field markers, and wires all event handlers. Spinner contents are not loaded
		/// here; OnActivityCreated does that.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// A previously inflated view is removed from its old parent. The field is then
			// reassigned to a fresh inflation and all control fields below are rebound to it.
			if (view != null)
			{
				var parent = (ViewGroup)view.Parent;
				if (parent != null)
				{
					parent.RemoveView(view);
				}
			}

			// Exceptions derived from SystemException during inflation are logged and not
			// rethrown.
			try
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				// A null root is passed, so the layout's root gets no layout parameters from
				// container and is not attached here; the framework attaches the returned view.
				view = inflater.Inflate(Resource.Layout.Frag_SnapAndPost_Info, null);
			}
			catch (SystemException ex)
			{
				Helpers.AppLog.Log(ex.Message);
			}

			layoutContent = view.FindView(Resource.Id.layoutContent);
			// The loading helper raises ReLoadEvent when the user asks to retry; ReLoadPage then
			// reruns the whole setup.
			loading = new Loading(view, Resource.Id.loading);
			loading.ReLoadEvent += this.ReLoadPage;

			//loading progress
			progressPropertyType = view.FindProgressBar(Resource.Id.progressPropertyType);
			progressProjectName = view.FindProgressBar(Resource.Id.progressProjectName);
			progressStreetName = view.FindProgressBar(Resource.Id.progressStreetName);
			progressStreetName1 = view.FindProgressBar(Resource.Id.progressStreetName1);
			progressHDBType = view.FindProgressBar(Resource.Id.progressHDBType);
			// Every bar starts hidden. Each loader shows its bar and hides the matching spinner
			// while it fetches, then swaps them back.
			progressPropertyType.Visibility = ViewStates.Gone;
			progressProjectName.Visibility = ViewStates.Gone;
			progressStreetName.Visibility = ViewStates.Gone;
			progressStreetName1.Visibility = ViewStates.Gone;
			progressHDBType.Visibility = ViewStates.Gone;

			//controls
			btnPrivate = view.FindButton(Resource.Id.btnPrivate);
			btnHDB = view.FindButton(Resource.Id.btnHDB);
			btnForRent = view.FindButton(Resource.Id.btnForRent);
			btnForSale = view.FindButton(Resource.Id.btnForSale);
			spPropertyCat = view.FindSpinner(Resource.Id.spPropertyCat);
			spPropertyType = view.FindSpinner(Resource.Id.spPropertyType);
			spDistrictZonePrivate = view.FindSpinner(Resource.Id.spDistrictZonePrivate);
			spProjectName = view.FindSpinner(Resource.Id.spProjectName);
			spHDBEstate = view.FindSpinner(Resource.Id.spHDBEstate);
            spHDBCat = view.FindSpinner(Resource.Id.spHDBCat);
			spHDBType = view.FindSpinner(Resource.Id.spHDBType);
			spStreetName = view.FindSpinner(Resource.Id.spStreetName);
			spStreetName1 = view.FindSpinner(Resource.Id.spStreetName1);
			txtBlockNumber = view.FindEditText(Resource.Id.txtBlockNumber);
			spFloorArea = view.FindSpinner(Resource.Id.spFloorArea);
			txtFloorArea = view.FindEditText(Resource.Id.txtFloorArea);
            txtAskingPrice = view.FindEditText(Resource.Id.txtAskingPrice);
            sbBedRoom = view.FindViewById<SeekBar>(Resource.Id.sbBedRoom);
            txtProgressBedroom = view.FindTextView(Resource.Id.txtProgressBedroom);
            sbBathRoom = view.FindViewById<SeekBar>(Resource.Id.sbBathRoom);
            txtProgressBathroom = view.FindTextView(Resource.Id.txtProgressBathroom);
			spTenure = view.FindSpinner(Resource.Id.spTenure);
			txtDescription = view.FindEditText(Resource.Id.txtDescription);

			privateZone = view.FindView(Resource.Id.privateZone);
			hdbZone = view.FindView(Resource.Id.hdbZone);

            projectNameZone = view.FindView(Resource.Id.projectNameZone);
            landAreaZone = view.FindView(Resource.Id.landAreaZone);
            txtLandArea = view.FindEditText(Resource.Id.txtLandArea);
            txtLandArea_req = view.FindTextView(Resource.Id.txtLandArea_req);
            // VisibleView with inVisible: true sets Gone. Each required marker below starts
            // hidden, and CheckInfomation shows the ones whose field fails.
            VisibleView(txtLandArea_req, inVisible: true);
            landAreaZone.Visibility = ViewStates.Gone;
            spLandArea = view.FindSpinner(Resource.Id.spLandArea);
            // The land-area unit cannot be picked directly; spFloorArea_ItemSelected copies the
            // floor-area unit position into it.
            spLandArea.Enabled = false;
            bedroomZone = view.FindView(Resource.Id.bedroomZone);
            bathroomZone = view.FindView(Resource.Id.bathroomZone);

            // The numeric text boxes get NumberTextWatcher, and CheckInfomation parses them with
            // Commons.StyleNumber and Commons.CultureInfo.
            txtAskingPrice.AddTextChangedListener(new NumberTextWatcher(txtAskingPrice));
            txtFloorArea.AddTextChangedListener(new NumberTextWatcher(txtFloorArea));
            txtLandArea.AddTextChangedListener(new NumberTextWatcher(txtLandArea));

            spPropertyCat_req = view.FindTextView(Resource.Id.spPropertyCat_req);
			VisibleView(spPropertyCat_req, inVisible: true);
			spPropertyType_req = view.FindTextView(Resource.Id.spPropertyType_req);
			VisibleView(spPropertyType_req, inVisible: true);
			spDistrictZonePrivate_req = view.FindTextView(Resource.Id.spDistrictZonePrivate_req);
			VisibleView(spDistrictZonePrivate_req, inVisible: true);
			spProjectName_req = view.FindTextView(Resource.Id.spProjectName_req);
			VisibleView(spProjectName_req, inVisible: true);
			spHDBEstate_req = view.FindTextView(Resource.Id.spHDBEstate_req);
			VisibleView(spHDBEstate_req, inVisible: true);
            spHDBCat_req = view.FindTextView(Resource.Id.spHDBCat_req);
			VisibleView(spHDBCat_req, inVisible: true);
			spHDBType_req = view.FindTextView(Resource.Id.spHDBType_req);
			VisibleView(spHDBType_req, inVisible: true);
			spStreetName_req = view.FindTextView(Resource.Id.spStreetName_req);
			VisibleView(spStreetName_req, inVisible: true);
			spStreetName1_req = view.FindTextView(Resource.Id.spStreetName1_req);
			VisibleView(spStreetName1_req, inVisible: true);
			txtBlockNumber_req = view.FindTextView(Resource.Id.txtBlockNumber_req);
			VisibleView(txtBlockNumber_req, inVisible: true);
			txtFloorArea_req = view.FindTextView(Resource.Id.txtFloorArea_req);
			VisibleView(txtFloorArea_req, inVisible: true);
			txtAskingPrice_req = view.FindTextView(Resource.Id.txtAskingPrice_req);
			VisibleView(txtAskingPrice_req, inVisible: true);
			spTenure_req = view.FindTextView(Resource.Id.spTenure_req);
			VisibleView(spTenure_req, inVisible: true);
			txtDescription_req = view.FindTextView(Resource.Id.txtDescription_req);
			VisibleView(txtDescription_req, inVisible: true);

			// Each pair of toggle buttons shares one handler, which tells the buttons apart by Id.
			btnPrivate.Click += this.btnPrivate_Click;
            btnHDB.Click += this.btnPrivate_Click;
            btnForRent.Click += this.btnForRent_Click;
            btnForSale.Click += this.btnForRent_Click;
			spPropertyCat.ItemSelected += this.spPropertyCat_ItemSelectedAsync;
			spDistrictZonePrivate.ItemSelected += this.spDistrictZone_ItemSelectedAsync;
			spHDBEstate.ItemSelected += this.spHDBEstate_ItemSelectedAsync;
            spHDBCat.ItemSelected += this.spHDBCat_ItemSelectedAsync;
            spProjectName.ItemSelected += this.spProjectName_ItemSelected;

            // The labels beside the seek bars follow the progress value, for example "(2)".
            sbBedRoom.ProgressChanged += (s, a) =>
            {
                SeekBarSetText(txtProgressBedroom, sbBedRoom.Progress);
            };

            sbBathRoom.ProgressChanged += (s, a) =>
            {
                SeekBarSetText(txtProgressBathroom, sbBathRoom.Progress);
            };

			// At this point listPropertyCat is still null, so VisibleControll only swaps the
			// private and HDB zones.
			VisibleControll();

			spFloorArea.ItemSelected += this.spFloorArea_ItemSelected;

            txtPostalPRV = view.FindEditText(Resource.Id.txtPostalPRV);
            // AfterTextChanged also fires for programmatic changes, so the clear buttons and
            // ResetPage go through the same lookup and reset path.
            txtPostalPRV.AfterTextChanged += this.PostalCodeFind;
            txtPostalHDB = view.FindEditText(Resource.Id.txtPostalHDB);
            txtPostalHDB.AfterTextChanged += this.PostalCodeHDBFind;

			btnClearPostCode = view.FindImageButton(Resource.Id.btnClearPostCode);
			btnClearPostCode_hdb = view.FindImageButton(Resource.Id.btnClearPostCode_hdb);

			btnClearPostCode.Visibility = ViewStates.Gone;
			btnClearPostCode_hdb.Visibility = ViewStates.Gone;

			// Emptying the text triggers PostalCodeFind with length 0, which restores the default
			// spinners if a lookup had filled them.
			btnClearPostCode.Click += (sender, e) => {
				txtPostalPRV.Text = "";
			};
			btnClearPostCode_hdb.Click += (sender, e) => {
				txtPostalHDB.Text = "";
			};

			var btnPostalInfo = view.FindImageButton(Resource.Id.btnPostalInfo);
			// Shows a dialog with the postal code help text and a single CLOSE button that only
			// dismisses it.
			btnPostalInfo.Click += (object sender, EventArgs e) => 
			{
				var builder = new Android.App.AlertDialog.Builder(this.Context);
				builder.SetMessage(GetString(Resource.String.message_postalcode));
                builder.SetNegativeButton("CLOSE", (senderAlert, args) => { });
				builder.Create().Show();
			};

			return view;
		}

		/// <summary>
		/// Copies the floor-area unit position to spLandArea. Both lists come from
		/// AreaAndRate.GetList, so equal positions mean the same unit.
		/// </summary>
		private void spFloorArea_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{            
            Activity.RunOnUiThread(() =>
            {
                spLandArea.SetSelection(e.Position);
            });
		}

        /// <summary>
        /// Looks up the address only when the text is exactly six characters. For example, typing
        /// "12345" does nothing, and the sixth digit starts PostalCodeFindAsync. At length 0, the
        /// default private spinners are rebuilt only if an earlier lookup changed them, and the
        /// clear button is hidden.
        /// </summary>
        private void PostalCodeFind(object sender, AfterTextChangedEventArgs e)
        {
            Activity.RunOnUiThread(() => {
                if (txtPostalPRV.Text.Length == 6)
                {
                    PostalCodeFindAsync(txtPostalPRV.Text);
                }

                if (txtPostalPRV.Text.Length == 0)
                {
                    if (postalCodeChange)
                    {
                        postalCodeChange = false;
                        LoadDefaultPostal(findPostal: true);
                    }
                    btnClearPostCode.Visibility = ViewStates.Gone;
                }

            });
        }

        /// <summary>
        /// HDB version of PostalCodeFind. PostalCodeFindAsync picks its branch from
        /// selectedPrivate, not from which text box raised the event. Here the flag is cleared
        /// after LoadDefaultPostal runs; the private handler clears it before.
        /// </summary>
        private void PostalCodeHDBFind(object sender, AfterTextChangedEventArgs e)
        {
            Activity.RunOnUiThread(() => {
                if (txtPostalHDB.Text.Length == 6)
                {
                    PostalCodeFindAsync(txtPostalHDB.Text);
                }

                if (txtPostalHDB.Text.Length == 0)
                {
                    if (postalCodeChange_hdb)
                    {
                        LoadDefaultPostal(findPostal: true);
                        postalCodeChange_hdb = false;
                    }
                    btnClearPostCode_hdb.Visibility = ViewStates.Gone;
                }
            });
        }

        /// <summary>
        /// Fetches the address for a postal code and fills spinners from the first returned entry.
        /// Without a network, NetworkAvailable shows its error and nothing changes. In private mode
        /// it may set the district, project name and street; in HDB mode it sets the block number
        /// and street. A null or empty result shows a "not found" notification.
        /// </summary>
        private async void PostalCodeFindAsync(string postalCode)
        {
            if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
            {
                var results = new List<PostalSTPrj>();
                results = await TaskHelper.Get<List<PostalSTPrj>>(ServiceHelper.Service.GetInfoByPostal(postalCode), showProgressLoadding: false);
                if (results != null && results.Count > 0)
                {
                    var result = results.FirstOrDefault();
                    if (result != null)
                    {
                        if (selectedPrivate)
                        {
                            if (!string.IsNullOrEmpty(result.District))
                            {
                                // Narrows the district spinner to the single district whose code
                                // matches the result, with the same "D" prefix format as
                                // LoadDefaultPostal and no placeholder entry.
                                var listDistricts = District.InitialObject.Where(x => x.Code == result.District).ToList();
                                listDistrictZonePrivate = listDistricts.Select(x => new SelectListItem2
                                {
                                    Key = x.Code,
                                    Text = string.Format("D{0}", x.Text)
                                }).ToList();
                                // The fourth argument is the same test every loader passes:
                                // whether the first item's key is empty. Here it is false unless
                                // the district code itself is empty.
                                this.districtPrivateAdapter = new Adapter_SelectListItem(Context, listDistrictZonePrivate, spDistrictZonePrivate, listDistrictZonePrivate.FirstOrDefault().Key == "", GravityFlags.Center);
                                spDistrictZonePrivate.Adapter = this.districtPrivateAdapter;
                                districtPrivateAdapter.NotifyDataSetChanged();
                                spDistrictZonePrivate.Invalidate();
                                postalCodeChange = true;
                            }

                            // With no project name in the result, the project list is refetched
                            // for listDistrictZonePrivate[0]. That entry is the looked-up district
                            // when the result carried one; otherwise it is whatever the list held
                            // before.
                            if (string.IsNullOrEmpty(result.ProjectName))
                            {
                                if (listDistrictZonePrivate != null && listDistrictZonePrivate.Count > 0)
                                {
                                    this.progressProjectName.Visibility = ViewStates.Visible;
                                    this.spProjectName.Visibility = ViewStates.Gone;
                                    if (listDistrictZonePrivate[0] != null)
                                    {
                                        var district = listDistrictZonePrivate[0].Key;
                                        List<ProjectName> projects = null;
                                        projects = await TaskHelper.Get(ServiceHelper.Service.GetProjectName(district));
                                        listProjectName = new List<SelectListItem2>();
                                        listProjectName.Add(new SelectListItem2("", GetString(Resource.String.select)));
                                        if (projects != null)
                                        {
                                            listProjectName.AddRange(projects.Select(x => new SelectListItem2
                                            {
                                                Key = x.DistrictCode,
                                                Text = x.DistrictCode
                                            }).ToList());
                                            // The existing projectNameAdapter is refreshed through
                                            // SetData instead of being replaced. This only happens
                                            // when the service returned a list.
                                            spProjectName.SetSelection(0);
                                            projectNameAdapter.SetData(listProjectName);
                                            spProjectName.Invalidate();
                                        }
                                    }
                                    this.progressProjectName.Visibility = ViewStates.Gone;
                                    this.spProjectName.Visibility = ViewStates.Visible;
                                }
                            }
                            else
                            {
                                // The project spinner is reduced to the one returned project.
                                // isLockStreet is set so that the next district selection event
                                // does not call GetProjectNameByDistrict and replace this single
                                // entry.
                                listProjectName = new List<SelectListItem2>
                                {
                                    new SelectListItem2(result.ProjectName, result.ProjectName)
                                };
                                this.projectNameAdapter = new Adapter_SelectListItem(Context, listProjectName, spProjectName, listProjectName.FirstOrDefault().Key == "", GravityFlags.Center);
                                spProjectName.Adapter = this.projectNameAdapter;
                                projectNameAdapter.NotifyDataSetChanged();
                                spProjectName.Invalidate();
                                postalCodeChange = true;
                                isLockStreet = true;
                            }

                            if (!string.IsNullOrEmpty(result.StreetName))
                            {
                                listStreetName1 = new List<SelectListItem2>
                                {
                                    new SelectListItem2(result.StreetName, result.StreetName)
                                };
                                // The street spinner gets just the returned street.
                                // isLockProjectName then keeps the next project selection event
                                // from refetching streets over it.
                                this.street1Adapter = new Adapter_SelectListItem(Context, listStreetName1, spStreetName1, listStreetName1.FirstOrDefault().Key == "", GravityFlags.Center);
                                spStreetName1.Adapter = this.street1Adapter;
                                street1Adapter.NotifyDataSetChanged();
                                spStreetName1.Invalidate();
                                postalCodeChange = true;
                                isLockProjectName = true;
                            }

                            // The clear button appears only if at least one spinner was actually
                            // replaced.
                            if (postalCodeChange)
                            {
                                btnClearPostCode.Visibility = ViewStates.Visible;
                            }

                        }
                        else
                        {
                            // HDB branch: a null block number becomes an empty string. Only the
                            // street spinner is replaced; the estate spinner is left as it was.
                            txtBlockNumber.Text = result.BlockNo ?? "";

                            if (!string.IsNullOrEmpty(result.StreetName))
                            {
                                listStreetName = new List<SelectListItem2>
                                {
                                    new SelectListItem2(result.StreetName, result.StreetName)
                                };
                                this.streetAdapter = new Adapter_SelectListItem(Context, listStreetName, spStreetName, listStreetName.FirstOrDefault().Key == "", GravityFlags.Center);
                                spStreetName.Adapter = this.streetAdapter;
                                streetAdapter.NotifyDataSetChanged();
                                spStreetName.Invalidate();
                                postalCodeChange_hdb = true;
                            }

                            if (postalCodeChange_hdb)
                            {
                                btnClearPostCode_hdb.Visibility = ViewStates.Visible;
                            }

                        }
                    }
                }
                else
                {
                    HomePage.Notification_Fragment.AutoHide = true;
                    HomePage.ShowNotification("Postal Code not found");
                }
            }
        }

        /// <summary>
        /// Consumes one event while isLockProjectName is set. After that, each selection loads the
        /// streets for the chosen project.
        /// </summary>
        private void spProjectName_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (isLockProjectName)
            {
                isLockProjectName = false;
            }
            else
            {
                Activity.RunOnUiThread(() => {
                    GetStreetNameByProject(e.Position);
                });
            }
        }

        /// <summary>
        /// Consumes the first estate selection event. Later ones load the street names of the
        /// selected estate.
        /// </summary>
        private void spHDBEstate_ItemSelectedAsync(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (isLockHDB)
            {
                isLockHDB = false;
            }
            else
            {
                Activity.RunOnUiThread(() => {
                    GetStreetNameByEstate(e.Position);
                });
            }
        }

        /// <summary>
        /// Consumes one event while isLockStreet is set. After that, each district selection loads
        /// project names, or streets directly, for that district.
        /// </summary>
        private void spDistrictZone_ItemSelectedAsync(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (isLockStreet)
            {
                isLockStreet = false;
            }
            else
            {
                Activity.RunOnUiThread(() => {
                    GetProjectNameByDistrict(e.Position);
                });
            }
        }

        /// <summary>
        /// Consumes the first category selection event. Later ones reload the property types and
        /// update which zones are shown.
        /// </summary>
        private void spPropertyCat_ItemSelectedAsync(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (isLockProperty)
            {
                isLockProperty = false;
            }
            else
            {
                Activity.RunOnUiThread(() => {
                    GetPropertyTypeByCat(e.Position);
                });
            }
        }

        /// <summary>
        /// Consumes the first HDB category event. Later ones reload the HDB type list.
        /// </summary>
        private void spHDBCat_ItemSelectedAsync(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (isLockHDBProperty)
            {
                isLockHDBProperty = false;
            }
            else
            {
                this.Activity.RunOnUiThread(() =>
                {
                    GetHDBTypeByCat(e.Position);
                });
            }
        }

        /// <summary>
        /// Cached position of the tenure whose text contains "99 years", used when switching to
        /// HDB. -1 means it has not been found yet, so the search runs again on the next switch.
        /// </summary>
        int indexHdbTunure = -1;

        /// <summary>
        /// Only clicking the inactive button changes anything. Clicking the button that is already
        /// active leaves selectedForSale and the colours as they are.
        /// </summary>
        private void btnForRent_Click(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                var btn = sender as Button;

                if (btn.Id == btnForSale.Id && !selectedForSale)
                {
                    selectedForSale = true;
                    SetButtonActive(btnForSale, Resource.Color.forsale_active_background, 0, Resource.Color.forsale_active_text);
                    SetButtonActive(btnForRent, 0, Resource.Drawable.rounded_squared_gray, Resource.Color.gray_dark);
                }
                else if (btn.Id == btnForRent.Id && selectedForSale)
                {
                    selectedForSale = false;
                    SetButtonActive(btnForRent, Resource.Color.forrent_active_background, 0, Resource.Color.forrent_active_text);
                    SetButtonActive(btnForSale, 0, Resource.Drawable.rounded_squared_gray, Resource.Color.gray_dark);
                }
            });
        }

        /// <summary>
        /// Switches between the private and HDB forms only when the inactive button is clicked.
        /// Private resets the floor-area unit and tenure to position 0. HDB selects floor-area unit
        /// position 1 and the cached "99 years" tenure, if one exists. VisibleControll runs after
        /// the flag flips, so it sees the new mode.
        /// </summary>
        private void btnPrivate_Click(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                var btn = sender as Button;

                if (btn.Id == btnPrivate.Id && !selectedPrivate)
                {
                    selectedPrivate = true;
                    SetButtonActive(btnPrivate, Resource.Color.private_active_background, 0, Resource.Color.private_active_text);
                    SetButtonActive(btnHDB, 0, Resource.Drawable.rounded_squared_gray, Resource.Color.gray_dark);
                    VisibleControll();
                    spFloorArea.SetSelection(0);
                    spTenure.SetSelection(0);
                }
                else if (btn.Id == btnHDB.Id && selectedPrivate)
                {
                    selectedPrivate = false;
                    SetButtonActive(btnHDB, Resource.Color.hdb_active_background, 0, Resource.Color.hdb_active_text);
                    SetButtonActive(btnPrivate, 0, Resource.Drawable.rounded_squared_gray, Resource.Color.gray_dark);
                    VisibleControll();
                    spFloorArea.SetSelection(1);
                    if (indexHdbTunure == -1)
                    {
                        // The text is lower-cased before the substring test, so letter case in the
                        // tenure list does not affect the match.
                        indexHdbTunure = listTenure.FindIndex(x => x.Text.ToLower().Contains("99 years"));
                    }
                    if (indexHdbTunure != -1)
                    {
                        spTenure.SetSelection(indexHdbTunure);
                    }
                }
            });
        }

        /// <summary>
        /// Reached from the loading helper's retry event. It reruns the full spinner setup on the
        /// UI thread.
        /// </summary>
        private void ReLoadPage(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                SetUpUIAsync();
            });
        }

        /// <summary>
        /// Hides the form while data loads. HideLoading reverses both steps.
        /// </summary>
        private void ShowLoading()
        {
            layoutContent.Visibility = ViewStates.Gone;
            loading.Show();
        }

        private void HideLoading()
        {
            loading.Hide();
            layoutContent.Visibility = ViewStates.Visible;
        }

        private void ShowReload()
        {
            loading.ShowReload();
        }

        /// <summary>
        /// Returns true when at least one field is missing or invalid, so true means error. It does
        /// not stop at the first failure, so every required marker is updated in one pass. detail
        /// is always created and partly filled, even on error. Every list must still match its
        /// spinner's adapter, because values are read by selected position.
        /// </summary>
        public bool CheckInfomation(out CreateUpdateReponseListing detail)
        {
            detail = new CreateUpdateReponseListing();
            bool isError = false;
            if (InfoAddress == null) InfoAddress = new InfoProperty();

            // Both forms share the sale/rent choice, so it is set before the branch.
            detail.Ppty_For = selectedForSale ? "sale" : "rent";
            // private and hdb
            if (selectedPrivate)
            {
                // Key "0" is the placeholder that GetPropertyCat puts at the front. Any other key
                // is parsed as an integer category id.
                var propCat = listPropertyCat[spPropertyCat.SelectedItemPosition];
                if (propCat != null && propCat.Key != "0")
                {
                    detail.PropCateID = int.Parse(propCat.Key);
                    detail.PropCate = propCat.Text;
                    VisibleView(spPropertyCat_req, inVisible: true);
                }
                else
                {
                    VisibleView(spPropertyCat_req, inVisible: false);
                    isError = true;
                }
                // The property type placeholder has an empty key, so an empty key counts as no
                // choice.
                var propTypes = listPropertyType[spPropertyType.SelectedItemPosition];
                if (propTypes != null && !string.IsNullOrEmpty(propTypes.Key))
                {
                    detail.PropTypeID = int.Parse(propTypes.Key);
                    detail.PropType = propTypes.Text;
                    detail.PropertyType = propTypes.Text;
                    VisibleView(spPropertyType_req, inVisible: true);
                }
                else
                {
                    VisibleView(spPropertyType_req, inVisible: false);
                    isError = true;
                }

                // In the district list the placeholder also has an empty key; after a postal
                // lookup the only entry is the looked-up district.
                var districtZonePri = listDistrictZonePrivate[spDistrictZonePrivate.SelectedItemPosition];
                if (districtZonePri != null && !string.IsNullOrEmpty(districtZonePri.Key))
                {
                    detail.District = districtZonePri.Key;
                    VisibleView(spDistrictZonePrivate_req, inVisible: true);
                }
                else
                {
                    VisibleView(spDistrictZonePrivate_req, inVisible: false);
                    isError = true;
                }

                // A project name is required only while its zone is visible. When the zone is
                // hidden, empty strings are stored.
                if (projectNameZone.Visibility == ViewStates.Gone)
                {
                    detail.Proj_Name = "";
                    InfoAddress.ProjectName = "";
                }
                else
                {

                    var projectName = listProjectName[spProjectName.SelectedItemPosition];
                    // After a postal lookup, an entry with an empty key is still accepted.
                    if (projectName != null && (!string.IsNullOrEmpty(projectName.Key) || postalCodeChange))
                    {
                        detail.Proj_Name = projectName.Key;
                        VisibleView(spProjectName_req, inVisible: true);
                        InfoAddress.ProjectName = projectName.Key;
                    }
                    else
                    {
                        VisibleView(spProjectName_req, inVisible: false);
                        isError = true;
                    }
                }

                // The private street is optional. ElementAtOrDefault returns null for a position
                // outside the list, and a missing street only stores an empty string, with no
                // error and no marker.
                var streetName = listStreetName1.ElementAtOrDefault(spStreetName1.SelectedItemPosition);
                if (streetName != null && !string.IsNullOrEmpty(streetName.Key))
                {
                    detail.St_Name = streetName.Key;
                    VisibleView(spStreetName1_req, inVisible: true);
                    InfoAddress.StreetName = streetName.Text;
                }
                else
                {
                    detail.St_Name = "";
                }
            }
            else
            {
                // HDB Model is not used, assign blank string
                detail.HDB_Model = "";

                // HDB categories use the same "0" placeholder key as the private ones.
                var hdbCat = listHDBCat[spHDBCat.SelectedItemPosition];
                if (hdbCat != null && hdbCat.Key != "0")
                {
                    detail.PropCateID = int.Parse(hdbCat.Key);
                    detail.PropCate = hdbCat.Text;
                    VisibleView(spHDBCat_req, inVisible: true);
                }
                else
                {
                    VisibleView(spHDBCat_req, inVisible: false);
                    isError = true;
                }
                var hdbType = listHDBType[spHDBType.SelectedItemPosition];
                if (hdbType != null && !string.IsNullOrEmpty(hdbType.Key))
                {
                    detail.PropTypeID = int.Parse(hdbType.Key);
                    detail.PropType = hdbType.Text;
                    detail.RoomType = hdbType.Text;
                    detail.PropertyType = hdbType.Text;
                    VisibleView(spHDBType_req, inVisible: true);
                }
                else
                {
                    VisibleView(spHDBType_req, inVisible: false);
                    isError = true;
                }

                // HDB listings always carry an empty district, both in detail and in InfoAddress.
                detail.District = "";
                InfoAddress.District = "";
                var hdbEstate = listHDBEstate[spHDBEstate.SelectedItemPosition];
                if (hdbEstate != null && !string.IsNullOrEmpty(hdbEstate.Key))
                {
                    detail.HDB_Estate = hdbEstate.Key;
                    VisibleView(spHDBEstate_req, inVisible: true);
                }
                else
                {
                    VisibleView(spHDBEstate_req, inVisible: false);
                    isError = true;
                }
                // Unlike the private form, the HDB street is required.
                var streetName = listStreetName[spStreetName.SelectedItemPosition];
                if (streetName != null && !string.IsNullOrEmpty(streetName.Key))
                {
                    detail.St_Name = streetName.Key;
                    VisibleView(spStreetName_req, inVisible: true);
                    InfoAddress.StreetName = streetName.Text;
                }
                else
                {
                    VisibleView(spStreetName_req, inVisible: false);
                    isError = true;
                }
                // The block number is copied without validation; it may be empty.
                detail.BlockNo = txtBlockNumber.Text ?? "";
                InfoAddress.BlockNo = detail.BlockNo;
            }

            //Floor Area
            var floorAreatype = listFloorArea[spFloorArea.SelectedItemPosition];
            // The unit is taken from the spinner whenever its key is non-empty, even if no area is
            // typed.
            if (floorAreatype != null && !string.IsNullOrEmpty(floorAreatype.Key))
            {
                detail.Size_Unit = floorAreatype.Key;
            }
            // Empty text and unparsable text both fail. Unparsable text also shows a short message
            // naming the field.
            if (!string.IsNullOrEmpty(txtFloorArea.Text))
            {
                double floorAreaDouble = 0;
                if (double.TryParse(txtFloorArea.Text, Commons.StyleNumber, Commons.CultureInfo, out floorAreaDouble))
                {
                    detail.Flr_Area = floorAreaDouble;
                    detail.Size_Unit = listFloorArea[spFloorArea.SelectedItemPosition].Key;
                    VisibleView(txtFloorArea_req, inVisible: true);
                }
                else
                {
                    HelperCommons.ShowMessageShort(string.Format(Commons.MessageIncorrectFormat, "Floor area"));
                    VisibleView(txtFloorArea_req, inVisible: false);
                    isError = true;
                }
            }
            else
            {
                VisibleView(txtFloorArea_req, inVisible: false);
                isError = true;
            }

            //Land Area
            if (landAreaZone.Visibility == ViewStates.Visible)
            {
                // Land area is required only while its zone is visible; when the zone is hidden,
                // Land_Area is null.
                if (!string.IsNullOrEmpty(txtLandArea.Text))
                {
                    double landAreaDouble = 0;
                    if (double.TryParse(txtLandArea.Text, Commons.StyleNumber, Commons.CultureInfo, out landAreaDouble))
                    {
                        detail.Land_Area = landAreaDouble;
                        VisibleView(txtLandArea_req, inVisible: true);
                    }
                    else
                    {
                        HelperCommons.ShowMessageShort(string.Format(Commons.MessageIncorrectFormat, "Land area"));
                        VisibleView(txtLandArea_req, inVisible: false);
                        isError = true;
                    }
                }
                else
                {
                    VisibleView(txtLandArea_req, inVisible: false);
                    isError = true;
                }
            }
            else
            {
                detail.Land_Area = null;
            }

            //AskingPrice
            if (!string.IsNullOrEmpty(txtAskingPrice.Text))
            {
                // The asking price is parsed with the same number style and culture as the area
                // fields.
                double askingPrice = 0;
                if (double.TryParse(txtAskingPrice.Text, Commons.StyleNumber, Commons.CultureInfo, out askingPrice))
                {
                    detail.AskingPrice = askingPrice;
                    VisibleView(txtAskingPrice_req, inVisible: true);
                }
                else
                {
                    HelperCommons.ShowMessageShort(string.Format(Commons.MessageIncorrectFormat, "Asking price"));
                    VisibleView(txtAskingPrice_req, inVisible: false);
                    isError = true;
                }
            }
            else
            {
                VisibleView(txtAskingPrice_req, inVisible: false);
                isError = true;
            }

            //Bedroom Bathroom
			detail.Bedroom = sbBedRoom.Progress;
			// The seek bar values are stored unchecked, so 0 bedrooms or bathrooms is allowed.
			detail.Bathroom = sbBathRoom.Progress;

            //Tenure
            var tenure = listTenure[spTenure.SelectedItemPosition];
			// The tenure placeholder key is empty, so choosing "select" counts as missing.
			if (tenure != null && !string.IsNullOrEmpty(tenure.Key))
			{
				detail.Tenure = tenure.Key;
				VisibleView(spTenure_req, inVisible: true);
			}
			else
			{
				VisibleView(spTenure_req, inVisible: false);
				isError = true;
			}
            //Description
			if (!string.IsNullOrEmpty(txtDescription.Text))
			{
				// Any non-empty description is accepted.
				detail.Remarks = txtDescription.Text;
				VisibleView(txtDescription_req, inVisible: true);
			}
			else
			{
				VisibleView(txtDescription_req, inVisible: false);
				isError = true;
			}

			if (!isError)
			{
                // The postal code is stored only when the whole form passes. A private lookup
                // takes precedence over an HDB one if both flags are set; with neither, an empty
                // code is stored.
                if (postalCodeChange)
                {
                    InfoAddress.PostalCode = txtPostalPRV.Text;
                }
				else if (postalCodeChange_hdb)
				{
					InfoAddress.PostalCode = txtPostalHDB.Text;
				}
				else
				{
					InfoAddress.PostalCode = "";
				}
            }
			else
			{
                HomePage.Notification_Fragment.AutoHide = true;
				HomePage.ShowNotification(GetString(Resource.String.message_list_required_fields));
			}

            return isError;
        }

        /// <summary>
        /// Shows the private or HDB zone from selectedPrivate. In private mode it can only show the
        /// land-area zone, for invalidPrCat categories, and only hide the bedroom and bathroom
        /// zones, for invalidPrCat2; it never reverses them. HDB mode always hides land area and
        /// shows bedrooms and bathrooms.
        /// </summary>
        private void VisibleControll()
        {
            VisibleView(privateZone, !selectedPrivate);
            VisibleView(hdbZone, selectedPrivate);

            if (listPropertyCat != null && spPropertyCat != null)
            {
                if (selectedPrivate)
                {
                    // ElementAtOrDefault returns null for a position outside the list, so prCat
                    // becomes "" and matches neither array.
                    var prCat = listPropertyCat.ElementAtOrDefault(spPropertyCat.SelectedItemPosition) != null
                        ? listPropertyCat[spPropertyCat.SelectedItemPosition].Text.ToLower()
                        : "";
                    var any = invalidPrCat.Any(x => x == prCat);
                    if (any)
                    {
                        VisibleView(landAreaZone, inVisible: false);
                    }

                    if (invalidPrCat2.Contains(prCat.ToLower()))
                    {
                        VisibleView(bedroomZone, inVisible: true);
                        VisibleView(bathroomZone, inVisible: true);
                    }
                }
                else
                {
                    VisibleView(landAreaZone, inVisible: true);
                    VisibleView(bedroomZone, inVisible: false);
                    VisibleView(bathroomZone, inVisible: false);
                }
            }
        }

        #region Load Spinners

        /// <summary>
        /// Loads streets for the project at position. Position 0 is the placeholder and resets the
        /// list to one "select street" entry. If the network is unavailable, the list is not
        /// changed and isException keeps its previous value. The progress bar replaces the spinner
        /// until the method ends.
        /// </summary>
        private async void GetStreetNameByProject(int position)
        {
            this.progressStreetName1.Visibility = ViewStates.Visible;
            this.spStreetName1.Visibility = ViewStates.Gone;
            var projectName = listProjectName[position];
            if (projectName != null)
            {
                if (position == 0)
                {
                    listStreetName1 = new List<SelectListItem2>
                    {
                        new SelectListItem2("", GetString(Resource.String.select_street))
                    };
                    isException = false;
                }
                else
                {
                    if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
                    {
                        var projectNameValue = projectName.Key;
                        List<GetStreetName> streetNames = null;
                        var taskStreetName = await TaskHelper.GetResult(ServiceHelper.Service.GetStreetNameByProjectName(projectNameValue));
                        streetNames = taskStreetName.GetResult<List<GetStreetName>>();
                        listStreetName1 = new List<SelectListItem2>();
                        if (streetNames != null)
                        {
                            // The "select" entry is added only when more than one street comes
                            // back. One street gives [street], already selected; three give
                            // [select, s1, s2, s3].
                            if (streetNames.Count > 1)
                            {
                                listStreetName1.Add(new SelectListItem2("", GetString(Resource.String.select)));
                            }
                            listStreetName1.AddRange(streetNames.Select(x => new SelectListItem2
                            {
                                Key = x.streetname,
                                Text = x.streetname
                            }).ToList());
                        }
                        spStreetName1.SetSelection(0);
                        isException = taskStreetName.IsException;
                    }
                }
                if (!isException)
                {
                    // A new adapter is created here, while project names reuse theirs via SetData.
                    // The ?. handles a list that came back empty.
                    this.street1Adapter = new Adapter_SelectListItem(Context, listStreetName1, spStreetName1, listStreetName1.FirstOrDefault()?.Key == "", GravityFlags.Left);
                    spStreetName1.Adapter = this.street1Adapter;
                    street1Adapter.NotifyDataSetChanged();
                    spStreetName1.Invalidate();
                }
            }
            this.progressStreetName1.Visibility = ViewStates.Gone;
            this.spStreetName1.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Loads streets for the estate at position. Position 0 resets to one placeholder entry.
        /// Otherwise a "select" entry always comes first, followed by each returned item's
        /// Estatename as both key and text.
        /// </summary>
        private async void GetStreetNameByEstate(int position)
        {
            this.progressStreetName.Visibility = ViewStates.Visible;
            this.spStreetName.Visibility = ViewStates.Gone;
            if (position == 0)
            {
                listStreetName = new List<SelectListItem2>
                {
                    new SelectListItem2("", GetString(Resource.String.select_street_name))
                };
                isException = false;
            }
            else {
                var estateName = listHDBEstate[position].Key;
                if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
                {
                    List<StreetName> streetnames = null;
                    var taskStreetName = await TaskHelper.GetResult(ServiceHelper.Service.GetStreetName(estateName));
                    streetnames = taskStreetName.GetResult<List<StreetName>>();
                    listStreetName = new List<SelectListItem2>
                {
                    new SelectListItem2("", GetString(Resource.String.select))
                };
                    if (streetnames != null && streetnames.Count > 0)
                    {
                        listStreetName.AddRange(streetnames.Select(x => new SelectListItem2 { 
                            Key = x.Estatename,
                            Text = x.Estatename
                        }).ToList());
                    }
                    spStreetName.SetSelection(0);
                    isException = taskStreetName.IsException;
                }
            }
            if (!isException)
            {
                this.streetAdapter = new Adapter_SelectListItem(Context, listStreetName, spStreetName, listStreetName.FirstOrDefault().Key == "", GravityFlags.Left);
                spStreetName.Adapter = this.streetAdapter;
                streetAdapter.NotifyDataSetChanged();
                spStreetName.Invalidate();
            }
            this.progressStreetName.Visibility = ViewStates.Gone;
            this.spStreetName.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Loads project names for the selected district, or streets when projects do not apply. If
        /// the project zone is visible, projects are fetched; a null result falls back to streets
        /// by district. If the zone is hidden, only streets are loaded.
        /// </summary>
        private async void GetProjectNameByDistrict(int position)
        {
            this.progressProjectName.Visibility = ViewStates.Visible;
            this.spProjectName.Visibility = ViewStates.Gone;
            if (listDistrictZonePrivate[position] != null)
            {
                if (position == 0)
                {
                    listProjectName = new List<SelectListItem2>
                    {
                        new SelectListItem2("", GetString(Resource.String.please_select_project_name))
                    };
                    isException = false;
                }
                else
                {
                    if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
                    {
                        List<ProjectName> projects = null;
                        var district = listDistrictZonePrivate[position].Key;
                        if (projectNameZone.Visibility == ViewStates.Visible)
                        {
                            var taskProject = await TaskHelper.GetResult(ServiceHelper.Service.GetProjectName(district));
                            projects = taskProject.GetResult<List<ProjectName>>();
                            listProjectName = new List<SelectListItem2>();
                            listProjectName.Add(new SelectListItem2("", GetString(Resource.String.select)));
                            if (projects != null)
                            {
                                listProjectName.AddRange(projects.Select(x => new SelectListItem2
                                {
                                    Key = x.DistrictCode,
                                    Text = x.DistrictCode
                                }).ToList());
                            }
                            else
                            {
                                // no project name with district
                                // then load street name base on district
                                await LoadStreetByDistrict(district);
                            }
                            spProjectName.SetSelection(0);
                            // This overwrites the isException value that LoadStreetByDistrict may
                            // have set during the fallback above.
                            isException = taskProject.IsException;
                        }
                        else
                        {
                            await LoadStreetByDistrict(district);
                        }
                    }
                }
                if (!isException)
                {
                    // When the project zone is hidden, listProjectName still holds its earlier
                    // contents, and those are what gets rebound.
                    projectNameAdapter.SetData(listProjectName);
                    spProjectName.Invalidate();
                }
            }
            this.progressProjectName.Visibility = ViewStates.Gone;
            this.spProjectName.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Reloads property types for the category at position, then updates zone visibility from
        /// the category text. For position 0, the placeholder text matches neither array. That
        /// shows the project zone, hides land area, and shows the bedroom and bathroom zones.
        /// </summary>
        private async void GetPropertyTypeByCat(int position)
        {
            this.progressPropertyType.Visibility = ViewStates.Visible;
            this.spPropertyType.Visibility = ViewStates.Gone;
            var itemSelect = listPropertyCat[position];
            if (itemSelect != null)
            {
                string propCatId = itemSelect.Key;
                if (position == 0)
                {
                    listPropertyType = new List<SelectListItem2>
                    {
                        new SelectListItem2("", GetString(Resource.String.select_property_type))
                    };
                }
                else
                {
                    if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
                    {
                        List<PropertyType_ListingSG> propertyTypes = null;
                        // The category key is parsed as an integer id; only the placeholder at
                        // position 0 has key "0", and it never reaches this call.
                        propertyTypes = await TaskHelper.Get(ServiceHelper.Service.ListPropertyType(int.Parse(propCatId)));
                        listPropertyType = new List<SelectListItem2>();
                        listPropertyType.Add(new SelectListItem2("", GetString(Resource.String.select)));
                        if (propertyTypes != null)
                        {
                            listPropertyType.AddRange(propertyTypes.Select(x => new SelectListItem2
                            {
                                Key = x.PropTypeID.ToString(),
                                Text = x.Name
                            }).ToList());
                        }
                        spPropertyType.SetSelection(0);
                    }
                }
                propertyTypeAdapter.SetData(listPropertyType);
                spPropertyType.Invalidate();
                ValidPropertyCat(itemSelect.Text);
            }
            this.progressPropertyType.Visibility = ViewStates.Gone;
            this.spPropertyType.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// HDB version of GetPropertyTypeByCat. It uses the same ListPropertyType service with the
        /// HDB category id and does not change any zone visibility.
        /// </summary>
        private async void GetHDBTypeByCat(int position)
        {
            this.progressHDBType.Visibility = ViewStates.Visible;
            this.spHDBType.Visibility = ViewStates.Gone;
            var hdbCatItem = listHDBCat[position];

            if (hdbCatItem != null)
            {
                string hdbCatId = hdbCatItem.Key;
                if (position == 0)
                {
                    listHDBType = new List<SelectListItem2>
                    {
                        new SelectListItem2("", GetString(Resource.String.select_hdb_type))
                    };
                }
                else
                {
                    if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
                    {
                        List<PropertyType_ListingSG> hdbTypes = null;
                        hdbTypes = await TaskHelper.Get(ServiceHelper.Service.ListPropertyType(int.Parse(hdbCatId)));
                        listHDBType = new List<SelectListItem2>();
                        listHDBType.Add(new SelectListItem2("", GetString(Resource.String.select)));
                        if (hdbTypes != null)
                        {
                            listHDBType.AddRange(hdbTypes.Select(x => new SelectListItem2
                            {
                                Key = x.PropTypeID.ToString(),
                                Text = x.Name
                            }).ToList());
                        }
                        spHDBType.SetSelection(0);
                    }
                }
                hdbTypeAdapter.SetData(listHDBType);
                spPropertyType.Invalidate();
            }
            this.progressHDBType.Visibility = ViewStates.Gone;
            this.spHDBType.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Loads the "prv" categories. The "0" placeholder is inserted at the front only while the
        /// fragment is attached, because GetString needs an attached fragment. CheckInfomation
        /// treats key "0" as no choice.
        /// </summary>
        private async System.Threading.Tasks.Task GetPropertyCat()
        {
            List<PropertyCat_ListingSG> propList = null;

            propList = await TaskHelper.Get(ServiceHelper.Service.ListPropertyCat(new GetListPrivateHdb { CatName = "prv" }));
            listPropertyCat = new List<SelectListItem2>();
            if (propList != null)
            {
                listPropertyCat = propList.Select(x => new SelectListItem2
                {
                    Key = x.PropCatID.ToString(),
                    Text = x.Name
                }).ToList();
            }
            if (IsAdded)
            {
                listPropertyCat.Insert(0, new SelectListItem2("0", GetString(Resource.String.select)));
            }
            var dataAdapter = new Adapter_SelectListItem(this.Context, this.listPropertyCat, this.spPropertyCat, true);
            spPropertyCat.Adapter = dataAdapter;
        }

        /// <summary>
        /// Starts the private type spinner with a single placeholder. The adapter is kept so that
        /// GetPropertyTypeByCat can swap its data.
        /// </summary>
        private void GetPropertyType()
        {
            listPropertyType = new List<SelectListItem2>();
            if (IsAdded)
            {
                listPropertyType.Add(new SelectListItem2("", GetString(Resource.String.select_property_type)));
            }
            this.propertyTypeAdapter = new Adapter_SelectListItem(this.Context, this.listPropertyType, this.spPropertyType, true);
            this.spPropertyType.Adapter = this.propertyTypeAdapter;
        }

        /// <summary>
        /// Built from the static Tenure.InitialObject, with an empty-key placeholder in front while
        /// the fragment is attached.
        /// </summary>
        private void GetTenure()
        {
            listTenure = Tenure.InitialObject.Select(x => new SelectListItem2
            {
                Key = x.Value,
                Text = x.Text
            }).ToList();

			if (IsAdded)
			{
				listTenure.Insert(0, new SelectListItem2("", GetString(Resource.String.select)));
			}

            var dataAdapter = new Adapter_SelectListItem(this.Context, this.listTenure, this.spTenure, true);
            spTenure.Adapter = dataAdapter;
        }

		/// <summary>
		/// No placeholder is added, so positions match AreaAndRate.GetList directly.
		/// btnPrivate_Click relies on this when it selects positions 0 and 1.
		/// </summary>
		private void GetFloorArea()
        {
            listFloorArea = AreaAndRate.GetList();
            var dataAdapter = new Adapter_SelectListItem(this.Context, this.listFloorArea, this.spFloorArea, false);
            spFloorArea.Adapter = dataAdapter;
        }

        /// <summary>
        /// A separate list from the same source, so each position means the same unit as in the
        /// floor-area spinner.
        /// </summary>
        private void GetLandArea()
        {
            listLandArea = AreaAndRate.GetList();
            var dataAdapter = new Adapter_SelectListItem(this.Context, this.listLandArea, this.spLandArea, false);
            spLandArea.Adapter = dataAdapter;
        }

        /// <summary>
        /// Loads the "hdb" categories. Here the placeholder is added before the items, giving the
        /// same "0"-first order as the private list.
        /// </summary>
        private async System.Threading.Tasks.Task GetHDBCat()
        {
            List<PropertyCat_ListingSG> propList = null;

            propList = await TaskHelper.Get(ServiceHelper.Service.ListPropertyCat(new GetListPrivateHdb { CatName = "hdb" }));
            listHDBCat = new List<SelectListItem2>();
            if (IsAdded)
            {
                listHDBCat.Add(new SelectListItem2("0", GetString(Resource.String.select)));
            }
            if (propList != null)
            {
                listHDBCat.AddRange(propList.Select(x => new SelectListItem2
                {
                    Key = x.PropCatID.ToString(),
                    Text = x.Name
                }).ToList());
            }
            var dataAdapter = new Adapter_SelectListItem(this.Activity, this.listHDBCat, this.spHDBCat, true);
            spHDBCat.Adapter = dataAdapter;
        }

        /// <summary>
        /// Starts the HDB type spinner with one placeholder; GetHDBTypeByCat later swaps in fetched
        /// types through this adapter.
        /// </summary>
        private void GetHDBType()
        {
            listHDBType = new List<SelectListItem2>();
            if (IsAdded)
            {
                listHDBType.Add(new SelectListItem2("", GetString(Resource.String.select_hdb_type)));
            }
            this.hdbTypeAdapter = new Adapter_SelectListItem(this.Context, this.listHDBType, this.spHDBType, true);
            this.spHDBType.Adapter = this.hdbTypeAdapter;
        }

        /// <summary>
        /// Fills the estate spinner, with an empty-key placeholder first while the fragment is
        /// attached.
        /// </summary>
        private async System.Threading.Tasks.Task GetHDBEstate()
        {
            List<EstateName> estates = null;
            estates = await TaskHelper.Get(ServiceHelper.Service.EstatenamePS());
            listHDBEstate = new List<SelectListItem2>();
            if (IsAdded)
            {
                listHDBEstate.Add(new SelectListItem2
                {
                    Key = "",
                    Text = GetString(Resource.String.select)
                });
            }
            if (estates != null)
            {
                listHDBEstate.AddRange(estates.Select(x => new SelectListItem2
                {
                    Key = x.Code,
                    Text = x.Name
                }).ToList());
            }
            this.hdbEstateAdapter = new Adapter_SelectListItem(this.Context, this.listHDBEstate, this.spHDBEstate, true);
            spHDBEstate.Adapter = this.hdbEstateAdapter;
            hdbEstateAdapter.NotifyDataSetChanged();
        }

		/// <summary>
		/// Without a network, the loading view stays and a reload option is shown; ReLoadPage
		/// repeats this method. With a network, the three service-backed lists are awaited one
		/// after another, and the static ones are built in between. LoadDefaultPostal(false) then
		/// fills the address spinners of both forms before the content is shown.
		/// </summary>
		private async void SetUpUIAsync()
		{
			ShowLoading();

			if (ServiceHelper.Service.NetworkAvailable())
			{
				await GetPropertyCat();
				GetPropertyType();
				GetTenure();
				GetFloorArea();
                GetLandArea();
				await GetHDBCat();
				GetHDBType();
				await GetHDBEstate();
				LoadDefaultPostal(findPostal: false);
				HideLoading();
			}
			else
			{
				ShowReload();
			}
		}

        #endregion

        #region load default street, project name
        /// <summary>
        /// With findPostal false, both forms' address spinners are rebuilt. With true, only the
        /// current form's are rebuilt: for HDB, the street list plus an empty block number; for
        /// private, the district, project and street lists. Each list gets a placeholder first
        /// while the fragment is attached.
        /// </summary>
        private void LoadDefaultPostal(bool findPostal = false)
        {
            if (!findPostal || (findPostal && !selectedPrivate))
            {
                // street
                listStreetName = new List<SelectListItem2>();
                if (IsAdded)
                {
                    listStreetName.Add(new SelectListItem2("", GetString(Resource.String.select_street_name)));
                }
                this.streetAdapter = new Adapter_SelectListItem(this.Context, listStreetName, spStreetName, true, GravityFlags.Center);
                spStreetName.Adapter = this.streetAdapter;
                streetAdapter.NotifyDataSetChanged();
                txtBlockNumber.Text = "";
            }

            if (!findPostal || (findPostal && selectedPrivate))
            {
                // district
                listDistrictZonePrivate = District.InitialObject.Select(x => new SelectListItem2
                {
                    Key = x.Code,
                    Text = string.Format("D{0}", x.Text)
                }).ToList();
                if (IsAdded)
                {
                    listDistrictZonePrivate.Insert(0, new SelectListItem2("", GetString(Resource.String.select)));
                }
                this.districtPrivateAdapter = new Adapter_SelectListItem(this.Context, listDistrictZonePrivate, spDistrictZonePrivate, true, GravityFlags.Left);
                spDistrictZonePrivate.Adapter = this.districtPrivateAdapter;
                districtPrivateAdapter.NotifyDataSetChanged();

                // project name
                listProjectName = new List<SelectListItem2>();
                if (IsAdded)
                {
                    listProjectName.Add(new SelectListItem2("", GetString(Resource.String.please_select_project_name)));
                }
                this.projectNameAdapter = new Adapter_SelectListItem(this.Context, listProjectName, spProjectName, true);
                spProjectName.Adapter = this.projectNameAdapter;
                projectNameAdapter.NotifyDataSetChanged();

                // street
                listStreetName1 = new List<SelectListItem2>();
                if (IsAdded)
                {
                    listStreetName1.Add(new SelectListItem2("", GetString(Resource.String.select_street)));
                }
                this.street1Adapter = new Adapter_SelectListItem(this.Context, listStreetName1, spStreetName1, true, GravityFlags.Center);
                spStreetName1.Adapter = this.street1Adapter;
                street1Adapter.NotifyDataSetChanged();
            }
        }
        #endregion

        /// <summary>
        /// inVisible true sets Gone and false sets Visible; Invisible is never used. The property
        /// is assigned only when it would change, and a null view is ignored.
        /// </summary>
        private void VisibleView(View v, bool inVisible = true)
        {
            if (v != null && v.Visibility != (!inVisible ? ViewStates.Visible : ViewStates.Gone))
            {
                v.Visibility = inVisible ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// Returns the form to its initial values. PerformClick switches to the private form and to
        /// sale, but has no effect when those are already active. Clearing the postal boxes runs
        /// PostalCodeFind and PostalCodeHDBFind, which rebuild the default spinners if a lookup had
        /// filled them.
        /// </summary>
        public void ResetPage()
        {
            //controls
            spPropertyCat.SetSelection(0);
            spDistrictZonePrivate.SetSelection(0);
            spHDBEstate.SetSelection(0);
            spHDBType.SetSelection(0);
            txtBlockNumber.Text = "";
            txtFloorArea.Text = "";
            txtLandArea.Text = "";
            txtAskingPrice.Text = "";
            spTenure.SetSelection(0);
            txtDescription.Text = "";
            spFloorArea.SetSelection(0);

            btnPrivate.PerformClick();
            btnForSale.PerformClick();

            txtPostalPRV.Text = "";
            txtPostalHDB.Text = "";

            sbBedRoom.Progress = 0;
            sbBathRoom.Progress = 0;
		}

        /// <summary>
        /// Writes the value in parentheses, for example 3 becomes "(3)". The zero branch produces
        /// the same text as the format.
        /// </summary>
        private void SeekBarSetText(TextView tv, int number)
        {
            if (number == 0) tv.Text = "(0)";
            else tv.Text = string.Format("({0})", number);
        }

        #region SetButtonActive
        /// <summary>
        /// A zero id means "leave unchanged". A background colour takes precedence over a drawable,
        /// and a null button is ignored.
        /// </summary>
        private void SetButtonActive(Button btn, int idBackgroundColor = 0, int idBackgroundDrawable = 0, int idTextColor = 0)
        {
            if (btn == null)
            {
                return;
            }

            if (idBackgroundColor != 0)
            {
                btn.SetBackgroundColor(HelperCommons.GetColor(Context, idBackgroundColor));
            }
            else if (idBackgroundDrawable != 0)
            {
                HelperCommons.SetBackground(Context, btn, idBackgroundDrawable);
            }

            if (idTextColor != 0)
            {
                btn.SetTextColor(HelperCommons.GetColor(Context, idTextColor));
            }
        }
        #endregion

        /// <summary>
        /// Updates zones from a category name, compared in lower case. For example, "Landed" hides
        /// the project zone and shows land area, while "Retail" shows the project zone, hides land
        /// area, and hides bedrooms and bathrooms. An empty name changes nothing.
        /// </summary>
        private void ValidPropertyCat(string propertyCatName)
        {
            if (string.IsNullOrEmpty(propertyCatName))
            {
                return;
            }

            var any = invalidPrCat.Any(x => x == propertyCatName.ToLower());
            VisibleView(projectNameZone, any);
            VisibleView(landAreaZone, !any);

            var contains = invalidPrCat2.Contains(propertyCatName.ToLower());
            VisibleView(bedroomZone, contains);
            VisibleView(bathroomZone, contains);
        }

        /// <summary>
        /// Loads streets for a district without adding a placeholder, so the first street is
        /// selected directly. For example, two returned streets give [s1, s2] with s1 showing. An
        /// empty district returns before any change. isException is reset first, so an earlier
        /// failure does not block binding.
        /// </summary>
        private async System.Threading.Tasks.Task LoadStreetByDistrict(string district)
        {
            if (string.IsNullOrEmpty(district))
            {
                return;
            }

            isException = false;

            this.progressStreetName1.Visibility = ViewStates.Visible;
            this.spStreetName1.Visibility = ViewStates.Gone;
            if (ServiceHelper.Service.NetworkAvailable(showMessageError: true))
            {
                List<GetStreetName> streetNames = null;
                var taskStreetName = await TaskHelper.GetResult(ServiceHelper.Service.StreetNameListByDistrict(district));
                streetNames = taskStreetName.GetResult<List<GetStreetName>>();
                listStreetName1 = new List<SelectListItem2>();
                if (streetNames != null)
                {
                    listStreetName1.AddRange(streetNames.Select(x => new SelectListItem2
                    {
                        Key = x.streetname,
                        Text = x.streetname
                    }).ToList());
                }
                spStreetName1.SetSelection(0);
                isException = taskStreetName.IsException;
            }

            if (!isException)
            {
                this.street1Adapter = new Adapter_SelectListItem(Context, listStreetName1, spStreetName1, listStreetName1.FirstOrDefault()?.Key == "", GravityFlags.Left);
                spStreetName1.Adapter = this.street1Adapter;
                street1Adapter.NotifyDataSetChanged();
                spStreetName1.Invalidate();
            }

            this.progressStreetName1.Visibility = ViewStates.Gone;
            this.spStreetName1.Visibility = ViewStates.Visible;
        }
    }
}

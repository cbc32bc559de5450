/*
 * A search form for HDB resale transactions: it fills dropdowns for flat type, estate, street,
 * storey range and resale period, then turns the user's choices into an HDBRequestUpdate and opens
 * a result dialog with it. OnCreateView inflates the layout, finds the controls and attaches
 * handlers, with both buttons disabled. OnActivityCreated then runs InitUI, which shows a loading
 * panel, fills the lists and enables the buttons, or offers a reload when offline. Choosing an
 * estate reloads the street list through GetStreetsByEstate. The option lists are fields that are
 * built once and reused, and spinner positions index straight into them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using App.Droid.Modules.Common.Adapters;
using Core.App.Domain;
using Java.Lang;
using Shared.Commons;
using Shared.Helper;
using Shared.Models;

using System;
using Shared.UIControls;

namespace App.Droid.Modules.HDBTransaction
{
    public class Frag_HDBTransaction : BaseHDBTransaction
    {
        /// <summary>
        /// Set to true on every OnActivityCreated; HDBEstate_ItemSelected clears it and returns
        /// once, so the first estate selection event after setup does not start a street request.
        /// </summary>
        bool isLockStreet = true;

        private View view;
        Common.Loading loading;
        ScrollView layoutContent;

        Spinner spHDBEstate;
        Spinner spFlatType;
        Spinner spStreetName;
        Spinner spStoreyRange;
        Spinner spResaleDate;

        EditText txtTransPriceMin;
        EditText txtTransPriceMax;
        EditText txtBlockNumber;
        EditText txtExactUnitNo;
        EditText txtUnitStack;

        Button btnSearchNow;
        Button btnReset;

        ProgressBar progressStreetName;

        View zoneStoreyRange;
        View zoneExactUnitNo;

        /// <summary>
        /// Index 0 of each list is a placeholder with an empty or "0" Key; GetParameters reads
        /// list[SelectedItemPosition], so a list and its spinner's adapter must hold the same items
        /// in the same order.
        /// </summary>
        List<SelectListItem2> listFlatType;
        List<SelectListItem2> hdbEstate;
        List<SelectListItem2> listStreetName;
        Adapter_SelectListItem streetAdapter;
        List<SelectListItem2> listStoreyRange;
        List<SelectListItem2> listResaleDate;

        /// <summary>
        /// True when the last street request reported an exception; it is reset on each estate
        /// selection and when the placeholder estate is chosen.
        /// </summary>
        bool isException = false;


        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            SelectLeftMenu(Common.FragmentEnum.HDBTransactions);
            HomePage.LastSelectedSection = Common.FragmentEnum.HDBTransactions;

            Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;
            InitUI();
            isLockStreet = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment object survives configuration changes, so the cached lists and the view
            // field carry over to the next OnCreateView and OnActivityCreated.
            RetainInstance = true;
        }

        public static Frag_HDBTransaction NewInstance()
        {
            return new Frag_HDBTransaction { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A view kept from an earlier pass is detached from its old parent first; the try
            // block then inflates a new one, and an exception there is swallowed, leaving view at
            // its previous value.
            if (view != null)
            {
                ViewGroup parent = (ViewGroup)view.Parent;
                if (parent != null)
                    parent.RemoveView(view);
            }

            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                view = inflater.Inflate(Resource.Layout.frag_hdbtransaction, null);
            }
            catch { }

            loading = new Common.Loading(view, Resource.Id.layoutLoading);
            loading.ReLoadEvent += ReLoadPage;
            layoutContent = view.FindScrollView(Resource.Id.layoutScroll);
            spHDBEstate = view.FindSpinner(Resource.Id.cboHDBEstate);
            spFlatType = view.FindSpinner(Resource.Id.cboFlatType);

            spStreetName = view.FindSpinner(Resource.Id.cboStreetName);
            txtExactUnitNo = view.FindEditText(Resource.Id.txtExactUnitNo);
            txtTransPriceMin = view.FindEditText(Resource.Id.txtTransPriceMin); txtTransPriceMin.AddTextChangedListener(new NumberTextWatcher(txtTransPriceMin));
            txtTransPriceMax = view.FindEditText(Resource.Id.txtTransPriceMax); txtTransPriceMax.AddTextChangedListener(new NumberTextWatcher(txtTransPriceMax));
            txtBlockNumber = view.FindEditText(Resource.Id.txtBlockNumber);

            progressStreetName = view.FindProgressBar(Resource.Id.progressStreetName);
            progressStreetName.Visibility = ViewStates.Gone;

            btnSearchNow = view.FindButton(Resource.Id.btnSearch);
            btnReset = view.FindButton(Resource.Id.btnReset);
            // Both buttons stay inert until InitUI has loaded the dropdown data.
            btnSearchNow.Clickable = false;
            btnReset.Clickable = false;

            spStoreyRange = view.FindSpinner(Resource.Id.cboStoreyRange);
            txtUnitStack = view.FindEditText(Resource.Id.txtUnitStack);

            zoneStoreyRange = view.FindView(Resource.Id.zoneStoreyRange);
            zoneExactUnitNo = view.FindView(Resource.Id.zoneExactUnitNo);
            // The exact unit field is hidden until the "More than 3 years" resale option is
            // chosen.
            zoneExactUnitNo.Visibility = ViewStates.Gone;
            spResaleDate = view.FindSpinner(Resource.Id.cboResaleDate);

            btnSearchNow.Enabled = false;
            btnReset.Enabled = false;


            // Init eventhandler
            btnSearchNow.Click += Search_Click;
            btnReset.Click += Reset_Click;
            spHDBEstate.ItemSelected += HDBEstate_ItemSelected;
            spResaleDate.ItemSelected += ResaleDate_ItemSelected;

            CreateTitle(view);



            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        private void ResaleDate_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Position 4 is the "More than 3 years" entry built in GetResaleDate; it swaps the
            // storey range zone for the exact unit zone. The visibility checks mean a swap only
            // happens when the state actually changes.
            if (e.Position != 4)
            {
                Activity.RunOnUiThread(() =>
                {
                    if (zoneStoreyRange.Visibility == ViewStates.Gone)
                    {
                        zoneStoreyRange.Visibility = ViewStates.Visible;
                        zoneExactUnitNo.Visibility = ViewStates.Gone;
                    }
                });
            }
            else
            {
                Activity.RunOnUiThread(() =>
                {
                    if (zoneStoreyRange.Visibility == ViewStates.Visible)
                    {
                        zoneStoreyRange.Visibility = ViewStates.Gone;
                        zoneExactUnitNo.Visibility = ViewStates.Visible;
                    }
                });
            }
        }

        protected override void HDBEstate_ItemSelected<T>(object sender, T e)
        {
            isException = false;

            if (isLockStreet)
            {
                isLockStreet = false;
                return;
            }
                
            Activity.RunOnUiThread(() =>
            {
                // The generic argument is cast through object to the spinner event args; its
                // Position indexes hdbEstate.
                GetStreetsByEstate(((Android.Widget.AdapterView.ItemSelectedEventArgs)(object)e).Position);
            });
        }

        protected override void Reset_Click<T>(object sender, T e)
        {
            Activity.RunOnUiThread(() =>
            {
                ResetData();
            });
        }

        protected override void Search_Click<T>(object sender, T e)
        {
            // Nothing happens when the network is unavailable.
            if (ServiceHelper.Service.NetworkAvailable(true))
            {
                var isValid = true;
                var parameters = GetParameters(out isValid);
                // isValid is false when any of flat type, estate, street or resale period is still
                // on its placeholder.
                if (!isValid)
                {
                    HomePage.ShowNotification(GetString(Resource.String.choose_least_parameter));
                    return;
                }

                // The built parameters go to a dialog fragment, which is shown under the
                // HDBTransactionResult tag.
                var frag = Frag_HDBTransaction_DialogResult.NewInstance(parameters);
                var transFrag = FragmentManager.BeginTransaction();
                frag.Show(transFrag, Common.FragmentEnum.HDBTransactionResult.ToString());
            }
        }

        /// <summary>
        /// Raised by the loading panel's reload control after ShowReload, it reruns the whole
        /// InitUI sequence.
        /// </summary>
        void ReLoadPage(object sender, EventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                InitUI();
            });
        }

        void ShowLoading()
        {
            
            // Content and loading panel are shown one at a time: ShowLoading hides the form and
            // HideLoading shows it again.
            layoutContent.Visibility = ViewStates.Gone;
            loading.Show();
        }

        void HideLoading()
        {
            loading.Hide();
            layoutContent.Visibility = ViewStates.Visible;
        }

        void ShowReload()
        {
            loading.ShowReload();
        }

        #region Actions

        HDBRequestUpdate GetParameters(out bool isValid)
        {
            isValid = true;

            // The request always starts at page 1 sorted by "DateDESC"; NRICNo is the logged-in
            // user's id, or empty for a guest, and StackNo is sent only while the stack field is
            // visible.
            var parameter = new HDBRequestUpdate
            {
                SortingType = "DateDESC",
                Page = 1,

                NRICNo = User.IsLogin ? User.CurrentUser.LoginResponse.UserId : "",

                StackNo = txtUnitStack.Visibility == ViewStates.Visible? txtUnitStack.Text :"",
            };

            // Storey range is optional: the placeholder's Key is "", so leaving it unselected
            // sends an empty string and does not affect isValid.
            if (listStoreyRange[spStoreyRange.SelectedItemPosition] != null)
                parameter.StoreyRange = listStoreyRange[spStoreyRange.SelectedItemPosition].Key;

            // Transaction Price min
            if (!string.IsNullOrEmpty(txtTransPriceMin.Text))
            {
                // The thousands separators are stripped before parsing, so "1,250,000" becomes
                // 1250000; text that still fails to parse leaves PriceMin unset rather than
                // failing validation.
                var minText = txtTransPriceMin.Text.Replace(",", "");
                double min;
                if (double.TryParse(minText, out min))
                {
                    parameter.PriceMin = min;
                }
            }

            // Transaction Price max
            if (!string.IsNullOrEmpty(txtTransPriceMax.Text))
            {
                var str = txtTransPriceMax.Text.Replace(",", "");
                double max;
                if (double.TryParse(str, out max))
                {
                    parameter.PriceMax = max;
                }
            }

            // Flat Type
            parameter.FlatType = "";
            // A missing choice only marks the request invalid and the method carries on, so every
            // field is still copied into the parameter object.
            if (spFlatType.SelectedItemPosition != 0 && listFlatType[spFlatType.SelectedItemPosition] != null)
                parameter.FlatType = listFlatType[spFlatType.SelectedItemPosition].Key;
            else
                isValid = false;

            // HDB Esate
            parameter.HDBEstate = "";
            if (spHDBEstate.SelectedItemPosition != 0 && hdbEstate[spHDBEstate.SelectedItemPosition] != null)
                parameter.HDBEstate = hdbEstate[spHDBEstate.SelectedItemPosition].Key;
            else
                isValid = false;

            // Street Name
            parameter.StreetName = "";
            if (spStreetName.SelectedItemPosition != 0 && listStreetName[spStreetName.SelectedItemPosition] != null)
                parameter.StreetName = listStreetName[spStreetName.SelectedItemPosition].Key;
            else
                isValid = false;

            // Block Number
            parameter.BlockNumber = txtBlockNumber.Text.Trim();

            // Resale Date
            if (spResaleDate.SelectedItemPosition == 0)
                isValid = false;
            else
                parameter.ResaleDateFrom = listResaleDate[spResaleDate.SelectedItemPosition].Key;

            // Position 4 has an empty Key, so ResaleDateFrom is "" and the exact unit number is
            // sent instead; the unit number is read for no other period.
            if (spResaleDate.SelectedItemPosition == 4)
            {
                parameter.UnitNo = txtExactUnitNo.Text.Trim();
            }

            return parameter;
        }

        void ResetData()
        {
            // Clears every spinner and text field; the estate spinner going back to position 0 is
            // handled by HDBEstate_ItemSelected like any other selection.
            spHDBEstate.SetSelection(0);
            spFlatType.SetSelection(0);
            spStreetName.SetSelection(0);
            spStoreyRange.SetSelection(0);
            spResaleDate.SetSelection(0);

            txtUnitStack.Text = "";
            txtBlockNumber.Text = "";
            txtExactUnitNo.Text = "";
            txtTransPriceMax.Text = "";
            txtTransPriceMin.Text = "";
        }

        #endregion

        #region Function

        protected override void GetFlatType()
        {
            // The flat type list is built once from FlatType.InitialObject; later calls only
            // attach a new adapter to the cached list.
            if (listFlatType == null)
            {
                listFlatType = FlatType.InitialObject.Select(x => new SelectListItem2
                {
                    Key = x.Code,
                    Text = x.Text,
                }).ToList();
                // Returns before the placeholder and adapter are added when the fragment is
                // detached.
                if (!IsAdded) return;
                listFlatType.Insert(0, new SelectListItem2 { Key = "", Text = GetString(Resource.String.select_one) });
            }

            var adapter = new Adapter_SelectListItem(Activity, listFlatType, spFlatType);
            spFlatType.Adapter = adapter;
            adapter.NotifyDataSetChanged();   
        }

        /// <summary>
        /// Estates are fetched once, through a file cache under the "rensavia.hdb.getestatename"
        /// key with the GetEstateName service call as source; a null result leaves only the
        /// placeholder.
        /// </summary>
        protected override async Task GetHDBEstate()
        {
            if (hdbEstate == null)
            {
                if (!IsAdded) return;
                hdbEstate = new List<SelectListItem2> { new SelectListItem2 { Key = "", Text = GetString(Resource.String.select_one) } };

                List<EstateName> propertyTypes = null;
                propertyTypes = await Helpers.FileHelper.GetDataFromCacheAsync(Context, 
                    "rensavia.hdb.getestatename", 
                    ServiceHelper.Service.GetEstateName());
                if (propertyTypes != null)
                {
                    hdbEstate.AddRange(propertyTypes.Select(x => new SelectListItem2
                    {
                        Key = x.Code,
                        Text = x.Name,
                    }).ToList());
                }
            }

            var adapter = new Adapter_SelectListItem(Activity, hdbEstate, spHDBEstate);
            spHDBEstate.Adapter = adapter;
            adapter.NotifyDataSetChanged();   
        }

        protected override void GetStreets()
        {
            if (listStreetName == null)
            {
                if (!IsAdded) return;
                listStreetName = new List<SelectListItem2> { new SelectListItem2 { Key = "", Text = GetString(Resource.String.select_hdbestate_name) } };
            }

            // A fresh adapter is kept in streetAdapter because GetStreetsByEstate later swaps data
            // into it with SetData; GetStreets must run before any street reload.
            streetAdapter = new Adapter_SelectListItem(Activity, listStreetName, spStreetName, false, GravityFlags.Left);
            spStreetName.Adapter = streetAdapter;
            streetAdapter.NotifyDataSetChanged();   
        }

        /// <summary>
        /// Hides the street spinner behind a progress bar while the list is rebuilt for the estate
        /// at position in hdbEstate, then shows it again.
        /// </summary>
        async void GetStreetsByEstate(int position)
        {
            progressStreetName.Visibility = ViewStates.Visible;
            spStreetName.Visibility = ViewStates.Gone;

            // The placeholder estate resets the street list to the single "select an estate"
            // prompt without a request.
            if (position == 0)
            {
                listStreetName = new List<SelectListItem2> { new SelectListItem2("", GetString(Resource.String.select_hdbestate_name)) };
                isException = false;
            }
            else
            {
                var key = hdbEstate[position].Key;

                // When offline, listStreetName keeps its previous contents, and those are pushed
                // to the adapter below.
                if (ServiceHelper.Service.NetworkAvailable(true))
                {
                    List<StreetName> propertyTypes = null;
                    var resultStreetName = await TaskHelper.GetResult(ServiceHelper.Service.GetStreetName(key));
                    isException = resultStreetName.IsException;

                    listStreetName = new List<SelectListItem2>();
                    listStreetName.Add(new SelectListItem2("", GetString(Resource.String.select_one)));

                    // On a failed request the list holds only the "select one" placeholder.
                    if (!isException)
                    {
                        propertyTypes = resultStreetName.GetResult<List<StreetName>>();
                        listStreetName.AddRange(propertyTypes.Select(x => new SelectListItem2
                        {
                             Key = x.Estatename,
                             Text = x.Estatename,
                        }).ToList());
                    }

                    

                    // The selection goes back to the placeholder because the previous position may
                    // not exist in the new list.
                    spStreetName.SetSelection(0);
                }
            }

            streetAdapter.SetData(listStreetName);
            spStreetName.Invalidate();

            progressStreetName.Visibility = ViewStates.Gone;
            spStreetName.Visibility = ViewStates.Visible;
        }

        void GetStoreyRange()
        {
            // Built once from StoreyRangeDropdownlist.InitialObject with a "select" placeholder at
            // index 0.
            if (listStoreyRange == null)
            {
                listStoreyRange = StoreyRangeDropdownlist.InitialObject.Select(x => new SelectListItem2
                {
                    Key = x.Code,
                    Text = x.Text,
                }).ToList();
                if (!IsAdded) return;
                listStoreyRange.Insert(0, new SelectListItem2 { Key = "", Text = GetString(Resource.String.select) });
            }

            var adapter = new Adapter_SelectListItem(Activity, listStoreyRange, spStoreyRange);
            spStoreyRange.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        void GetResaleDate()
        {
            
            if (listResaleDate == null)
            {
                // The period keys are dates computed once when the list is first built, formatted
                // as "dd-MMM-yyyy": index 1 is six months before that moment, index 2 twelve
                // months and index 3 twenty-four. Because the list is cached, those dates do not
                // move while the instance is reused. Index 0's "0" is never sent, since position 0
                // fails validation.
                listResaleDate = new List<SelectListItem2>
                {
                    new SelectListItem2{Key = "0", Text = GetString(Resource.String.select)},
                    new SelectListItem2{Key = DateTime.Now.AddMonths(-6).ToString("dd-MMM-yyyy"), Text = "Last 6 months"},
                    new SelectListItem2{Key = DateTime.Now.AddMonths(-12).ToString("dd-MMM-yyyy"), Text = "Last 12 months"},
                    new SelectListItem2{Key = DateTime.Now.AddMonths(-24).ToString("dd-MMM-yyyy"), Text = "Last 24 months"},
                    new SelectListItem2{Key = "", Text = "More than 3 years"}
                };

                if (!IsAdded) return;
            }

            var adapter = new Adapter_SelectListItem(Activity, listResaleDate, spResaleDate);
            spResaleDate.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// The order matters: estates are awaited before GetStreets creates the street adapter, and
        /// the buttons are enabled only after the form is shown. Storey range and resale period are
        /// filled last, from local data.
        /// </summary>
        protected override async void InitUI()
        {
            ShowLoading();

            if (ServiceHelper.Service.NetworkAvailable(false))
            {
                    GetFlatType();
                    await GetHDBEstate();
                    GetStreets();

                    HideLoading();

                    btnSearchNow.Enabled = true;
                    btnReset.Enabled = true;
                    btnSearchNow.Clickable = true;
                    btnReset.Clickable = true;

                    GetStoreyRange();
                    GetResaleDate();
            }
            else
            {
                // Without a network the form stays hidden and the reload option leads back here
                // through ReLoadPage.
                ShowReload();
            }
        }

        protected override void CreateTitle<T>(T view)
        {
            // The title bar is built into layoutTitle with the "filter by" text centred.
            new Common.Title(this, view, Resource.Id.layoutTitle, true, true, true, 0, 0, 
                GetString(Resource.String.filter_by), false, GravityFlags.Center);
        }

        #endregion
    }
}

/*
 * Shows the listings a PropertySearchLoader finds for a ListingRequest2, or the one listing of an
 * id, in a full-screen dialog that fetches ten at a time. InitUI runs from OnActivityCreated,
 * builds the loader and Adapter_PropertySearchResult over the same Models list, and loads the
 * first page. Scrolling to the end or tapping reload fetches more through ScrollingLoadMore and
 * LoadMoreItemsAsync, which first checks the network. The hide flags pass to the adapter and to
 * the detail dialog a tapped row opens, and detailIsShowing keeps a second one from opening.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Core.App.Domain;
using Shared.Helper;
using Shared.Models.PropertySearch;
using Shared.UIControls;

namespace App.Droid.Modules.PropertySearch
{
    /// <summary>
    ///     The listings that meet the search's criteria (or the one listing of an id), page by page as the list is
    ///     scrolled to its end; a row opens the listing's detail.
    /// </summary>
    public class Frag_PropertySearch_DialogResult : BasePropertySearchResult
    {
        /// <summary>
        /// Passed both to the loader's constructor and to each LoadMoreItemsAsync call, so every
        /// request asks for 10 rows.
        /// </summary>
        private const int PageSize = 10;

        private ListingRequest2 request;
        private string id;
        /// <summary>
        /// isSale and isHDB go only to the loader; hideLandArea and hideLandRate go only to the
        /// detail dialog, not to the rows.
        /// </summary>
        private bool hideBed, hideBath, isSale, isHDB, hidePrice, hideFloorArea, hideFloorRate, hideLandArea, hideLandRate, hideTenure;

        private View view;
        private ListView listViewResult;
        private View progressFooter;
        private TextView txtNoRecord;
        private PropertySearchLoader itemLoader;
        private Adapter_PropertySearchResult listviewAdapter;
        /// <summary>
        /// Set when a detail dialog opens and cleared by the callback it is given, so quick taps
        /// open just one.
        /// </summary>
        private bool detailIsShowing;

        public static Frag_PropertySearch_DialogResult NewInstance(ListingRequest2 request, string id, bool hideBed, bool hideBath, bool isSale, bool isHDB,
            bool hidePrice, bool hideFloorArea, bool hideFloorRate, bool hideLandArea, bool hideLandRate, bool hideTenure)
        {
            // The values live only on the instance, not in Arguments, so a fragment the system
            // recreates gets none of them.
            return new Frag_PropertySearch_DialogResult
            {
                Arguments = new Bundle(),
                request = request,
                id = id,
                hideBed = hideBed,
                hideBath = hideBath,
                isSale = isSale,
                isHDB = isHDB,
                hidePrice = hidePrice,
                hideFloorArea = hideFloorArea,
                hideFloorRate = hideFloorRate,
                hideLandArea = hideLandArea,
                hideLandRate = hideLandRate,
                hideTenure = hideTenure,
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With the no-frame style and the no-title theme, the dialog fills the screen with no
            // window title.
            SetStyle(StyleNoFrame, Android.Resource.Style.ThemeNoTitleBar);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.PropertySearch_Dialog_Result, null);
            // Window features must be asked for before the dialog's content is set, which happens
            // after OnCreateView returns.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            listViewResult = HelperControll.FindListView(view, Resource.Id.listview_result);
            txtNoRecord = HelperControll.FindTextView(view, Resource.Id.txtNoRecord);
            // Stays hidden until a load returns no rows at all.
            txtNoRecord.Visibility = ViewStates.Gone;

            progressFooter = inflater.Inflate(Resource.Layout.Progressbar_Footer, null, false);
            listViewResult.AddFooterView(progressFooter);
            loading = new Loading(progressFooter);
            loading.ReLoadEvent += ReLoad_Click;

            listViewResult.Scroll += KeepScrollingInfinitely;
            listViewResult.ItemClick += Item_Click;

            CreatedTitle(view);
            return view;
        }

        /// <summary>
        /// InitUI waits for this point because the adapter needs Activity.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            InitUI();
        }

        protected override void CreatedTitle<T>(T view)
        {
            title = new Title(this, view, Resource.Id.titles_fragment_result, true, true, false,
                Resource.Drawable.header_back_button, 0, GetString(Resource.String.property_search_result), false);
            title.ButtonLeftClick += (s, a) =>
            {
                Dismiss();
            };
        }

        protected override async void InitUI()
        {
            itemLoader = new PropertySearchLoader(request, id, isHDB, isSale, PageSize);
            listviewAdapter = new Adapter_PropertySearchResult(Activity, itemLoader, hideBed, hideBath, hidePrice, hideFloorArea, hideFloorRate, hideTenure);
            listViewResult.Adapter = listviewAdapter;
            await LoadMoreItemsAsync();
        }

        protected override void ReLoad_Click<T>(object sender, T e)
        {
            // Loading and the list are touched on the UI thread.
            Activity.RunOnUiThread(() =>
            {
                // The page number goes back by one only after a failed load, so the same page is
                // asked for again; at zero it stays zero.
                if (itemLoader.IsException && itemLoader.CurrentPageNumber > 0)
                    itemLoader.CurrentPageNumber--; //substract 1 to reload

                itemLoader.IsBusy = false;

                ScrollingLoadMore(true);
            });
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            // Scroll events can arrive before OnActivityCreated has made the loader; they are
            // ignored then.
            if (itemLoader == null)
            {
                return;
            }
            Activity.RunOnUiThread(() =>
            {
                // Loads when the last visible row reaches the end, footer included: first 0, 10
                // visible, 10 in total gives 10 >= 10.
                ScrollingLoadMore(args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount);
            });
        }

        private async void ScrollingLoadMore(bool mustLoadMore)
        {
            if (mustLoadMore && itemLoader.CanLoadMoreItems && !itemLoader.IsBusy)
            {
                await LoadMoreItemsAsync();
            }
        }

        private async Task LoadMoreItemsAsync()
        {
            loading.Show();

            // With no network nothing is asked and the footer offers a reload; the loader's page
            // number is left as it was.
            if (!ServiceHelper.Service.NetworkAvailable(false))
            {
                loading.ShowReload();
                return;
            }

            await itemLoader.LoadMoreItemsAsync(PageSize);
            // The dialog may have closed during the load; then no view or resource is touched.
            if (!IsAdded)
            {
                return;
            }

            if (itemLoader.IsException)
            {
                // IsBusy is left as the loader set it; ReLoad_Click clears it before trying again.
                loading.ShowError();
                return;
            }

            listviewAdapter.NotifyDataSetChanged();
            if (itemLoader.Models.Count == 0)
            {
                // The empty text depends on whether an id was searched; the footer handling below
                // still runs.
                txtNoRecord.Text = GetString(string.IsNullOrEmpty(id) ? Resource.String.property_search_noresult : Resource.String.property_search_noresult_id);
                txtNoRecord.Visibility = ViewStates.Visible;
            }
            // With an id the title names it; otherwise it shows the loader's Total.
            title.SetTitle(string.IsNullOrEmpty(id)
                ? string.Format(GetString(Resource.String.property_search_result_count), itemLoader.Total)
                : string.Format(GetString(Resource.String.property_search_result_id), id));

            // The footer comes out once no pages remain; otherwise only the loading row is hidden.
            if (!itemLoader.CanLoadMoreItems)
            {
                listViewResult.RemoveFooterView(progressFooter);
            }
            else
            {
                loading.Hide();
            }
        }

        protected override void Item_Click<T>(object sender, T e)
        {
            // Taps on the footer row, whose position equals Models.Count (10 for 10 rows), are
            // ignored, as are taps while a detail is open.
            if (detailIsShowing || e.Position >= itemLoader.Models.Count)
            {
                return;
            }
            detailIsShowing = true;
            var model = itemLoader.Models[e.Position];
            // The callback clears detailIsShowing when the detail dialog reports back, so the next
            // tap can open another.
            var detail = PropertySearch_DialogDetail.NewInstance(model.Item, hideBed, hideBath, (s, a) => { detailIsShowing = false; },
                hidePrice, hideFloorArea, hideFloorRate, hideLandArea, hideLandRate, hideTenure);
            detail.Show(FragmentManager.BeginTransaction(), "dialog_fragment_detail");
        }
    }

    /// <summary>
    ///     The rows of the result: a listing's name and street, price, size and rate, rooms, tenure, date and agent.
    /// </summary>
    public class Adapter_PropertySearchResult : BaseAdapter<PropertySearchModel>
    {
        private readonly Android.App.Activity context;
        private readonly PropertySearchLoader loader;
        /// <summary>
        /// The land area and land rate flags are not kept, since the rows show no land fields.
        /// </summary>
        private readonly bool hideBed, hideBath, hidePrice, hideFloorArea, hideFloorRate, hideTenure;

        public Adapter_PropertySearchResult(Android.App.Activity context, PropertySearchLoader loader, bool hideBed, bool hideBath,
            bool hidePrice, bool hideFloorArea, bool hideFloorRate, bool hideTenure)
        {
            this.context = context;
            this.loader = loader;
            this.hideBed = hideBed;
            this.hideBath = hideBath;
            this.hidePrice = hidePrice;
            this.hideFloorArea = hideFloorArea;
            this.hideFloorRate = hideFloorRate;
            this.hideTenure = hideTenure;
        }

        public override int Count
        {
            get { return loader.Models.Count; }
        }

        public override PropertySearchModel this[int position]
        {
            get { return loader.Models[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Rows are recycled, so every field, visibility included, is set again for each
            // position.
            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.PropertySearch_Result_ListView_Item, null);
            var model = loader.Models[position];

            HelperControll.FindTextView(view, Resource.Id.textview_projectname).Text = model.ProjectName;
            HelperControll.FindTextView(view, Resource.Id.textview_streetName).Text = model.NameStreet;
            HelperControll.FindTextView(view, Resource.Id.textview_propertytype).Text = model.PropertyType;
            SetText(view, Resource.Id.textview_askingprice, model.AskingPrice, hidePrice);
            // Only an empty string stays empty, and SetText then hides the view; "1200" becomes
            // "1200 sqft".
            SetText(view, Resource.Id.textview_floorarea, model.FloorOrLandArea == "" ? "" : model.FloorOrLandArea + " sqft", hideFloorArea);
            SetText(view, Resource.Id.textview_unitprice, model.FloorOrLandRate == "" ? "" : model.FloorOrLandRate + " psf", hideFloorRate);
            SetText(view, Resource.Id.textview_bedroom, model.BedRoom, hideBed);
            SetText(view, Resource.Id.textview_bathroom, model.BathRoom, hideBath);
            SetText(view, Resource.Id.textview_tenure, model.Tenure, hideTenure);
            HelperControll.FindTextView(view, Resource.Id.textview_listedondate).Text = model.ListedOnDate;
            HelperControll.FindTextView(view, Resource.Id.textview_marketbyagent).Text = model.MarketByAgent;
            HelperControll.FindTextView(view, Resource.Id.textview_companyName).Text = model.CompanyName;
            return view;
        }

        /// <summary>
        /// Visibility is set both ways, not only hidden, because a recycled row may still be Gone
        /// from an earlier item.
        /// </summary>
        private static void SetText(View view, int id, string text, bool hide)
        {
            var textView = HelperControll.FindTextView(view, id);
            textView.Text = text;
            // Hidden when the column is switched off or there is no text to show.
            textView.Visibility = hide || string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}

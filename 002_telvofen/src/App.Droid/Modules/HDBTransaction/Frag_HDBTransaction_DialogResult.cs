/*
 * Shows the HDB transactions that HBDTransactionLoader fetches for one HDBRequestUpdate, one page
 * at a time. InitUI loads the first page, and later pages come from the scroll handler or the
 * footer's reload, both through ScrollingLoadMore and LoadMoreItemsAsync. Adapter_HDBTransaction
 * reads rows straight from the loader's Models list, so every load that succeeds ends with
 * NotifyDataSetChanged. A RequireCaptcha answer opens a captcha dialog, and once the text is right
 * the loader is reset and the search runs again.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Core.App.Domain;
using Shared.Commons;
using Shared.Helper;
using Shared.Models.HDBTransaction;
using Shared.UIControls;

namespace App.Droid.Modules.HDBTransaction
{
    /// <summary>
    ///     The HDB resale transactions that meet the criteria of Frag_HDBTransaction, page by page (HBDTransactionLoader).
    ///     When the server holds the search for a captcha, Frag_ConfimCaptcha asks for it and the search goes on once it
    ///     is typed right.
    /// </summary>
    public class Frag_HDBTransaction_DialogResult : BaseHDBTransactionResult
    {
        private View view;
        /// <summary>
        /// Held only in this field, not in Arguments; RetainInstance in OnCreate keeps the
        /// instance, and so the request, across configuration changes.
        /// </summary>
        private HDBRequestUpdate request;
        private HBDTransactionLoader itemLoader;
        private Adapter_HDBTransaction listviewAdapter;
        private ListView listViewContent;
        private View progressFooter;

        public static Frag_HDBTransaction_DialogResult NewInstance(HDBRequestUpdate request)
        {
            // The request is kept on the instance rather than in the Bundle, so NewInstance is the
            // only way it gets in.
            var frag = new Frag_HDBTransaction_DialogResult { Arguments = new Bundle() };
            frag.request = request;
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this, a recreated fragment would have a null request and OnCreateView would
            // build its loader from null.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.HDBTransaction_Dialog_Result, container, false);

            // A new loader starts with no rows, so each time the view is built the list starts
            // again from the first page.
            itemLoader = new HBDTransactionLoader(request);
            listViewContent = view.FindListView(Resource.Id.listview_result);
            // The footer doubles as the loading row and the reload button (Loading), and it stays
            // at the end of the list until no pages remain.
            progressFooter = inflater.Inflate(Resource.Layout.Layout_Loading, null, false);
            listViewContent.AddFooterView(progressFooter);
            loading = new Loading(progressFooter);
            loading.ReLoadEvent += ReLoad_Click;
            listViewContent.Scroll += KeepScrollingInfinitely;

            CreatedTitle(view);
            InitUI();
            return view;
        }

        protected async override void InitUI()
        {
            listviewAdapter = new Adapter_HDBTransaction(Activity, itemLoader);
            listViewContent.Adapter = listviewAdapter;
            await LoadMoreItemsAsync();
        }

        protected override void ReLoad_Click<T>(object sender, T e)
        {
            // This steps the page number back by one only after a failed load with at least one
            // page counted, so the same page is asked for again; CurrentPageNumber never goes
            // below zero here.
            if (itemLoader.IsException && itemLoader.CurrentPageNumber > 0)
            {
                itemLoader.CurrentPageNumber--;
            }
            // Cleared so that the IsBusy guard in ScrollingLoadMore lets the retry through.
            itemLoader.IsBusy = false;
            ScrollingLoadMore(true);
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            // True when the last visible row reaches the end: with first 5, 10 visible and 15 in
            // total (footer included), 5 + 10 >= 15.
            bool loadMore = args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount;
            // Once as many rows are counted as the server's Total, scrolling never starts another
            // load.
            if (itemLoader.CurrentPageValue >= itemLoader.Total)
            {
                loadMore = false;
            }
            ScrollingLoadMore(loadMore);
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
            ShowLoading();
            await itemLoader.LoadMoreItemsAsync(itemLoader.PageSize);
            // The fragment may have been removed while the page loaded; GetString and the views
            // must not be touched then.
            if (!IsAdded)
            {
                return;
            }

            if (itemLoader.IsException)
            {
                // The loader's busy flag is cleared so that ReLoad_Click or scrolling can try
                // again.
                itemLoader.IsBusy = false;
                ShowError();
                return;
            }

            // The list and title are left as they were; only a right captcha leads to more rows.
            if (itemLoader.SearchStatus == HDBSearchStatus.RequireCaptcha)
            {
                await ConfirmCaptchaAsync();
                return;
            }

            listviewAdapter.NotifyDataSetChanged();
            title.SetTitle(string.Format(GetString(Resource.String.hdb_transactions_total), itemLoader.Total));
            // With no more pages the footer is taken out of the list for good; otherwise only its
            // spinner is hidden.
            if (!itemLoader.CanLoadMoreItems)
            {
                listViewContent.RemoveFooterView(progressFooter);
            }
            else
            {
                HideLoading();
            }
        }

        private async Task ConfirmCaptchaAsync()
        {
            // The captcha is fetched before the loading row is hidden, so the spinner covers the
            // wait.
            var captcha = await ServiceHelper.Service.GetCaptcha();
            HideLoading();

            var frag = new Frag_ConfimCaptcha(GetString(Resource.String.captcha_title), itemLoader.ErrorMessage, captcha);
            frag.Dismissed += Captcha_Dismissed;
            frag.Show(FragmentManager.BeginTransaction(), typeof(Frag_ConfimCaptcha).Name);
        }

        private async void Captcha_Dismissed(object sender, Commons.DialogEventArgs e)
        {
            // e.Data false means the captcha was not confirmed, and the whole result dialog
            // closes.
            if (!(bool)e.Data)
            {
                Dismiss();
                return;
            }

            // The answer is right only when e.Text is "True"; any other text fetches a new captcha
            // and shows the dialog again, and this repeats until it is right or cancelled.
            if (e.Text != bool.TrueString)
            {
                HomePage.ShowNotification(GetString(Resource.String.captcha_incorrect));
                ShowLoading();
                await ConfirmCaptchaAsync();
                return;
            }

            // the same search again: past its first page the loader no longer asks the server to check for a captcha
            itemLoader.Reset();
            await LoadMoreItemsAsync();
        }

        protected override void CreatedTitle<T>(T view)
        {
            title = new Title(this, view, Resource.Id.layoutTitle, true, false, false, Resource.Drawable.ic_back, 0,
                GetString(Resource.String.HDBTransaction), false);
            title.ButtonLeftClick += (s, e) => Dismiss();
        }
    }

    /// <summary>
    ///     The rows of Frag_HDBTransaction_DialogResult: block, street, model, stack, lease commencement year, storey
    ///     range, resale month and price of one HDBTransactionModel.
    /// </summary>
    public class Adapter_HDBTransaction : BaseAdapter
    {
        private readonly Activity context;
        private readonly HBDTransactionLoader itemLoader;

        public Adapter_HDBTransaction(Activity context, HBDTransactionLoader itemLoader)
        {
            this.context = context;
            this.itemLoader = itemLoader;
        }

        public override int Count
        {
            // Read live from the loader, so rows appear only after NotifyDataSetChanged.
            get { return itemLoader.Models.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The position stands in for the item; the rows themselves come from itemLoader.Models
            // in GetView.
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as it is, and every text is set again below, so nothing
            // from its last item stays.
            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.HDBTransaction_Result_ListView_Item, null);
            var item = itemLoader.Models[position];

            view.FindTextView(Resource.Id.txtCol1).Text = item.Column1;
            view.FindTextView(Resource.Id.txtCol2).Text = item.Column2;
            view.FindTextView(Resource.Id.txtCol3).Text = item.Column3;
            view.FindTextView(Resource.Id.txtCol4).Text = item.Column4;
            view.FindTextView(Resource.Id.txtCol5).Text = item.Column5;
            view.FindTextView(Resource.Id.txtCol6).Text = item.Column6;
            view.FindTextView(Resource.Id.txtCol7).Text = item.Column7;
            view.FindTextView(Resource.Id.txtCol8).Text = item.Column8;
            return view;
        }
    }
}

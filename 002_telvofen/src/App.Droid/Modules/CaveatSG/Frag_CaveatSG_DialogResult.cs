/*
 * Shows a caveat search result as an endless list. The loader is built from the request, the first
 * page is loaded in InitUI, and each later page is loaded when the list is scrolled to its end. A
 * footer shows progress, or the reload button after a failure, and is removed once every item is
 * loaded. The title shows the total count after each page.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Core.App.Domain;
using Shared.Models.CaveatSG;
using Shared.UIControls;

namespace App.Droid.Modules.CaveatSG
{
    /// <summary>
    ///     The caveats that meet the criteria of Frag_CaveatSG, page by page (CaveatSGLoader), their areas and rates in
    ///     the unit the search asked for.
    /// </summary>
    public class Frag_CaveatSG_DialogResult : BaseCaveatSGResult
    {
        private View view;
        private CaveatRequest2 request;
        private CaveatSGLoader itemLoader;
        private Adapter_CaveatSG listviewAdapter;
        private ListView listViewContent;
        private View progressFooter;

        public static Frag_CaveatSG_DialogResult NewInstance(CaveatRequest2 request)
        {
            var frag = new Frag_CaveatSG_DialogResult { Arguments = new Bundle() };
            frag.request = request;
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The request is held only on the instance, not in Arguments, so the retained instance
            // is what keeps it across a configuration change.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.CaveatSG_Dialog_Result, container, false);

            // A new loader is built each time the view is created, so a rebuilt view starts again
            // from the first page.
            itemLoader = new CaveatSGLoader(request, HelperCommons.IsPhone);
            view.FindTextView(Resource.Id.txtColType).Text = GetString(itemLoader.IsSqft ? Resource.String.button_sqft_text : Resource.String.button_sqm_text);

            listViewContent = view.FindListView(Resource.Id.listview_result);
            progressFooter = inflater.Inflate(Resource.Layout.Layout_Loading, null, false);
            // The footer is added before InitUI sets the adapter, which older Android versions
            // require.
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
            listviewAdapter = new Adapter_CaveatSG(Activity, itemLoader);
            listViewContent.Adapter = listviewAdapter;
            await LoadMoreItemsAsync();
        }

        /// <summary>
        /// After a failed load the page number steps back by one, for example from 3 to 2, so the
        /// same page is requested again. IsBusy is cleared so that ScrollingLoadMore lets the load
        /// through.
        /// </summary>
        protected override void ReLoad_Click<T>(object sender, T e)
        {
            if (itemLoader.IsException && itemLoader.CurrentPageNumber > 0)
            {
                itemLoader.CurrentPageNumber--;
            }
            itemLoader.IsBusy = false;
            ScrollingLoadMore(true);
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            // TotalItemCount includes the footer. Example: first 0, 8 visible, total 8 gives a
            // load.
            bool loadMore = args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount;
            // Nothing more is loaded once the loaded count reaches Total.
            if (itemLoader.CurrentPageValue >= itemLoader.Total)
            {
                loadMore = false;
            }
            ScrollingLoadMore(loadMore);
        }

        private async void ScrollingLoadMore(bool mustLoadMore)
        {
            // The IsBusy check keeps a second scroll event from starting a load that overlaps the
            // current one.
            if (mustLoadMore && itemLoader.CanLoadMoreItems && !itemLoader.IsBusy)
            {
                await LoadMoreItemsAsync();
            }
        }

        private async Task LoadMoreItemsAsync()
        {
            ShowLoading();
            await itemLoader.LoadMoreItemsAsync(itemLoader.PageSize);
            // The dialog may have been dismissed while the load was waiting, and GetString and the
            // views would then fail.
            if (!IsAdded)
            {
                return;
            }

            if (itemLoader.IsException)
            {
                // IsBusy is cleared so the reload button can start another attempt.
                itemLoader.IsBusy = false;
                ShowError();
                return;
            }

            listviewAdapter.NotifyDataSetChanged();
            title.SetTitle(string.Format(GetString(Resource.String.caveat_result_title), itemLoader.Total));
            // Once no more pages remain, the footer is removed so the progress no longer shows
            // under the last row.
            if (!itemLoader.CanLoadMoreItems)
            {
                listViewContent.RemoveFooterView(progressFooter);
            }
            else
            {
                HideLoading();
            }
        }

        protected override void CreatedTitle<T>(T view)
        {
            title = new Title(this, view, Resource.Id.titles_fragment_result, true, false, false, Resource.Drawable.ic_back, 0,
                GetString(Resource.String.CaveatSG), false);
            // The back button closes the dialog.
            title.ButtonLeftClick += (s, e) => Dismiss();
        }
    }
}

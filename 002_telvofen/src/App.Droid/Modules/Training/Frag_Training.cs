/*
 * Shows a paged list of training courses with infinite scrolling. TrainingLoader fetches the
 * pages, Adapter_Training renders them, and a footer view shows loading, reload or error states.
 * OnCreateView builds the list and footer and hooks up scrolling. OnActivityCreated then calls
 * InitUI, which loads the first page. Scrolling to the end loads further pages through
 * ScrollingLoadMore and LoadMoreItemsAsync, and the title shows the total after page one. A
 * successful course registration resets the loader and reloads from the start.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Shared.UIControls;
using App.Droid.Modules.Common;
using RENSAVIA.Shared.SQLEntites;
using Shared.Models;
using System;
using System.Threading.Tasks;
using Core.App.Domain;
using static Android.App.DatePickerDialog;
using Android.Graphics;
using Android.Content.PM;
using Android.Content;
using static Android.Views.View;
using Android.Animation;
using Shared.Helper;
using Shared.Models.Training;
using App.Droid.Helpers;

namespace App.Droid.Modules.Training
{
    public class Frag_Training : BaseTraining
    {
        private View view;
        private Loading loading;

        private TrainingLoader itemLoader;
        private Adapter_Training listviewAdapter;
        private ListView listViewContent;

        private Title title;
        private TranningRequest request;

        private View progressFooter;

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            SelectLeftMenu((int)Shared.Menu.MenuEnum.Training);
            HomePage.LastSelectedSection = (int)Shared.Menu.MenuEnum.Training;
            Activity.RequestedOrientation = ScreenOrientation.SensorPortrait;
            InitUI();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A retained fragment keeps its fields across configuration changes, so the view,
            // loader and adapter can be reused.
            RetainInstance = true;
        }

        public static Frag_Training NewInstance()
        {
            return new Frag_Training { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // A view kept from an earlier creation may still be attached to its old container and
            // has to be detached before it is returned again.
            if (view != null)
            {
                var parent = (ViewGroup)view.Parent;
                if (parent != null)
                    parent.RemoveView(view);
            }
            try
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                view = inflater.Inflate(Resource.Layout.Training, null);

            }
            catch { }

            listViewContent = view.FindListView(Resource.Id.listViewTraining);
            LayoutInflater footerInflater = (LayoutInflater)Activity.GetSystemService(Android.Content.Context.LayoutInflaterService);
            progressFooter = footerInflater.Inflate(Resource.Layout.ListViewFooterLoading, null, false);
            progressFooter.Visibility = ViewStates.Gone;
            listViewContent.AddFooterView(progressFooter);
            // Loading drives the footer's states. Its reload event retries the load through
            // ReLoad_Click.
            loading = new Loading(progressFooter);
            loading.ReLoadEvent += ReLoad_Click;
            listViewContent.Scroll += KeepScrollingInfinitely;

            request = new TranningRequest();
            CreateTitle(view);
            return view;
        }

        protected override void ReLoad_Click<T>(object sender, T e)
        {
            Activity.RunOnUiThread(() =>
            {
                if (itemLoader.IsException && itemLoader.CurrentPageNumber > 0)
                    itemLoader.CurrentPageNumber--; //substract 1 to reload

                // Clears the busy flag so the guard in ScrollingLoadMore lets the retry through.
                itemLoader.IsBusy = false;

                ScrollingLoadMore(true);
            });
        }

        private void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    // Loads when the last visible row reaches the end of the list. For example,
                    // first 5 plus 10 visible against 15 total loads more. Once every item is
                    // loaded, loading stops.
                    bool loadMore = args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount;
                    if (itemLoader.CurrentPageValue >= itemLoader.Total)
                    {
                        loadMore = false;
                    }

                    ScrollingLoadMore(loadMore);

                });
            }
            catch { }
        }

        private async void ScrollingLoadMore(bool mustLoadMore)
        {
            // A load starts only if one is wanted, the loader has more pages and no load is
            // running. If the network is down, the reload footer is shown instead.
            if (mustLoadMore && itemLoader.CanLoadMoreItems && !itemLoader.IsBusy)
            {
                if (!Shared.Helper.ServiceHelper.Service.NetworkAvailable(false))
                {
                    loading.ShowReload();
                    return;
                }

                await LoadMoreItemsAsync();
                // The total is known once the first page has arrived, so the title is set only
                // then.
                if (itemLoader.CurrentPageNumber == 1)
                {
                    UpdateTitle();
                }
            }
        }

        private async Task LoadMoreItemsAsync()
        {
            loading.Show();

            if (!Shared.Helper.ServiceHelper.Service.NetworkAvailable(false))
            {
                // The two-second delay keeps the loading state visible before the reload option
                // replaces it.
                await Task.Delay(2000);
                loading.ShowReload();
                return;
            }

            await itemLoader.LoadMoreItemsAsync(itemLoader.PageSize);

            if (!itemLoader.IsException)
            {
                if (listviewAdapter == null)
                {
                    listviewAdapter = new Adapter_Training(Activity, itemLoader);
                    listViewContent.Adapter = listviewAdapter;
                }

                listviewAdapter.NotifyDataSetChanged();
                listViewContent.InvalidateViews();

                // When everything is loaded, the footer is removed so no spinner remains.
                // Otherwise it is just hidden until the next load.
                if (itemLoader.Total == itemLoader.CurrentPageValue)
                {
                    listViewContent.RemoveFooterView(progressFooter);
                }
                else
                {
                    loading.Hide();
                }
            }
            else
            {
                await Task.Delay(2000);
                loading.ShowError();
            }
        }

        protected async override void InitUI()
        {
            // The loader and adapter are created only once and then reused. RegisterClick is
            // attached only when the adapter is created here.
            if (itemLoader == null)
            {
                itemLoader = new TrainingLoader(request);
            }

            if (listviewAdapter == null)
            {
                listviewAdapter = new Adapter_Training(Activity, itemLoader);
                listViewContent.Adapter = listviewAdapter;
                listviewAdapter.RegisterClick += RegisterCourse;
            }

            try
            {
                await LoadMoreItemsAsync();
            }
            catch { }
        }

        private void UpdateTitle()
        {
            if (title != null)
            {
                // N0 adds group separators and no decimals, so 1234 gives "1,234 Training(s)" in
                // cultures that use a comma.
                string text = "{0:N0} Training(s)";
                int total = 0;

                total = itemLoader.Total;

                title.SetTitle(string.Format(text, total));
            }
        }

        protected override void CreateTitle<T>(T view)
        {
            string titleText = GetString(Resource.String.TEXT_TITLE_TRAINING);
            title = new Title(this, view as View, Resource.Id.lnTitle_Training, true, true, true, 0, 0, titleText, false, GravityFlags.Center);
        }

        private void RegisterCourse(object sender, EventArgs e)
        {
            decimal courseId = 0;
            // The course id comes from the button's Tag. If it cannot be parsed, courseId stays 0.
            decimal.TryParse((sender as Button).Tag.ToString(), out courseId);

            Frag_Training_Register dialog = Frag_Training_Register.NewInstance(courseId);
            // After success, the loader and its items are cleared. The footer is removed and added
            // back so it appears exactly once, and InitUI reloads the first page. A message is
            // shown only when the dialog returned text.
            dialog.RegisterSuccess += (s, text) => {
                dialog.Dismiss();
                itemLoader.Reset();
                itemLoader.Models.Clear();
                listViewContent.RemoveFooterView(progressFooter);
                listViewContent.AddFooterView(progressFooter);
                InitUI();
                
                if (!string.IsNullOrEmpty(text))
                {
                    HomePage.ShowNotification(text);
                }
            };
            var ft = FragmentManager.BeginTransaction();
            dialog.Show(ft, "trainging_register");
        }

    }
}

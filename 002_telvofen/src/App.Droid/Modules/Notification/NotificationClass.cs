using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using RENSAVIA.ChatProject.Core;
using Shared.Helper;
using Shared.Models.NotificationMessage;

namespace App.Droid.Modules.Notification
{
    /// <summary>
    ///     The user's notifications (left menu item NotificationUnRead, Home's bell, the push's system notification):
    ///     newest first, the read ones grey (Adapter_Notification); a row opens its detail (Notification_Detail) and is
    ///     read from then on, on the phone and at the server.
    /// </summary>
    [Activity(Label = "@string/Notification", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NotificationClass : FragmentActivity
    {
        private List<NotificationModel> items = new List<NotificationModel>();
        private Adapter_Notification adapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Notification);

            // The adapter starts on the same empty list that ItemClick indexes into.
            adapter = new Adapter_Notification(this, items);
            var listView = FindViewById<ListView>(Resource.Id.listview);
            listView.Adapter = adapter;
            // Reads the field when clicked, so after the load it indexes the new list, the same
            // one the adapter shows.
            listView.ItemClick += (s, e) => OpenDetail(items[e.Position]);

            new NotificationHelper<List<NotificationModel>>().GetNotification(this, (s, result) =>
            {
                // The field and the adapter must point at the same list, or click positions would
                // index a different list from the rows on screen.
                items = result;
                adapter.SetData(items);
            }, FindViewById<ProgressBar>(Resource.Id.progressLoading));
        }

        protected override void OnPause()
        {
            base.OnPause();
            // the unread count on Home and in the left menu
            if (HomePage.LeftMenu != null)
            {
                HomePage.UpdateLeftMenu();
            }
        }

        /// <summary>
        /// The detail opens first. An unread item is greyed at once, then marked read at the
        /// server, then the push record is updated, in that order.
        /// </summary>
        private async void OpenDetail(NotificationModel model)
        {
            Notification_Detail.NewInstance(model).Show(SupportFragmentManager, typeof(Notification_Detail).Name);
            if (model.IsRead)
            {
                return;
            }

            model.IsRead = true;
            // The flag is set on Entity too, because Entity is what UpdateAsync sends.
            model.Entity.IsRead = true;
            adapter.NotifyDataSetChanged();
            await TaskHelper.Get(ServiceHelper.NotificationService.UpdateAsync(model.Entity));
            await TaskHelper.Get(ServiceHelper.Service.PushNotifyInsertUpdateMessageAsync(model.Id, model.UserName, AppsID.Training.ToString()));
        }
    }
}

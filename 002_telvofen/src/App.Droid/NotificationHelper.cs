using Android.Content;
using System;
using Android.Widget;
using System.Collections.Generic;
using Shared.Models;
using Shared.UIControls;
using System.Threading.Tasks;
using RENSAVIA.Shared.SQLEntites;
using System.Linq;
using Android.OS;
using Shared.Helper;
using Shared.Models.NotificationMessage;
using App.Droid.Helpers;
using Android.Support.V4.App;
using Android.Views;
using RENSAVIA.ChatProject.Core;

namespace App.Droid
{
    /// <summary>
    /// Runs notification work on an Android AsyncTask and returns results through events.
    /// OnPostExecute raises them on the UI thread.
    /// </summary>
    public class NotificationHelper<T>
    {
        private Context context;
        private ProgressBar dialog;

        private event EventHandler<object> eLoop;
        private event EventHandler<int> eWait;

        private event EventHandler<T> ActionWait;

        /// <summary>
        /// Loads the user's whole stored list. The Type passed to Execute is what picks the list
        /// branch in RunInBackground. This replaces eLoop, while AsyncTask adds to it.
        /// </summary>
        public void GetNotification(Context ctx, EventHandler<T> eventWait, ProgressBar loading)
        {
            context = ctx;
            dialog = loading;

            eLoop = new EventHandler<object>(GetNotificationEvent);
            ActionWait = eventWait;

            new NotificationAsyncTask(context, eLoop, dialog).Execute(typeof(List<NotificationModel>));
        }

        private void GetNotificationEvent(object sender, object result)
        {
            // Only a T goes on to the caller. The false from a failed run and a null list from the
            // store are dropped, so the caller hears nothing.
            if (result != null && result is T)
            {
                ActionWait?.Invoke(null, (T)result);
            }
        }

        /// <summary>
        /// Reports the unread count. Each call adds ActionEventWait to eLoop with +=, so a second
        /// call makes every result fire it twice.
        /// </summary>
        public void AsyncTask(Context ctx, EventHandler<int> eventWait)
        {
            context = ctx;
            eWait = eventWait;

            eLoop += new EventHandler<object>(ActionEventWait);
            new NotificationAsyncTask(context, eLoop).Execute();
        }

        /// <summary>
        /// NotificationNumber has already been set by the background run. A true result means the
        /// API was asked, so another run starts. The loop ends on the first run that returns false.
        /// </summary>
        private void ActionEventWait(object sender, object result)
        {
            eWait?.Invoke(null, User.CurrentUser.NotificationNumber);

            if ((bool)result)
            {
                new NotificationAsyncTask(context, eLoop).Execute();
            }
        }

        private class NotificationAsyncTask : Android.OS.AsyncTask<object, Java.Lang.Void, object>
        {
            private EventHandler<object> EventWait;
            private Context context;
            private ProgressBar prLoading;

            public NotificationAsyncTask(Context ctx, EventHandler<object> eWait, ProgressBar loading)
            {
                context = ctx;
                EventWait = eWait;
                prLoading = loading;
            }

            public NotificationAsyncTask(Context ctx, EventHandler<object> eWait) : this(ctx, eWait, null)
            {
            }

            protected override void OnPreExecute()
            {
                if (prLoading != null)
                    prLoading.Visibility = ViewStates.Visible;
            }

            /// <summary>
            /// Runs off the UI thread, so it can block on .Result. Any exception gives false.
            /// </summary>
            protected override object RunInBackground(params object[] @params)
            {
                try
                {
                    if (@params != null && @params.Length > 0)
                    {
                        Type t = @params[0] as Type;
                        // Only this exact Type selects list mode. Any other parameter, or none,
                        // takes the unread-count path.
                        if (t == typeof(List<NotificationModel>))
                            return GetNotification().Result;
                    }

                    if (!User.IsMustGetNotification(context))
                    {
                        return GetNotificationFromLocal(false).Result;
                    }

                    // The flag is cleared before the API update. If that update throws, the catch
                    // returns false and the flag stays cleared.
                    User.SetUpdateNotification(context, false);
                    return GetNotificationFromLocal(true).Result;
                }
                catch (Exception ex) { }

                return false;
            }

            /// <summary>
            /// result is a list, null, or a bool, depending on the mode and on failure.
            /// </summary>
            protected override void OnPostExecute(object result)
            {
                if (prLoading != null)
                    prLoading.Visibility = ViewStates.Gone;

                EventWait?.Invoke(null, result);
            }

            /// <summary>
            /// The flag is read before the user is loaded. The API sync runs only when the flag is
            /// set. The list is newest first by TimeRequest. Returns null when the store gives
            /// null.
            /// </summary>
            private async Task<List<NotificationModel>> GetNotification()
            {
                bool isMustGet = false;
                if (User.IsMustGetNotification(context))
                    isMustGet = true;

                if (!User.IsLogin)
                {
                    User.GetUser(context);
                }

                if (isMustGet)
                    await UpdateNotificationFromAPI();

                var entity = await TaskHelper.Get(ServiceHelper.NotificationService.GetAllAsync(User.CurrentUser.Login.Username));
                if (entity != null)
                    return entity.Select(x => new NotificationModel(x)).OrderByDescending(x => x.TimeRequest).ToList();

                return null;
            }

            /// <summary>
            /// The count comes from the store before any API rows are added. The returned isGetAPI
            /// drives the loop in ActionEventWait.
            /// </summary>
            private async Task<bool> GetNotificationFromLocal(bool isGetAPI)
            {
                int numberNotRead = await TaskHelper.Get(ServiceHelper.NotificationService.GetItemNotReadAsync(User.CurrentUser.Login.Username));
                User.CurrentUser.NotificationNumber = numberNotRead;
                if (!isGetAPI)
                    return isGetAPI;

                await TaskHelper.Get(UpdateNotificationFromAPI());
                return isGetAPI;
            }

            /// <summary>
            /// With no stored row, everything is fetched. Otherwise only rows from the CreateDate
            /// of the highest-Id row are fetched. A CreateDate that fails to parse leaves messages
            /// empty, so nothing is fetched.
            /// </summary>
            private async Task UpdateNotificationFromAPI()
            {
                Helpers.AppLog.Log("start get notification");

                List<Core.App.Domain.PushNotifySelectResponse> messages = new List<Core.App.Domain.PushNotifySelectResponse>();
                var lastMsg = await TaskHelper.Get(ServiceHelper.NotificationService.GetLastRow(User.CurrentUser.Login.Username));
                if (lastMsg == null)
                {
                    messages = await TaskHelper.Get(ServiceHelper.Service.PushNotifyGetAllMessageAsync(User.CurrentUser.Login.Username, AppsID.Training.ToString()));
                }
                else
                {
                    DateTime dt;
                    // This must match the format written into CreateDate below.
                    if (DateTime.TryParseExact(lastMsg.CreateDate, "dd-MM-yyyy HH:mm:ss", Commons.CultureInfo, System.Globalization.DateTimeStyles.None, out dt))
                    {
                        messages = await TaskHelper.Get(ServiceHelper.Service.PushNotifyGetAllMessageAsync(User.CurrentUser.Login.Username, AppsID.Training.ToString(), dt));
                    }
                }

                if (messages != null && messages.Count > 0)
                {
                    AppLog.Log(messages.Count);
                    List<NotificationEntity> list = new List<NotificationEntity>();
                    int id = ServiceHelper.NotificationService.GetNewId();

                    foreach (var item in messages)
                    {
                        id = id + 1;
                        // The server Id is the local key. Rows already stored are skipped so the
                        // insert does not repeat a key.
                        var notice = ServiceHelper.NotificationService.GetById((int)item.Id);
                        if (notice == null)
                        {
                            // A missing RequestTime is stored as the device's current time.
                            var entity = new NotificationEntity
                            {
                                CreateDate = item.RequestTime == null ? DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss", Commons.CultureInfo) : item.RequestTime.Value.ToString("dd-MM-yyyy HH:mm:ss", Commons.CultureInfo),
                                Id = (int)item.Id,
                                IsRead = item.IsSend,
                                Text = item.MessageText,
                                Title = item.DisplayNameReceived,
                                UserName = User.CurrentUser.Login.Username
                            };

                            list.Add(entity);
                        }
                    }

                    await TaskHelper.Get(ServiceHelper.NotificationService.InsertAllAsync(list));
                }
            }
        }
    }
}

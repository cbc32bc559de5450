/*
 * Handles an incoming push message. It reads the message and alert text from the bundle and builds
 * an intent for NotificationClass that carries the title, the message and a timestamp. It then
 * shows a system notification and broadcasts a push action scoped to the training app id. Last, it
 * opens a dialog unless the app is recorded as closed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.OS;
using App.Droid.Modules.Notification;
using RENSAVIA.Shared.SQLEntites;
using Shared.Models;
using Shared.Helper;

using Core.App.Domain;
using Core.App.Service;
using App.Droid.Helpers;
using Android.Util;
using RENSAVIA.ChatProject.Core;

namespace App.Droid.BackgroundServices
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class MyGcmListenerService : GcmListenerService
    {
        public override void OnMessageReceived(string from, Bundle data)
        {

            var msg = data.GetString("msg");
            var title = data.GetString("alert");
            var badge = data.GetInt("badge");
            var sound = data.GetString("sound");



            Type calledClass = typeof(App.Droid.Modules.Notification.NotificationClass);

            var intent = new Intent(this, calledClass);
            intent.AddFlags(ActivityFlags.MultipleTask);
            intent.PutExtra("notification.isfromnotification", true);

            // A null title or message becomes an empty string. The time is UTC shifted by eight
            // hours, so 14:30 UTC is written as 22:30 in dd-MM-yyyy HH:mm:ss form.
            var listPosition = new string[] { title ?? "", msg ?? "", DateTime.UtcNow.AddHours(8).ToString("dd-MM-yyyy HH:mm:ss") };

            intent.PutStringArrayListExtra("arraystring", listPosition);

           
            HelperCommons.ShowNotification(title, msg, this, intent, calledClass);
            // The action name ends with AppsID.Training, so only receivers registered for this
            // app's exact action string get the broadcast.
            this.SendBroadcast(new Intent($"com.ase.pushmessage.{AppsID.Training}"));

            // The dialog needs a running UI, so it is skipped when HelperCommons.AppOpened says
            // the app is closed.
            if (HelperCommons.AppOpened != OpenScreen.AppClosed)
            {
                AtlerGlobal.CreateDialog(0, Application.Context);
            }
        }
       
    }
}

/*
 * When the instance id token is refreshed, RegistrationIntentService is started. On its worker
 * thread the service fetches a GCM token, sends it to the chat server and subscribes it to the
 * global topic. The token fetch runs under one static lock. Failures in the fetch are logged as
 * warnings. A failed server save is logged separately and does not stop the subscription.
 */
using System;
using Android.Util;
using Android.App;
using Android.Gms.Gcm;
using Android.Gms.Iid;
using Android.Content;
using RENSAVIA.ChatProject.Core;
using RENSAVIA.ChatProject.Client.SignalRClients;
using Shared.Helper;
using Shared.Models;
using App.Droid.Helpers;
using Xamarin;

namespace App.Droid.BackgroundServices
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]
    class RENSAVIAInstanceIDListenerService : InstanceIDListenerService
    {
        public override void OnTokenRefresh()
        {
            var intent = new Intent(this, typeof(RegistrationIntentService));
            StartService(intent);
        }
    }

    [Service(Exported = false)]
    class RegistrationIntentService : IntentService
    {
        /// <summary>
        /// Created lazily on the first send and reused by later sends handled by the same service
        /// instance.
        /// </summary>
        private IChatServices _service;

        public RegistrationIntentService() : base("RegistrationIntentService")
        {

        }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                string SenderId = "YOUR_GCM_SENDER_ID";
                string _scope = "GCM";

                Log.Debug("RegistrationIntentService", "Calling InstanceID.GetToken");
                // The lock is static, so overlapping token requests within the process run one at
                // a time.
                lock (locker)
                {
                    var instanceID = InstanceID.GetInstance(this);
                    var token = instanceID.GetToken(SenderId, _scope, null);

                    Log.Debug("RegistrationIntentService", "GCM Registration Token received");
                    // SendRegistrationToAppServer is async void, so it returns at its first await.
                    // Subscribe then runs without waiting for the server result. Exceptions after
                    // that await are not seen by this catch.
                    SendRegistrationToAppServer(token);
                    Subscribe(token);
                }
            }
            catch (Exception ex)
            {
                Log.Debug("RegistrationIntentService", "Failed to get a registration token:" + ex.Message);
                XamarinLog.Logger.LogException(new Exception("Failed to get a registration token:" + ex.Message), Insights.Severity.Warning);
            }
        }

        private async void SendRegistrationToAppServer(string token)
        {
            if (_service == null)
                _service = new ChatServices(RENSAVIAService.SignalRBaseURL, "RENSAVIA.ChatHub", DeviceOS.Android, null, AppsID.Training);

            // Starts as true and turns false either when the server call reports false or when it
            // throws. Either way a warning is logged below.
            bool saved = true;
            try
            {
                var model = new RegisterDeviceModel(token, DeviceOS.Android, AppsID.Training);
                model.DeviceID = HelperCommons.GetDeviceID(ApplicationContext);
                model.DeviceBrand = HelperCommons.GetDeviceName();
                saved = await TaskHelper.Get(_service.CreateOrUpdateDevice(model), false, 3000);
                // The token is stored locally only after the server accepted it.
                if (saved)
                    User.SaveToken(token, ApplicationContext);
            }
            catch (Exception ex)
            {
                Log.Debug("RegistrationIntentService", "save token fail:" + ex.Message.ToString());
                saved = false;
            }

            Log.Debug("RegistrationIntentService", "save token:" + saved.ToString());
            if (!saved)
            {
                XamarinLog.Logger.LogException(new Exception("Save token fail"), Insights.Severity.Warning);
            }

        }

        void Subscribe(string token)
        {
            var pubSub = GcmPubSub.GetInstance(this);
            // Subscribes this token to the "/topics/global" topic so that messages sent to that
            // topic reach the device.
            pubSub.Subscribe(token, "/topics/global", null);
        }

        private static object locker = new object();
    }
}

// Stand-in for the Android system around the app (ActivityManager, WindowManager, NotificationManager, the camera
// and gallery apps, GCM): which activities are on the stack, which dialogs and toasts are shown, what the device
// gives (data folder, picture, location, push token). Not part of Android's API: stubs/Device drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Device")]

namespace Android.StandIn
{
    /// <summary>
    /// Keeps the simulated device's state in static lists: activities, dialogs, toasts, outside
    /// intents, notifications and picture requests. The device's reads and commands go through
    /// UiLoop.Run, and the app's toasts, notifications and activity openings are posted to the same
    /// loop. Launch finishes what an earlier run left and opens the launcher activity. Open and
    /// Finish make the lifecycle calls. Open, Finish, ShowDialog and HideDialog each request a
    /// layout pass, and layoutPending merges several requests into one. Intents naming an activity
    /// open it, camera and gallery requests wait for Photo, and every other intent is only recorded
    /// for TakeOutsideIntents.
    /// </summary>
    public static class Phone
    {
        static readonly List<Activity> activities = new List<Activity>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<string> outside = new List<string>();
        static readonly SortedDictionary<int, Notification> notifications = new SortedDictionary<int, Notification>();
        static readonly List<PictureRequest> pictureRequests = new List<PictureRequest>();
        static string dataDir;
        static string androidId;
        static bool layoutPending;
        static int layoutRounds;

        sealed class PictureRequest
        {
            public Android.Support.V4.App.Fragment Fragment;
            public int RequestCode;
            public Intent Intent;
        }

        /// <summary>The app's data folder: preferences, databases (HOME points here, so SpecialFolder.Personal is its Documents).</summary>
        public static string DataDir
        {
            get
            {
                if (dataDir == null)
                {
                    DataDir = Path.Combine(Path.GetTempPath(), "rensavia-phone");
                }
                return dataDir;
            }
            set
            {
                dataDir = Path.GetFullPath(value);
                Directory.CreateDirectory(Path.Combine(dataDir, "Documents"));
                System.Environment.SetEnvironmentVariable("HOME", dataDir);
                System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", null);
                androidId = null;
            }
        }

        /// <summary>
        /// The screen is fixed at 720 by 1280 pixels at density 2 in this stub, where Android
        /// reports the real display's metrics.
        /// </summary>
        internal static int ScreenWidth { get { return 720; } }

        internal static int ScreenHeight { get { return 1280; } }

        internal static float Density { get { return 2f; } }

        /// <summary>Where the device is (Singapore's centre unless the device says otherwise).</summary>
        public static double Latitude { get; set; } = 1.2903;

        public static double Longitude { get; set; } = 103.8520;

        /// <summary>The push token the device's GCM answers with.</summary>
        public static string GcmToken { get; set; } = "gcm-" + Guid.NewGuid().ToString("N");

        /// <summary>Settings.Secure.AndroidId: made once for a data folder and kept in it.</summary>
        internal static string AndroidId
        {
            get
            {
                if (androidId == null)
                {
                    var file = Path.Combine(DataDir, "android_id");
                    if (!File.Exists(file))
                    {
                        File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                    }
                    androidId = File.ReadAllText(file).Trim();
                }
                return androidId;
            }
        }

        static XElement manifest;

        static XElement Manifest
        {
            get
            {
                if (manifest == null)
                {
                    var file = new[] { "AndroidManifest.xml", Path.Combine("Properties", "AndroidManifest.xml") }
                        .Select(f => Path.Combine(AppContext.BaseDirectory, f)).FirstOrDefault(File.Exists);
                    manifest = file != null ? XDocument.Load(file).Root : new XElement("manifest");
                }
                return manifest;
            }
        }

        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        internal static string PackageName { get { return (string)Manifest.Attribute("package") ?? "app.droid"; } }

        internal static string VersionName { get { return (string)Manifest.Attribute(XName.Get("versionName", AndroidNs)) ?? "1.0"; } }

        internal static int VersionCode { get { return (int?)Manifest.Attribute(XName.Get("versionCode", AndroidNs)) ?? 1; } }

        // what the device reads

        internal static Activity Top { get { return UiLoop.Run(() => activities.LastOrDefault()); } }

        internal static IList<Dialog> Dialogs { get { return UiLoop.Run(() => dialogs.ToList()); } }

        internal static IList<Notification> Notifications { get { return UiLoop.Run(() => notifications.Values.ToList()); } }

        /// <summary>The toasts shown since the last call.</summary>
        internal static IList<string> TakeToasts()
        {
            return UiLoop.Run(() => { var shown = toasts.ToList(); toasts.Clear(); return shown; });
        }

        /// <summary>What the app asked other apps to do (dial, SMS, mail, browse) since the last call.</summary>
        internal static IList<string> TakeOutsideIntents()
        {
            return UiLoop.Run(() => { var asked = outside.ToList(); outside.Clear(); return asked; });
        }

        // what the device does

        /// <summary>Starts the app with its launcher activity; what an earlier start left on the screen goes first.</summary>
        internal static void Launch(Type activityType)
        {
            AppResources.AppAssembly = activityType.Assembly;
            HttpWatch.Start();
            UiLoop.Run(() =>
            {
                foreach (var activity in activities.ToList())
                {
                    Finish(activity);
                }
                dialogs.Clear();
                toasts.Clear();
                outside.Clear();
                notifications.Clear();
                pictureRequests.Clear();
                StartActivity(Application.Context, new Intent(Application.Context, activityType), -1, null);
            });
        }

        /// <summary>Back: the top dialog is cancelled, else the top activity hears OnBackPressed.</summary>
        internal static void Back()
        {
            UiLoop.Run(() =>
            {
                var dialog = dialogs.LastOrDefault();
                if (dialog != null)
                {
                    dialog.Back();
                    return;
                }
                var top = activities.LastOrDefault();
                if (top != null)
                {
                    top.OnBackPressed();
                }
            });
        }

        /// <summary>The picture the camera takes or the gallery gives: answers the app's request, or the next one.</summary>
        internal static string Picture { get; private set; }

        internal static void Photo(string path)
        {
            Picture = Path.GetFullPath(path);
            UiLoop.Run(AnswerPictureRequests);
        }

        /// <summary>A push from GCM: the app's GcmListenerService hears it on a worker thread.</summary>
        internal static void Push(string title, string message)
        {
            var type = AppTypes().FirstOrDefault(t => typeof(Android.Gms.Gcm.GcmListenerService).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null)
            {
                throw new InvalidOperationException("the app has no GcmListenerService");
            }
            var data = new Bundle();
            data.Put("alert", title);
            data.Put("msg", message);
            var service = (Android.Gms.Gcm.GcmListenerService)Activator.CreateInstance(type, true);
            RunInBackground(() => service.OnMessageReceived("gcm", data));
        }

        /// <summary>A new push token: the app's InstanceIDListenerService hears of it.</summary>
        public static void RefreshToken(string token)
        {
            GcmToken = token;
            var type = AppTypes().FirstOrDefault(t => typeof(Android.Gms.Iid.InstanceIDListenerService).IsAssignableFrom(t) && !t.IsAbstract);
            if (type != null)
            {
                var service = (Android.Gms.Iid.InstanceIDListenerService)Activator.CreateInstance(type, true);
                RunInBackground(service.OnTokenRefresh);
            }
        }

        static IEnumerable<Type> AppTypes()
        {
            var assembly = AppResources.AppAssembly ?? AppResources.ResourceClass.Assembly;
            return assembly.GetTypes();
        }

        static void RunInBackground(Action action)
        {
            UiLoop.BackgroundStarted();
            Task.Run(() => BackgroundSynchronizationContext.Instance.Run(action));
        }

        // what the app's code asks of the system

        internal static void StartActivity(Context from, Intent intent, int requestCode, Android.Support.V4.App.Fragment fragment)
        {
            UiLoop.Run(() => StartActivityOnUi(from, intent, requestCode, fragment));
        }

        static void StartActivityOnUi(Context from, Intent intent, int requestCode, Android.Support.V4.App.Fragment fragment)
        {
            var target = intent.Target;
            if (target.Component != null && typeof(Activity).IsAssignableFrom(target.Component))
            {
                UiLoop.Post(() => Open(target));
                return;
            }
            // A camera or gallery intent is answered with the picture set through Photo, and no
            // other app runs; while no picture is set, the request waits in pictureRequests.
            if (fragment != null && IsPictureRequest(target))
            {
                pictureRequests.Add(new PictureRequest { Fragment = fragment, RequestCode = requestCode, Intent = target });
                if (Picture != null)
                {
                    UiLoop.Post(AnswerPictureRequests);
                }
                return;
            }
            // Android would hand this intent to another app, or throw ActivityNotFoundException
            // when none matches. This stub only records the action, data and extras as one line of
            // text for TakeOutsideIntents.
            var text = target.Action ?? "";
            if (target.Data != null)
            {
                text += " " + target.Data;
            }
            foreach (var key in target.Extras.Keys)
            {
                var value = target.Extras.Get(key);
                text += " " + key + "=" + (value is string[] ? string.Join(",", (string[])value) : Convert.ToString(value));
            }
            outside.Add(text);
        }

        static bool IsPictureRequest(Intent intent)
        {
            return intent.Action == Android.Provider.MediaStore.ActionImageCapture
                || intent.Action == Intent.ActionGetContent
                || intent.Action == "android.intent.action.PICK";
        }

        static void Open(Intent intent)
        {
            var previous = activities.LastOrDefault();
            var activity = (Activity)Activator.CreateInstance(intent.Component, true);
            if (previous != null)
            {
                previous.PerformPause();
            }
            activities.Add(activity);
            activity.Window.IsShown = true;
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            if (previous != null)
            {
                previous.PerformStop();
            }
            RequestLayout();
        }

        internal static void Finish(Activity activity)
        {
            var index = activities.IndexOf(activity);
            if (index < 0)
            {
                return;
            }
            var wasTop = index == activities.Count - 1;
            if (wasTop)
            {
                activity.PerformPause();
            }
            activities.RemoveAt(index);
            activity.Window.IsShown = false;
            foreach (var dialog in dialogs.Where(d => d.Context == activity).ToList())
            {
                dialogs.Remove(dialog);
            }
            var next = activities.LastOrDefault();
            if (wasTop && next != null)
            {
                next.PerformStart();
                next.PerformResume();
            }
            activity.PerformStop();
            activity.PerformDestroy();
            RequestLayout();
        }

        static void AnswerPictureRequests()
        {
            if (Picture == null)
            {
                return;
            }
            foreach (var request in pictureRequests.ToList())
            {
                pictureRequests.Remove(request);
                Intent data = null;
                if (request.Intent.Action == Android.Provider.MediaStore.ActionImageCapture)
                {
                    var output = request.Intent.Extras.Get(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
                    if (output != null)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(output.Path));
                        File.Copy(Picture, output.Path, true);
                    }
                    else
                    {
                        data = new Intent();
                        data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(Picture)));
                    }
                }
                else
                {
                    data = new Intent();
                    data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(Picture)));
                }
                request.Fragment.OnActivityResult(request.RequestCode, (int)Result.Ok, data);
            }
            Picture = null;
        }

        /// <summary>
        /// Only IntentService subclasses are run, on a new instance for each call, and any other
        /// service type is not started. Android would create that service and call its
        /// OnStartCommand.
        /// </summary>
        internal static void StartService(Context from, Intent intent)
        {
            var type = intent.Component;
            if (type == null)
            {
                return;
            }
            var intentService = Activator.CreateInstance(type, true) as IntentService;
            if (intentService != null)
            {
                RunInBackground(() => intentService.Handle(intent));
            }
        }

        /// <summary>Broadcasts reach no receiver the app registers in code (it registers none); they are noted only.</summary>
        internal static void Broadcast(Intent intent)
        {
        }

        internal static void ShowDialog(Dialog dialog)
        {
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
            dialog.Window.IsShown = true;
            RequestLayout();
        }

        internal static void HideDialog(Dialog dialog)
        {
            dialogs.Remove(dialog);
            dialog.Window.IsShown = false;
            RequestLayout();
        }

        internal static void Toast(string text)
        {
            UiLoop.Post(() => toasts.Add(text ?? ""));
        }

        internal static void Notify(int id, Notification notification)
        {
            UiLoop.Post(() => notifications[id] = notification);
        }

        internal static Java.Lang.Object GetSystemService(Context context, string name)
        {
            switch (name)
            {
                case Context.LayoutInflaterService: return new LayoutInflater(context);
                case Context.ConnectivityService: return Android.Net.ConnectivityManager.Instance;
                case Context.NotificationService: return NotificationManager.Instance;
                case Context.LocationService: return Android.Locations.LocationManager.Instance;
                case Context.InputMethodService: return Android.Views.InputMethods.InputMethodManager.Instance;
                case Context.TelephonyService: return Android.Telephony.TelephonyManager.Instance;
                default: return null;
            }
        }

        // the layout pass

        /// <summary>Schedules a layout pass: rows bound, selections told, pages placed, GlobalLayout listeners fired.</summary>
        internal static void RequestLayout()
        {
            if (layoutPending)
            {
                return;
            }
            layoutPending = true;
            UiLoop.Post(LayoutPass);
        }

        static void LayoutPass()
        {
            layoutPending = false;
            if (++layoutRounds > 50)
            {
                // a listener that changes the layout each time it hears of one: stop until something else changes
                layoutRounds = 0;
                return;
            }
            foreach (var window in Windows())
            {
                Layout(window.DecorView);
            }
            if (!layoutPending)
            {
                layoutRounds = 0;
            }
        }

        /// <summary>Lays out the windows now (the device does it before it reads the screen).</summary>
        internal static void LayoutNow()
        {
            UiLoop.Run(() =>
            {
                for (int i = 0; i < 10 && layoutPending; i++)
                {
                    LayoutPass();
                }
            });
        }

        static IEnumerable<Window> Windows()
        {
            return activities.Select(a => a.Window).Concat(dialogs.Select(d => d.Window)).ToList();
        }

        static void Layout(View view)
        {
            if (view.Visibility == ViewStates.Gone)
            {
                return;
            }
            var adapterView = view as AdapterView;
            if (adapterView != null)
            {
                adapterView.Layout();
            }
            var pager = view as Android.Support.V4.View.ViewPager;
            if (pager != null)
            {
                pager.Layout();
            }
            var autoComplete = view as AutoCompleteTextView;
            if (autoComplete != null && autoComplete.IsPopupShowing)
            {
                autoComplete.Popup.Layout();
            }
            var group = view as ViewGroup;
            if (group != null)
            {
                foreach (var child in group.Children.ToList())
                {
                    Layout(child);
                }
            }
            if (view.HasObserver)
            {
                view.ViewTreeObserver.DispatchOnGlobalLayout();
            }
        }
    }
}

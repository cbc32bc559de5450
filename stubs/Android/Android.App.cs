// Stand-in for Mono.Android's Android.App namespace: Activity and Application (their lifecycle run by the stand-in's
// Phone), the dialogs (AlertDialog, ProgressDialog, DatePickerDialog: open windows the device shows and whose
// buttons it presses), services (Service, IntentService) and notifications, and the manifest attributes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Ok = -1,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; private set; }
    }

    public class Application : ContextWrapper
    {
        static Application instance;

        public static Context Context
        {
            get { return instance ?? (instance = new Application()); }
        }
    }

    public class Activity : ContextThemeWrapper
    {
        internal enum State { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal State state;
        bool finishing;
        Window window;

        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        public Window Window
        {
            get { return window ?? (window = new Window(this)); }
        }

        public IWindowManager WindowManager { get { return Android.Views.WindowManager.Instance; } }

        public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }

        /// <summary>
        /// With no focused view this returns the DecorView, whereas Android's CurrentFocus returns
        /// null in that case.
        /// </summary>
        public View CurrentFocus { get { return Window.DecorView.FindFocus() ?? Window.DecorView; } }

        internal virtual Android.Support.V4.App.FragmentManager FragmentHost { get { return null; } }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Window.DecorView.FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (UiLoop.IsUiThread)
            {
                action();
            }
            else
            {
                UiLoop.Post(action);
            }
        }

        internal void Finish()
        {
            if (finishing)
            {
                return;
            }
            finishing = true;
            UiLoop.Post(() => Phone.Finish(this));
        }

        // the lifecycle, as the stand-in's Phone drives it
        internal void PerformCreate(Bundle bundle)
        {
            OnCreate(bundle);
            state = State.Created;
            if (FragmentHost != null)
            {
                FragmentHost.MoveAllTo(state);
            }
        }

        /// <summary>
        /// Start, stop and destroy call no callback on the activity in this stub, which has no
        /// OnStart, OnStop or OnDestroy; Android calls each of them.
        /// </summary>
        internal void PerformStart()
        {
            state = State.Started;
            if (FragmentHost != null)
            {
                FragmentHost.MoveAllTo(state);
            }
        }

        internal void PerformResume()
        {
            OnResume();
            state = State.Resumed;
            if (FragmentHost != null)
            {
                FragmentHost.MoveAllTo(state);
            }
        }

        internal void PerformPause()
        {
            if (FragmentHost != null)
            {
                FragmentHost.MoveAllTo(State.Paused);
            }
            OnPause();
            state = State.Paused;
        }

        internal void PerformStop()
        {
            if (FragmentHost != null)
            {
                FragmentHost.MoveAllTo(State.Stopped);
            }
            state = State.Stopped;
        }

        internal void PerformDestroy()
        {
            if (FragmentHost != null)
            {
                FragmentHost.MoveAllTo(State.Destroyed);
            }
            state = State.Destroyed;
        }
    }

    /// <summary>A window on top of the activity; the device lists the open ones and presses their buttons.</summary>
    public class Dialog : Java.Lang.Object
    {
        Window window;
        internal bool cancelable = true;

        /// <summary>
        /// themeResId is ignored here; on Android it selects the dialog's theme.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public Window Window { get { return window ?? (window = new Window(Context)); } }

        internal bool IsShowing { get; private set; }

        internal string TitleText { get; set; }

        internal void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public void SetCancelable(bool flag)
        {
            cancelable = flag;
        }

        public virtual void Show()
        {
            UiLoop.Run(() =>
            {
                if (!IsShowing)
                {
                    IsShowing = true;
                    Phone.ShowDialog(this);
                }
            });
        }

        public virtual void Dismiss()
        {
            UiLoop.Run(() =>
            {
                if (!IsShowing)
                {
                    return;
                }
                IsShowing = false;
                Phone.HideDialog(this);
                if (Owner != null)
                {
                    Owner.DialogDismissed(this);
                }
            });
        }

        /// <summary>The DialogFragment showing its view in this dialog.</summary>
        internal Android.Support.V4.App.DialogFragment Owner { get; set; }

        public virtual void Hide()
        {
            UiLoop.Run(() =>
            {
                if (IsShowing)
                {
                    IsShowing = false;
                    Phone.HideDialog(this);
                }
            });
        }

        /// <summary>Back on an open dialog: cancels it when it may be cancelled.</summary>
        internal bool Back()
        {
            if (cancelable)
            {
                Dismiss();
            }
            return true;
        }

        /// <summary>The dialog's own lines for the screen (title, message, buttons).</summary>
        internal virtual IEnumerable<string> Describe()
        {
            if (!string.IsNullOrEmpty(TitleText))
            {
                yield return TitleText;
            }
        }

        /// <summary>The buttons the device can press by their text.</summary>
        internal virtual IEnumerable<KeyValuePair<string, Action>> Buttons()
        {
            yield break;
        }
    }

    public class AlertDialog : Dialog
    {
        internal string message;
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
        internal AlertDialog(Context context, int themeResId) : base(context, themeResId)
        {
        }

        internal override IEnumerable<string> Describe()
        {
            foreach (var line in base.Describe())
            {
                yield return line;
            }
            if (!string.IsNullOrEmpty(message))
            {
                yield return message;
            }
        }

        internal override IEnumerable<KeyValuePair<string, Action>> Buttons()
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                // Each button's which is -1 minus its position in the order added, so the first
                // button added gets -1 whether it is positive or negative, and calling a Set
                // method again adds another button; on Android, positive is always -1 and negative
                // -2, and setting one again replaces it.
                var which = -1 - i;
                var handler = buttons[i].Value;
                yield return new KeyValuePair<string, Action>(buttons[i].Key, () =>
                {
                    if (handler != null)
                    {
                        handler(this, new DialogClickEventArgs(which));
                    }
                    Dismiss();
                });
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int theme;
            string title;
            string message;
            bool cancelable = true;
            readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

            public Builder(Context context) : this(context, 0)
            {
            }

            public Builder(Context context, int themeResId)
            {
                this.context = context;
                theme = themeResId;
            }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context, theme);
                dialog.TitleText = title;
                dialog.message = message;
                dialog.cancelable = cancelable;
                dialog.buttons.AddRange(buttons);
                return dialog;
            }

        }
    }

    public enum DialogFragmentStyle
    {
        Normal = 0,
        NoTitle = 1,
        NoFrame = 2,
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context, int theme) : base(context, theme)
        {
        }

        public void SetProgressStyle(ProgressDialogStyle style)
        {
        }

        internal override IEnumerable<string> Describe()
        {
            yield return "(progress)";
            foreach (var line in base.Describe())
            {
                yield return line;
            }
        }
    }

    /// <summary>Shows its date; pressing OK sets it (a person would first turn the wheels).</summary>
    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context, 0)
        {
            this.callBack = callBack;
            date = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }

        readonly DateTime date;

        internal override IEnumerable<string> Describe()
        {
            foreach (var line in base.Describe())
            {
                yield return line;
            }
            yield return "date " + date.ToString("yyyy-MM-dd");
        }

        internal override IEnumerable<KeyValuePair<string, Action>> Buttons()
        {
            yield return new KeyValuePair<string, Action>("OK", () =>
            {
                if (callBack != null)
                {
                    callBack(this, new DateSetEventArgs(date));
                }
                Dismiss();
            });
            yield return new KeyValuePair<string, Action>("Cancel", Dismiss);
        }

        public class DateSetEventArgs : EventArgs
        {
            internal DateSetEventArgs(DateTime date)
            {
                Date = date;
            }

            public DateTime Date { get; private set; }
        }
    }

    public abstract class Service : ContextWrapper
    {
    }

    /// <summary>Runs OnHandleIntent on a worker thread, one intent after another.</summary>
    public abstract class IntentService : Service
    {
        readonly object gate = new object();

        protected IntentService(string name)
        {
        }

        protected abstract void OnHandleIntent(Intent intent);

        internal void Handle(Intent intent)
        {
            lock (gate)
            {
                OnHandleIntent(intent);
            }
        }
    }

    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }

        internal Intent Intent { get; private set; }

        /// <summary>
        /// requestCode and flags are ignored, so OneShot has no effect here; on Android a OneShot
        /// pending intent can be sent only once.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent);
        }
    }

    public sealed class TaskStackBuilder : Java.Lang.Object
    {
        readonly List<Intent> intents = new List<Intent>();

        public static TaskStackBuilder Create(Context context)
        {
            return new TaskStackBuilder();
        }

        /// <summary>
        /// Does nothing here; on Android it adds the parent activities declared in the manifest to
        /// the back stack.
        /// </summary>
        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass)
        {
            return this;
        }

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }
    }

    /// <summary>A system notification: the device lists them with the screen.</summary>
    public class Notification : Java.Lang.Object
    {
        internal string Title { get; private set; }
        internal string Text { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            /// <summary>
            /// Icon, sound, auto-cancel and content intent are dropped and only title and text are
            /// kept, whereas Android shows the icon, plays the sound, and on a tap opens the
            /// content intent and removes an auto-cancel notification.
            /// </summary>
            public Builder SetSmallIcon(int icon) { return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSound(Android.Net.Uri sound) { return this; }
            public Builder SetAutoCancel(bool autoCancel) { return this; }
            public Builder SetContentIntent(PendingIntent intent) { return this; }
            public Notification Build() { return notification; }
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        public void Notify(int id, Notification notification)
        {
            Phone.Notify(id, notification);
        }
    }
}

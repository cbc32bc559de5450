// Stand-in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res namespaces: Context (over
// the device's data folder and the app's resource files), Intent, ISharedPreferences kept in a file, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string TelephonyService = "phone";
        public const string NotificationService = "notification";
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";

        public Context ApplicationContext { get { return Android.App.Application.Context; } }

        public Android.Content.Res.Resources Resources { get { return Android.Content.Res.Resources.Instance; } }

        public string PackageName { get { return Phone.PackageName; } }

        public Android.Content.PM.PackageManager PackageManager { get { return Android.Content.PM.PackageManager.Instance; } }

        public ContentResolver ContentResolver { get { return ContentResolver.Instance; } }

        /// <summary>The cache folder: cache/ in the device's data folder.</summary>
        public Java.IO.File CacheDir
        {
            get
            {
                var path = Path.Combine(Phone.DataDir, "cache");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            return Phone.GetSystemService(this, name);
        }

        /// <summary>
        /// The mode is ignored here, and each call builds a new object over the same file; Android
        /// hands out one shared instance per name, so changes reach every holder at once.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
        }

        public void StartActivity(Intent intent)
        {
            Phone.StartActivity(this, intent, -1, null);
        }

        public void StartService(Intent service)
        {
            Phone.StartService(this, service);
        }

        public void SendBroadcast(Intent intent)
        {
            Phone.Broadcast(intent);
        }
    }

    public class ContextWrapper : Context
    {
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    [Flags]
    public enum ActivityFlags
    {
        MultipleTask = 0x8000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        internal const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        internal const string ExtraIntent = "android.intent.extra.INTENT";
        internal const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Android.OS.Bundle extras = new Android.OS.Bundle();
        readonly List<string> categories = new List<string>();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// The context is not read here; Android takes the package name from it to build the
        /// component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        internal string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        internal string Type { get; private set; }
        internal Type Component { get; private set; }
        internal ActivityFlags Flags { get; private set; }
        internal Android.OS.Bundle Extras { get { return extras; } }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtra(string name, string value) { extras.Put(name, value); return this; }
        public Intent PutExtra(string name, bool value) { extras.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { extras.Put(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { extras.Put(name, value); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { extras.Put(name, value); return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras.Put(ExtraIntent, target);
            chooser.extras.Put(ExtraTitle, title);
            return chooser;
        }

        /// <summary>What a chooser stands for: the intent inside it.</summary>
        internal Intent Target
        {
            get { return Action == ActionChooser ? (extras.Get(ExtraIntent) as Intent ?? this) : this; }
        }

        public override string ToString()
        {
            var text = Component != null ? Component.FullName : Action;
            if (Data != null)
            {
                text += " " + Data;
            }
            return text;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which) { Which = which; }
        internal int Which { get; private set; }
    }

    public interface ISharedPreferences : Java.Lang.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
    }

    public interface ISharedPreferencesEditor : Java.Lang.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    /// <summary>Preferences kept as Android keeps them: an XML file per name in shared_prefs of the data folder.</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly object gate = new object();
        readonly string file;

        SharedPreferences(string name)
        {
            file = Path.Combine(Phone.DataDir, "shared_prefs", name + ".xml");
        }

        internal static ISharedPreferences Open(string name)
        {
            return new SharedPreferences(name);
        }

        Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            lock (gate)
            {
                if (!File.Exists(file))
                {
                    return values;
                }
                foreach (var element in XDocument.Load(file).Root.Elements())
                {
                    var key = (string)element.Attribute("name");
                    var value = (string)element.Attribute("value");
                    switch (element.Name.LocalName)
                    {
                        case "string": values[key] = element.Value; break;
                        case "boolean": values[key] = value == "true"; break;
                    }
                }
            }
            return values;
        }

        void Write(Dictionary<string, object> values)
        {
            var root = new XElement("map");
            foreach (var pair in values.OrderBy(p => p.Key, StringComparer.Ordinal))
            {
                if (pair.Value is string)
                {
                    root.Add(new XElement("string", new XAttribute("name", pair.Key), pair.Value));
                }
                else
                {
                    root.Add(new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", (bool)pair.Value ? "true" : "false")));
                }
            }
            lock (gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                new XDocument(root).Save(file);
            }
        }

        T Get<T>(string key, T defValue)
        {
            object value;
            return Read().TryGetValue(key, out value) && value is T ? (T)value : defValue;
        }

        public string GetString(string key, string defValue) { return Get(key, defValue); }
        public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();

            public Editor(SharedPreferences owner) { this.owner = owner; }

            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null)
                {
                    return Remove(key);
                }
                changes[key] = value;
                removed.Remove(key);
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removed.Add(key);
                return this;
            }

            /// <summary>
            /// Here the stored file is reread and the result is always true, with a write error
            /// thrown rather than reported; Android's commit returns false when writing fails.
            /// </summary>
            public bool Commit()
            {
                lock (gate)
                {
                    var values = owner.Read();
                    foreach (var key in removed)
                    {
                        values.Remove(key);
                    }
                    foreach (var pair in changes)
                    {
                        values[pair.Key] = pair.Value;
                    }
                    owner.Write(values);
                }
                return true;
            }

        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        /// <summary>Content the stand-in holds: none, so a query finds no row.</summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return null;
        }
    }

    public static class ContentUris
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id)
        {
            return Android.Net.Uri.Parse(contentUri.ToString().TrimEnd('/') + "/" + id.ToString(CultureInfo.InvariantCulture));
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1,
        SensorPortrait = 7,
    }

    public enum Permission
    {
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
        MatchDefaultOnly = 0x10000,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    /// <summary>The app's package: name and version from Properties/AndroidManifest.xml beside the app.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>
        /// Any package name gets this app's version here; Android throws NameNotFoundException for
        /// a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return new PackageInfo { VersionName = Phone.VersionName, VersionCode = Phone.VersionCode };
        }

        /// <summary>The camera and the gallery are the device's (the `photo` command answers them).</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            return new List<ResolveInfo> { new ResolveInfo() };
        }
    }
}

namespace Android.Content.Res
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get { return Phone.Density; } }
    }

    /// <summary>Strings, colours and other values from the app's Resources/values/*.xml, found by the constant's name.</summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public static Resources System { get { return Instance; } }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id)
        {
            return AppResources.GetString(id);
        }

        public Android.Graphics.Color GetColor(int id)
        {
            return new Android.Graphics.Color(AppResources.GetColor(id));
        }

        /// <summary>
        /// Any id yields a drawable here; Android throws Resources.NotFoundException for an id that
        /// names no drawable.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            return new Android.Graphics.Drawables.Drawable(id);
        }
    }
}

// Stand-in for Mono.Android's Android.Views namespace (and Android.Views.Animations, Android.Views.InputMethods):
// View and ViewGroup keeping their state, LayoutInflater building views from the app's layout XML, Window,
// ViewTreeObserver whose GlobalLayout listeners fire after a view is placed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        Left = 3,
        Bottom = 80,
        CenterVertical = 16,
        Center = 17,
    }

    [Flags]
    public enum SoftInput
    {
        AdjustPan = 32,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action) { Action = action; }
        public MotionEventActions Action { get; private set; }
    }

    public interface IViewParent : Java.Lang.IJavaObject
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object
    {
        ViewStates visibility = ViewStates.Visible;
        ViewTreeObserver observer;
        EventHandler click;
        internal Window window;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, Android.Util.IAttributeSet attrs) : this(context)
        {
        }

        public Context Context { get; private set; }

        public int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public bool Enabled { get; set; } = true;

        /// <summary>Taps click it (a click handler makes a view clickable, as Android's setOnClickListener does).</summary>
        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public ViewStates Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility != value)
                {
                    visibility = value;
                    Phone.RequestLayout();
                }
            }
        }

        /// <summary>Views take the screen's width, and its height less the rows above them.</summary>
        public int Width { get { return Phone.ScreenWidth; } }

        public int Height { get { return Phone.ScreenHeight; } }

        public ViewTreeObserver ViewTreeObserver
        {
            get { return observer ?? (observer = new ViewTreeObserver()); }
        }

        internal bool HasObserver { get { return observer != null; } }

        internal bool HasClickHandler { get { return click != null; } }

        public event EventHandler Click
        {
            add
            {
                click += value;
                Clickable = true;
            }
            remove
            {
                click -= value;
            }
        }

        /// <summary>
        /// Each call gives a new IBinder, even for a view with no window, unlike Android, which
        /// gives the same token for the views of one window and null for a view not attached.
        /// </summary>
        public IBinder WindowToken { get { return new IBinder(); } }

        /// <summary>On a window that is shown, and every view up to it visible.</summary>
        public bool IsShown
        {
            get
            {
                View view = this;
                while (true)
                {
                    if (view.Visibility != ViewStates.Visible)
                    {
                        return false;
                    }
                    if (view.window != null)
                    {
                        return view.window.IsShown;
                    }
                    if (!(view.Parent is View))
                    {
                        return false;
                    }
                    view = (View)view.Parent;
                }
            }
        }

        /// <summary>The device's tap: down and up, as OnTouchEvent hears them (the up clicks a clickable view).</summary>
        internal void Tap()
        {
            OnTouchEvent(new MotionEvent(MotionEventActions.Down));
            OnTouchEvent(new MotionEvent(MotionEventActions.Up));
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable)
            {
                return false;
            }
            if (e.Action == MotionEventActions.Up && Enabled)
            {
                PerformClick();
            }
            return true;
        }

        public virtual bool PerformClick()
        {
            OnTapped();
            if (click != null)
            {
                click(this, EventArgs.Empty);
                return true;
            }
            return false;
        }

        internal virtual void OnTapped()
        {
        }

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewTraversal(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return id == Id ? this : null;
        }

        internal virtual View FindFocus()
        {
            return null;
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & 0x3FFFFFFF) | (int)mode;
            }
        }

        /// <summary>Views are measured to the screen: an override hears the specs and passes them on.</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        /// <summary>Takes what the layout XML says of this kind of view (text, hint, checked, ...).</summary>
        internal virtual void ApplyAttributes(Android.Util.XmlAttributeSet attrs)
        {
        }

        public void SetMinimumHeight(int minHeight)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            Background = new Android.Graphics.Drawables.ColorDrawable(color);
        }

        public void SetBackgroundResource(int resid)
        {
            Background = new Android.Graphics.Drawables.Drawable(resid);
        }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
            Background = drawable;
        }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
        }

        public void Invalidate()
        {
        }

        public void SetClipToPadding(bool clipToPadding)
        {
        }

        public interface IOnTouchListener : Java.Lang.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public enum MeasureSpecMode
    {
        AtMost = int.MinValue,
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        internal ContextThemeWrapper()
        {
        }

        /// <summary>
        /// The context and theme are dropped, unlike Android, which wraps the given context as its
        /// base and applies the theme.
        /// </summary>
        public ContextThemeWrapper(Context context, int themeResId)
        {
        }
    }

    public sealed class IBinder : Java.Lang.Object
    {
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        internal IList<View> Children { get { return children; } }

        public virtual void AddView(View child)
        {
            AddView(child, -1);
        }

        internal void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            // An index past the end (or any negative one) appends the child here, unlike Android,
            // which throws IndexOutOfBoundsException for an index greater than the child count.
            if (index < 0 || index > children.Count)
            {
                children.Add(child);
            }
            else
            {
                children.Insert(index, child);
            }
            Phone.RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            if (view != null && children.Remove(view))
            {
                view.Parent = null;
                Phone.RequestLayout();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children)
            {
                child.Parent = null;
            }
            children.Clear();
            Phone.RequestLayout();
        }

        /// <summary>
        /// Does nothing here, unlike Android, which records the request and passes it on to this
        /// group's own parent.
        /// </summary>
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            foreach (var child in children.ToList())
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal override View FindFocus()
        {
            foreach (var child in children)
            {
                var focused = child.FindFocus();
                if (focused != null)
                {
                    return focused;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            /// <summary>
            /// Width and height are dropped, unlike Android, which keeps them in the Width and
            /// Height fields.
            /// </summary>
            public LayoutParams(int width, int height)
            {
            }
        }

    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();

        public interface IOnGlobalLayoutListener : Java.Lang.IJavaObject
        {
            void OnGlobalLayout();
        }

        public event EventHandler GlobalLayout;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            listeners.Add(listener);
            Phone.RequestLayout();
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            listeners.Remove(listener);
        }

        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener)
        {
            listeners.Remove(listener);
        }

        internal void DispatchOnGlobalLayout()
        {
            foreach (var listener in listeners.ToList())
            {
                if (listeners.Contains(listener))
                {
                    listener.OnGlobalLayout();
                }
            }
            if (GlobalLayout != null)
            {
                GlobalLayout(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Builds views from the app's layout XML (StandIn.AppResources finds the file by the constant's name).</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly string[] FrameworkNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit", "Android.Support.V4.Widget", "Android.Support.V4.View" };
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal LayoutInflater(Context context)
        {
            Context = context;
        }

        internal Context Context { get; private set; }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(AppResources.Layout(resource), root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View Build(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = (string)element.Attribute("layout");
                var included = Build(AppResources.LayoutByName(layout.Substring(layout.IndexOf('/') + 1)), parent);
                ApplyCommon(included, element);
                return included;
            }
            if (element.Name.LocalName == "merge")
            {
                foreach (var child in element.Elements())
                {
                    parent.AddView(Build(child, parent));
                }
                return parent;
            }
            var type = ViewType(element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName);
            var attrs = new Android.Util.XmlAttributeSet(element);
            var view = Create(type, attrs);
            ApplyCommon(view, element);
            view.ApplyAttributes(attrs);
            var group = view as ViewGroup;
            foreach (var child in element.Elements())
            {
                if (group == null)
                {
                    throw new InvalidOperationException(element.Name.LocalName + " cannot hold child views");
                }
                var childView = Build(child, group);
                if (childView != group)
                {
                    group.AddView(childView);
                }
            }
            return view;
        }

        void ApplyCommon(View view, XElement element)
        {
            var id = (string)element.Attribute(XName.Get("id", AndroidNs));
            if (id != null && id.StartsWith("@"))
            {
                var name = id.Substring(id.IndexOf('/') + 1);
                view.Id = AppResources.Id("Id", name);
            }
            var visibility = (string)element.Attribute(XName.Get("visibility", AndroidNs));
            if (visibility != null)
            {
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            var enabled = (string)element.Attribute(XName.Get("enabled", AndroidNs));
            if (enabled != null)
            {
                view.Enabled = enabled != "false";
            }
        }

        View Create(Type type, Android.Util.IAttributeSet attrs)
        {
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
            if (withAttrs != null)
            {
                return (View)withAttrs.Invoke(new object[] { Context, attrs });
            }
            // Falls back to a (Context) constructor, unlike Android's LayoutInflater, which needs
            // the (Context, IAttributeSet) constructor and fails without it.
            var plain = type.GetConstructor(new[] { typeof(Context) });
            if (plain != null)
            {
                return (View)plain.Invoke(new object[] { Context });
            }
            throw new InvalidOperationException(type.FullName + " has no constructor (Context[, IAttributeSet])");
        }

        /// <summary>A framework widget by its short name, or a custom view by its full .NET name.</summary>
        static Type ViewType(string name)
        {
            lock (typeCache)
            {
                Type type;
                if (typeCache.TryGetValue(name, out type))
                {
                    return type;
                }
                if (!name.Contains("."))
                {
                    type = FrameworkNamespaces.Select(ns => typeof(View).Assembly.GetType(ns + "." + name)).FirstOrDefault(t => t != null);
                }
                else
                {
                    var assemblies = new List<Assembly>();
                    if (AppResources.AppAssembly != null)
                    {
                        assemblies.Add(AppResources.AppAssembly);
                    }
                    assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
                    type = assemblies.Select(a => a.GetType(name, false, true)).FirstOrDefault(t => t != null)
                        ?? typeof(View).Assembly.GetType(name, false, true);
                }
                if (type == null || !typeof(View).IsAssignableFrom(type))
                {
                    throw new InvalidOperationException("no view class " + name + " (a framework widget by its name, or a .NET class by its full name)");
                }
                typeCache[name] = type;
                return type;
            }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        internal WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public int WindowAnimations { get; set; }
    }

    /// <summary>An activity's or a dialog's window: a root view (DecorView) holding the content.</summary>
    public class Window : Java.Lang.Object
    {
        readonly Android.Widget.FrameLayout decor;

        internal Window(Context context)
        {
            Context = context;
            decor = new Android.Widget.FrameLayout(context);
            decor.window = this;
        }

        internal Context Context { get; private set; }

        internal View DecorView { get { return decor; } }

        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();

        /// <summary>Set by the stand-in's Phone while the activity is on the stack or the dialog is open.</summary>
        internal bool IsShown { get; set; }

        internal void SetContentView(View view)
        {
            decor.RemoveAllViews();
            if (view.Parent is ViewGroup)
            {
                ((ViewGroup)view.Parent).RemoveView(view);
            }
            decor.AddView(view);
        }

        public void SetSoftInputMode(SoftInput mode)
        {
        }

        /// <summary>
        /// Gives true for any feature at any time, unlike Android, which gives whether the feature
        /// is supported and throws once content has been added to the window.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId)
        {
            return true;
        }

        public void SetLayout(int width, int height)
        {
        }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
        }

        public void SetGravity(GravityFlags gravity)
        {
        }
    }

    public interface IWindowManager : Java.Lang.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();

        public Display DefaultDisplay { get; } = new Display();
    }

    public sealed class Display : Java.Lang.Object
    {
        public void GetSize(Android.Graphics.Point outSize)
        {
            outSize.X = Phone.ScreenWidth;
            outSize.Y = Phone.ScreenHeight;
        }
    }

    public interface IMenu : Java.Lang.IJavaObject
    {
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem : Java.Lang.IJavaObject
    {
        int ItemId { get; }
        IMenuItem SetChecked(bool @checked);
    }

    sealed class PopupMenuMenu : Java.Lang.Object, IMenu
    {
        internal readonly List<PopupMenuItem> Items = new List<PopupMenuItem>();

        public IMenuItem FindItem(int id)
        {
            return Items.FirstOrDefault(i => i.ItemId == id);
        }
    }

    sealed class PopupMenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get; set; }
        public bool IsChecked { get; private set; }

        public IMenuItem SetChecked(bool @checked)
        {
            IsChecked = @checked;
            return this;
        }
    }

    /// <summary>Reads Resources/menu/&lt;name&gt;.xml (the Resource.Menu constant's name): item id and title.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context)
        {
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var name = AppResources.Name("Menu", menuRes);
            var file = System.IO.Path.Combine(AppResources.Folder, "menu", name + ".xml");
            foreach (var element in XDocument.Load(file).Root.Descendants("item"))
            {
                var id = (string)element.Attribute(XName.Get("id", Android.Util.XmlAttributeSet.AndroidNs)) ?? "";
                var title = (string)element.Attribute(XName.Get("title", Android.Util.XmlAttributeSet.AndroidNs)) ?? "";
                ((PopupMenuMenu)menu).Items.Add(new PopupMenuItem
                {
                    ItemId = AppResources.Id("Id", id.Substring(id.IndexOf('/') + 1)),
                    TitleFormatted = new Java.Lang.String(AppResources.Resolve(title)),
                });
            }
        }
    }
}

namespace Android.Views.Animations
{
    /// <summary>Animations have no time in the stand-in: what they end in is at once.</summary>
    public class Animation : Java.Lang.Object
    {
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Gives an empty animation whatever the id, unlike Android, which reads the animation
        /// resource and throws Resources.NotFoundException for an id it lacks.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            return new Animation();
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    public enum ShowFlags
    {
        None = 0,
    }

    /// <summary>The device has no soft keyboard: showing and hiding it changes nothing.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return true;
        }

        public void ShowSoftInputFromInputMethod(IBinder token, ShowFlags flags)
        {
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            return true;
        }
    }
}

// Stand-in for the Android Support Library v4 (Xamarin.Android.Support.v4): Fragment, DialogFragment,
// FragmentManager and FragmentTransaction running the fragment lifecycle and placing each fragment's view into its
// container, FragmentActivity, ContextCompat, FileProvider, ViewPager with PagerAdapter, DrawerLayout.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Activity
    {
        FragmentManager manager;

        public FragmentManager SupportFragmentManager
        {
            get { return manager ?? (manager = new FragmentManager(this, null)); }
        }

        internal override FragmentManager FragmentHost { get { return SupportFragmentManager; } }
    }

    public class Fragment : Java.Lang.Object
    {
        internal enum State { Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4 }

        internal State state;
        internal int containerId;
        internal FragmentManager manager;
        FragmentManager childManager;

        public Bundle Arguments { get; set; }

        public bool RetainInstance { get; set; }

        public FragmentActivity Activity { get { return manager == null ? null : manager.host; } }

        public Context Context { get { return Activity; } }

        public View View { get; internal set; }

        public string Tag { get; internal set; }

        public FragmentManager FragmentManager { get { return manager; } }

        public FragmentManager ChildFragmentManager
        {
            get
            {
                if (childManager == null)
                {
                    childManager = new FragmentManager(null, this);
                }
                childManager.host = Activity;
                return childManager;
            }
        }

        internal FragmentManager ChildManagerIfAny { get { return childManager; } }

        public bool IsAdded { get { return manager != null && manager.added.Contains(this); } }

        public string GetString(int resId)
        {
            return AppResources.GetString(resId);
        }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Phone.StartActivity(Activity, intent, requestCode, this);
        }

        /// <summary>The device grants every permission.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = Array.ConvertAll(permissions, p => Android.Content.PM.Permission.Granted);
            UiLoop.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        // hooks for DialogFragment
        internal virtual void BeforeCreateView() { }
        internal virtual void AfterCreateView(View view) { }
        internal virtual void AfterStart() { }
        internal virtual void AfterStop() { }
        internal virtual void AfterDestroyView() { }
    }

    /// <summary>A fragment shown in a dialog window on top: Show adds it, Dismiss removes it.</summary>
    public class DialogFragment : Fragment
    {
        public const int StyleNoFrame = 2;

        bool dismissed;
        int theme;

        public Dialog Dialog { get; private set; }

        /// <summary>
        /// Only the theme is kept, and the style argument is ignored in this stub. Android's
        /// DialogFragment uses the style; for example, StyleNoFrame removes the window frame.
        /// </summary>
        public void SetStyle(int style, int theme)
        {
            this.theme = theme;
        }

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        public virtual void Dismiss()
        {
            if (dismissed)
            {
                return;
            }
            dismissed = true;
            if (Dialog != null)
            {
                Dialog.Dismiss();
            }
            if (manager != null)
            {
                manager.BeginTransaction().Remove(this).Commit();
            }
        }

        internal override void BeforeCreateView()
        {
            if (containerId == 0)
            {
                Dialog = new Dialog(Activity, theme);
                Dialog.Owner = this;
            }
        }

        internal override void AfterCreateView(View view)
        {
            if (Dialog != null && view != null)
            {
                Dialog.SetContentView(view);
            }
        }

        internal override void AfterStart()
        {
            if (Dialog != null && !dismissed)
            {
                Dialog.Show();
            }
        }

        internal override void AfterStop()
        {
            if (Dialog != null)
            {
                Dialog.Hide();
            }
        }

        internal override void AfterDestroyView()
        {
            if (Dialog != null)
            {
                var dialog = Dialog;
                Dialog = null;
                dialog.Owner = null;
                dialog.Dismiss();
            }
        }

        internal void DialogDismissed(Dialog dialog)
        {
            if (Dialog == dialog)
            {
                Dismiss();
            }
        }
    }

    /// <summary>Its operations run on the UI loop after Commit, as Android's do.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        enum Kind { Add, Remove, RemoveContainer }

        sealed class Op
        {
            public Kind Kind;
            public Fragment Fragment;
            public int ContainerId;
            public string Tag;
        }

        readonly FragmentManager manager;
        readonly List<Op> ops = new List<Op>();
        bool committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        FragmentTransaction Push(Kind kind, Fragment fragment, int containerId, string tag)
        {
            ops.Add(new Op { Kind = kind, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            return Push(Kind.Add, fragment, containerViewId, null);
        }

        internal FragmentTransaction Add(Fragment fragment, string tag)
        {
            return Push(Kind.Add, fragment, 0, tag);
        }

        /// <summary>Whatever is in the container when it runs is removed, then the fragment added.</summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            Push(Kind.RemoveContainer, null, containerViewId, null);
            return Push(Kind.Add, fragment, containerViewId, null);
        }

        internal FragmentTransaction Remove(Fragment fragment)
        {
            return Push(Kind.Remove, fragment, 0, null);
        }

        public int Commit()
        {
            if (committed)
            {
                throw new InvalidOperationException("commit already called");
            }
            committed = true;
            manager.Enqueue(this);
            // Always returns 0 here. Android returns the back stack entry id, or a negative number
            // when the transaction was not added to the back stack.
            return 0;
        }

        internal void Run()
        {
            foreach (var op in ops)
            {
                switch (op.Kind)
                {
                    case Kind.RemoveContainer:
                        foreach (var old in manager.added.Where(f => f.containerId == op.ContainerId).ToList())
                        {
                            manager.RemoveFragment(old);
                        }
                        break;
                    case Kind.Add:
                        manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case Kind.Remove:
                        manager.RemoveFragment(op.Fragment);
                        break;
                }
            }
            ops.Clear();
            Phone.RequestLayout();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        internal FragmentActivity host;
        internal readonly Fragment parent;
        internal readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();

        internal FragmentManager(FragmentActivity host, Fragment parent)
        {
            this.host = host;
            this.parent = parent;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return added.LastOrDefault(f => f.Tag == tag);
        }

        public Fragment FindFragmentById(int id)
        {
            return added.LastOrDefault(f => f.containerId == id);
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            pending.Add(transaction);
            UiLoop.Post(() => ExecutePendingTransactions());
        }

        internal void ExecutePendingTransactions()
        {
            while (pending.Count > 0)
            {
                var transaction = pending[0];
                pending.RemoveAt(0);
                transaction.Run();
            }
        }

        /// <summary>The app adds no transaction to the back stack, so there is none to pop.</summary>
        public void PopBackStack(string name, int flags)
        {
        }

        // the state the fragments of this manager may reach: the host activity's, or the parent fragment's
        Fragment.State HostState
        {
            get
            {
                if (parent != null)
                {
                    return parent.state;
                }
                if (host == null)
                {
                    return Fragment.State.Initializing;
                }
                return ToFragmentState(host.state);
            }
        }

        static Fragment.State ToFragmentState(Activity.State state)
        {
            switch (state)
            {
                case Activity.State.Created: return Fragment.State.ActivityCreated;
                case Activity.State.Started:
                case Activity.State.Paused: return Fragment.State.Started;
                case Activity.State.Resumed: return Fragment.State.Resumed;
                case Activity.State.Stopped: return Fragment.State.ActivityCreated;
                case Activity.State.Destroyed: return Fragment.State.Initializing;
                default: return Fragment.State.Initializing;
            }
        }

        internal void MoveAllTo(Activity.State state)
        {
            MoveAllTo(ToFragmentState(state));
        }

        internal void MoveAllTo(Fragment.State target)
        {
            if (target > Fragment.State.Initializing)
            {
                ExecutePendingTransactions();
            }
            foreach (var fragment in added.ToList())
            {
                MoveTo(fragment, target);
            }
        }

        View FindContainer(int id)
        {
            View container = null;
            if (parent != null)
            {
                container = parent.View == null ? null : parent.View.FindViewById(id);
            }
            else if (host != null)
            {
                container = host.FindViewById(id);
            }
            if (container == null)
            {
                throw new InvalidOperationException("No view found for id " + id + " (" + AppResources.Name("Id", id) + ") for fragment");
            }
            return container;
        }

        internal void MoveTo(Fragment f, Fragment.State target)
        {
            if (f.manager == null)
            {
                f.manager = this;
            }
            if (f.state < target)
            {
                if (f.state == Fragment.State.Initializing)
                {
                    // In this stub, savedInstanceState is always null because no fragment state is
                    // saved or restored. Android passes the saved state when it recreates a
                    // fragment.
                    f.OnCreate(null);
                    f.state = Fragment.State.Created;
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(f.state);
                    }
                }
                if (target >= Fragment.State.ActivityCreated && f.state < Fragment.State.ActivityCreated)
                {
                    var container = f.containerId != 0 ? (ViewGroup)FindContainer(f.containerId) : null;
                    f.BeforeCreateView();
                    var view = f.OnCreateView(new LayoutInflater(host), container, null);
                    f.View = view;
                    if (view != null)
                    {
                        if (container != null)
                        {
                            if (view.Parent is ViewGroup)
                            {
                                ((ViewGroup)view.Parent).RemoveView(view);
                            }
                            container.AddView(view);
                        }
                        f.OnViewCreated(view, null);
                    }
                    f.AfterCreateView(view);
                    f.OnActivityCreated(null);
                    f.state = Fragment.State.ActivityCreated;
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(f.state);
                    }
                }
                if (target >= Fragment.State.Started && f.state < Fragment.State.Started)
                {
                    f.state = Fragment.State.Started;
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(f.state);
                    }
                    f.AfterStart();
                }
                if (target >= Fragment.State.Resumed && f.state < Fragment.State.Resumed)
                {
                    f.OnResume();
                    f.state = Fragment.State.Resumed;
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(f.state);
                    }
                }
            }
            else if (f.state > target)
            {
                if (f.state >= Fragment.State.Resumed && target < Fragment.State.Resumed)
                {
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(Fragment.State.Started);
                    }
                    f.OnPause();
                    f.state = Fragment.State.Started;
                }
                if (f.state >= Fragment.State.Started && target < Fragment.State.Started)
                {
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(Fragment.State.ActivityCreated);
                    }
                    f.AfterStop();
                    f.state = Fragment.State.ActivityCreated;
                }
                if (f.state >= Fragment.State.ActivityCreated && target < Fragment.State.ActivityCreated)
                {
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(Fragment.State.Created);
                    }
                    f.OnDestroyView();
                    if (f.View != null && f.View.Parent is ViewGroup)
                    {
                        ((ViewGroup)f.View.Parent).RemoveView(f.View);
                    }
                    f.View = null;
                    f.AfterDestroyView();
                    f.state = Fragment.State.Created;
                }
                if (f.state >= Fragment.State.Created && target < Fragment.State.Created)
                {
                    if (f.ChildManagerIfAny != null)
                    {
                        f.ChildManagerIfAny.MoveAllTo(Fragment.State.Initializing);
                    }
                    f.OnDestroy();
                    f.state = Fragment.State.Initializing;
                    f.manager = null;
                }
            }
        }

        internal void AddFragment(Fragment f, int containerId, string tag)
        {
            f.containerId = containerId;
            if (tag != null)
            {
                f.Tag = tag;
            }
            f.manager = this;
            // A fragment that is already added is kept once and moved again without error.
            // Android's FragmentManager throws IllegalStateException for a fragment that is
            // already added.
            if (!added.Contains(f))
            {
                added.Add(f);
            }
            MoveTo(f, HostState);
        }

        internal void RemoveFragment(Fragment f)
        {
            added.Remove(f);
            MoveTo(f, Fragment.State.Initializing);
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Always returns Granted in this stub. Android returns Denied for a runtime permission the
        /// user has not granted.
        /// </summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission)
        {
            return Android.Content.PM.Permission.Granted;
        }

        public static int GetColor(Context context, int id)
        {
            return AppResources.GetColor(id);
        }

        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
        {
            return new Android.Graphics.Drawables.Drawable(id);
        }
    }

    /// <summary>Files are shared as they are: the uri of the file itself.</summary>
    public static class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.FromFile(file);
        }
    }
}

namespace Android.Support.V4.Content.PM
{
    /// <summary>The app's files import this namespace and use nothing of it; this keeps the namespace there.</summary>
    static class Namespace
    {
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        readonly List<Action> observers = new List<Action>();

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new NotSupportedException("InstantiateItem");
        }

        /// <summary>
        /// Does nothing unless overridden. Android's PagerAdapter throws
        /// UnsupportedOperationException from the base destroyItem.
        /// </summary>
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in observers.ToList())
            {
                observer();
            }
        }

        internal void Observe(Action observer)
        {
            observers.Add(observer);
        }

        internal void Forget(Action observer)
        {
            observers.Remove(observer);
        }
    }

    /// <summary>Shows the page at CurrentItem (the adapter instantiates it into the pager); the device picks another.</summary>
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        Java.Lang.Object shown;
        int shownPosition = -1;
        bool dirty;

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter != null)
                {
                    adapter.Forget(Changed);
                }
                RemovePage();
                adapter = value;
                current = 0;
                if (adapter != null)
                {
                    adapter.Observe(Changed);
                }
                Changed();
            }
        }

        public int CurrentItem
        {
            get { return current; }
            set { SetCurrentItem(value, false); }
        }

        /// <summary>
        /// Stored but not used: only the current page is instantiated. Android's ViewPager also
        /// keeps this many pages alive on each side, at least one.
        /// </summary>
        public int OffscreenPageLimit { get; set; }

        public int PageMargin { get; set; }

        void Changed()
        {
            dirty = true;
            Phone.RequestLayout();
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null)
            {
                return;
            }
            item = Math.Max(0, Math.Min(adapter.Count - 1, item));
            var changed = item != current;
            current = item;
            Changed();
            if (changed && PageSelected != null)
            {
                PageSelected(this, new PageSelectedEventArgs(item));
            }
        }

        void RemovePage()
        {
            if (adapter != null && shown != null)
            {
                adapter.DestroyItem(this, shownPosition, shown);
            }
            shown = null;
            shownPosition = -1;
        }

        /// <summary>The layout pass: the current page instantiated.</summary>
        internal void Layout()
        {
            if (!dirty)
            {
                return;
            }
            dirty = false;
            RemovePage();
            if (adapter != null && current < adapter.Count)
            {
                shown = adapter.InstantiateItem(this, current);
                shownPosition = current;
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; private set; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>Its first child is the content, the others are drawers, open or closed.</summary>
    public class DrawerLayout : ViewGroup
    {
        readonly HashSet<Android.Views.View> open = new HashSet<Android.Views.View>();

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsDrawerOpen(Android.Views.View drawer)
        {
            return open.Contains(DrawerOf(drawer));
        }

        /// <summary>The drawer a view is in (the view itself, or the drawer holding it).</summary>
        Android.Views.View DrawerOf(Android.Views.View view)
        {
            while (view != null && view.Parent != this)
            {
                view = view.Parent as Android.Views.View;
            }
            return view;
        }

        /// <summary>
        /// Any descendant view, or the content child itself, is accepted here, and a view outside
        /// the layout is ignored. Android throws IllegalArgumentException when the view is not a
        /// drawer.
        /// </summary>
        public void OpenDrawer(Android.Views.View drawer)
        {
            drawer = DrawerOf(drawer);
            if (drawer != null)
            {
                open.Add(drawer);
            }
        }

        public void CloseDrawer(Android.Views.View drawer)
        {
            open.Remove(DrawerOf(drawer));
        }

        /// <summary>Whether the device shows this child as an open drawer, a closed one, or the content.</summary>
        internal bool? IsOpenDrawer(Android.Views.View child)
        {
            if (Children.Count == 0 || child == Children[0])
            {
                return null;
            }
            return open.Contains(child);
        }
    }
}

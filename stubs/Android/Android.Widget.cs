// Stand-in for Mono.Android's Android.Widget namespace: the framework widgets keeping their state (text, checked,
// progress, selection, adapter), adapter views that ask their adapter for each row, filtering for
// AutoCompleteTextView, PopupMenu, Toast. Events fire when the device taps, types or picks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android's widget classes in memory. Views keep their text, checked state, progress,
    /// image and selection as plain fields and raise their events as these are set. Adapter views
    /// pull their rows from the adapter on a layout pass requested through Phone. Adapters notify
    /// registered observers, which mark the view dirty, so the next Layout binds the rows again,
    /// hands each previous row back as convertView and reports any change of selection.
    /// AutoCompleteTextView runs its adapter's Filter on a worker task and opens a drop-down from
    /// the result. PopupMenu and Toast pass what they show to the device.
    /// </summary>
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            // The duration argument is not used, so every toast is shown the same way, whereas
            // Android keeps Short and Long toasts on screen for different lengths of time.
            return new Toast(text);
        }

        public void Show()
        {
            Phone.Toast(text);
        }
    }

    public class TextView : View
    {
        string text = "";
        Java.Lang.ICharSequence formatted;
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text
        {
            get { return text; }
            set { SetTextInternal(value ?? "", null); }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return formatted ?? new Java.Lang.String(text); }
            set { SetTextInternal(value == null ? "" : value.ToString(), value); }
        }

        internal string Hint { get; private set; }

        public GravityFlags Gravity { get; set; }

        void SetTextInternal(string value, Java.Lang.ICharSequence spanned)
        {
            var before = text;
            var old = new Java.Lang.String(before);
            foreach (var watcher in watchers.ToList())
            {
                watcher.BeforeTextChanged(old, 0, before.Length, value.Length);
            }
            text = value;
            formatted = spanned;
            OnTextSet(value);
            var now = new Java.Lang.String(value);
            foreach (var watcher in watchers.ToList())
            {
                watcher.OnTextChanged(now, 0, before.Length, value.Length);
            }
            if (TextChanged != null)
            {
                TextChanged(this, new TextChangedEventArgs());
            }
            var editable = new Editable(this);
            foreach (var watcher in watchers.ToList())
            {
                watcher.AfterTextChanged(editable);
            }
            if (AfterTextChanged != null)
            {
                AfterTextChanged(this, new AfterTextChangedEventArgs(editable));
            }
        }

        internal virtual void OnTextSet(string value)
        {
        }

        public void SetText(int resid, BufferType type)
        {
            // The buffer type is ignored and the text is stored as a plain string, whereas Android
            // uses it to decide whether the text is kept as normal, spannable or editable.
            Text = Context.GetString(resid);
        }

        public sealed class BufferType : Java.Lang.Object
        {
            BufferType()
            {
            }

            public static readonly BufferType Normal = new BufferType();
        }

        public void SetHint(int resid)
        {
            Hint = Context.GetString(resid);
        }

        /// <summary>The colour the app gave the text (null: the layout's).</summary>
        internal Color? TextColor { get; private set; }

        public void SetTextColor(Color color)
        {
            TextColor = color;
        }

        public void AddTextChangedListener(ITextWatcher watcher)
        {
            watchers.Add(watcher);
        }

        internal override void ApplyAttributes(XmlAttributeSet attrs)
        {
            var value = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "text");
            if (value != null)
            {
                text = AppResources.Resolve(value);
            }
            var hint = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "hint");
            if (hint != null)
            {
                Hint = AppResources.Resolve(hint);
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Empty body: the cursor position is not stored, whereas Android moves the cursor to this
        /// index and throws for an index outside the text.
        /// </summary>
        public void SetSelection(int index)
        {
        }

        internal override View FindFocus()
        {
            return IsShown ? this : null;
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                if (CheckedChange != null)
                {
                    CheckedChange(this, new CheckedChangeEventArgs());
                }
            }
        }

        internal override void OnTapped()
        {
            Checked = !Checked;
        }

        internal override void ApplyAttributes(XmlAttributeSet attrs)
        {
            base.ApplyAttributes(attrs);
            isChecked = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "checked") == "true";
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            internal CheckedChangeEventArgs() { }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The drawable resource shown, or 0.</summary>
        internal int ImageResource { get; private set; }

        internal Bitmap ImageBitmap { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            ImageBitmap = null;
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            ImageResource = 0;
            ImageBitmap = bm;
        }

        internal ScaleType ImageScaleType { get; private set; }

        public void SetScaleType(ScaleType scaleType)
        {
            ImageScaleType = scaleType;
        }

        public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
            ImageBitmap = null;
            ImageResource = drawable == null ? 0 : drawable.ResourceId;
        }

        internal override void ApplyAttributes(XmlAttributeSet attrs)
        {
            var src = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "src");
            if (src != null && src.StartsWith("@drawable/"))
            {
                ImageResource = AppResources.Id("Drawable", src.Substring("@drawable/".Length));
            }
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;

            ScaleType(string name) { this.name = name; }

            public static readonly ScaleType CenterCrop = new ScaleType("CenterCrop");
            public static readonly ScaleType FitCenter = new ScaleType("FitCenter");

            public override string ToString() { return name; }
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }
    }

    public class ProgressBar : View
    {
        int progress;

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal int Max { get; private set; } = 100;

        public int Progress
        {
            get { return progress; }
            set
            {
                value = Math.Max(0, Math.Min(Max, value));
                if (progress != value)
                {
                    progress = value;
                    OnProgressSet(value);
                }
            }
        }

        internal virtual void OnProgressSet(int value)
        {
        }

        internal override void ApplyAttributes(XmlAttributeSet attrs)
        {
            Max = attrs.GetAttributeIntValue(XmlAttributeSet.AndroidNs, "max", Max);
            // The progress read from the layout is stored without clamping to Max, unlike the
            // Progress setter here and Android, which keep it between 0 and max.
            progress = attrs.GetAttributeIntValue(XmlAttributeSet.AndroidNs, "progress", 0);
        }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressSet(int value)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressChangedEventArgs());
            }
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            internal ProgressChangedEventArgs() { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    // adapters

    public interface IAdapter : Java.Lang.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable : Java.Lang.IJavaObject
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();

        protected BaseAdapter()
        {
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        internal void RegisterDataSetObserver(Android.Database.DataSetObserver observer)
        {
            observers.Add(observer);
        }

        internal void UnregisterDataSetObserver(Android.Database.DataSetObserver observer)
        {
            observers.Remove(observer);
        }

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in observers.ToList())
            {
                observer.OnChanged();
            }
        }

        public virtual void NotifyDataSetInvalidated()
        {
            foreach (var observer in observers.ToList())
            {
                observer.OnInvalidated();
            }
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return Android.Runtime.Extensions.ToJava(this[position]);
        }
    }

    public class FilterResults : Java.Lang.Object
    {
        public int Count { get; set; }
        public Java.Lang.Object Values { get; set; }
    }

    /// <summary>PerformFiltering runs on a worker, PublishResults on the UI loop, as Android's Filter does.</summary>
    public abstract class Filter : Java.Lang.Object
    {
        internal interface IFilterListener
        {
            void OnFilterComplete(int count);
        }

        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        internal void InvokeFilter(Java.Lang.ICharSequence constraint, IFilterListener listener)
        {
            UiLoop.BackgroundStarted();
            Task.Run(() =>
            {
                FilterResults results = null;
                Exception error = null;
                try
                {
                    results = PerformFiltering(constraint);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                UiLoop.Post(() =>
                {
                    try
                    {
                        // An exception from PerformFiltering is reported, and both PublishResults
                        // and the listener are skipped, whereas Android logs it and publishes an
                        // empty FilterResults instead.
                        if (error != null)
                        {
                            UiLoop.Report(error);
                            return;
                        }
                        PublishResults(constraint, results);
                        listener.OnFilterComplete(results == null ? -1 : results.Count);
                    }
                    finally
                    {
                        UiLoop.BackgroundCompleted();
                    }
                });
            });
        }
    }

    /// <summary>
    /// A view whose children are the rows its adapter gives (GetView for each position, the row view of the last
    /// pass handed back as convertView); rows are bound again on the layout pass after the data changes.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        internal readonly List<View> rows = new List<View>();
        internal readonly List<View> footers = new List<View>();
        internal bool dirty = true;
        int selected = -1;
        int notifiedSelection = -1;
        readonly Observer observer;

        protected AdapterView(Context context) : base(context)
        {
            observer = new Observer(this);
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            observer = new Observer(this);
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal abstract IAdapter RawAdapter { get; }

        public int Count { get { return (RawAdapter == null ? 0 : RawAdapter.Count) + footers.Count; } }

        public int SelectedItemPosition { get { return selected; } }

        internal virtual View SelectedView
        {
            get { return selected >= 0 && selected < rows.Count ? rows[selected] : null; }
        }

        internal void SetAdapterInternal(IAdapter old, IAdapter adapter)
        {
            if (old is BaseAdapter)
            {
                ((BaseAdapter)old).UnregisterDataSetObserver(observer);
            }
            if (adapter is BaseAdapter)
            {
                ((BaseAdapter)adapter).RegisterDataSetObserver(observer);
            }
            RemoveRows();
            rows.Clear();
            selected = adapter != null && adapter.Count > 0 && SelectsFirst ? 0 : -1;
            notifiedSelection = -1;
            DataChanged();
        }

        /// <summary>A spinner always has an item selected once it has items.</summary>
        internal virtual bool SelectsFirst { get { return false; } }

        internal void DataChanged()
        {
            dirty = true;
            if (SelectsFirst)
            {
                var count = RawAdapter == null ? 0 : RawAdapter.Count;
                if (selected < 0 && count > 0)
                {
                    selected = 0;
                }
                if (selected >= count)
                {
                    selected = count - 1;
                }
            }
            Phone.RequestLayout();
        }

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            var adapter = RawAdapter;
            return adapter == null || position < 0 || position >= adapter.Count ? null : adapter.GetItem(position);
        }

        internal long GetItemIdAtPosition(int position)
        {
            var adapter = RawAdapter;
            return adapter == null || position < 0 || position >= adapter.Count ? -1 : adapter.GetItemId(position);
        }

        public virtual void SetSelection(int position)
        {
            selected = position;
            Phone.RequestLayout();
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick != null)
            {
                // The view and id arguments are dropped, so the event carries only the parent and
                // the position, whereas Xamarin's ItemClickEventArgs also carries View and Id.
                ItemClick(this, new ItemClickEventArgs(this, position));
                return true;
            }
            return false;
        }

        void RemoveRows()
        {
            foreach (var child in Children.ToList())
            {
                RemoveViewInternal(child);
            }
        }

        void RemoveViewInternal(View child)
        {
            Children.Remove(child);
            child.Parent = null;
        }

        /// <summary>Binds every row again (the layout pass does it after a change; the device before it reads rows).</summary>
        internal virtual void BindRows()
        {
            dirty = false;
            var adapter = RawAdapter;
            var count = adapter == null ? 0 : adapter.Count;
            RemoveRows();
            var bound = new List<View>();
            for (int i = 0; i < count; i++)
            {
                var convert = i < rows.Count ? rows[i] : null;
                var row = Bind(adapter, i, convert);
                if (row.Parent is ViewGroup && row.Parent != this)
                {
                    ((ViewGroup)row.Parent).RemoveView(row);
                }
                bound.Add(row);
            }
            rows.Clear();
            rows.AddRange(bound);
            foreach (var view in rows.Concat(footers))
            {
                if (view.Parent == null)
                {
                    Children.Add(view);
                    view.Parent = this;
                }
            }
        }

        internal virtual View Bind(IAdapter adapter, int position, View convertView)
        {
            return adapter.GetView(position, convertView, this);
        }

        /// <summary>All the rows and footers in order, as the item positions count them.</summary>
        internal IList<View> AllRows
        {
            get { return rows.Concat(footers).ToList(); }
        }

        /// <summary>The layout pass: rows bound, and a new selection told to the listeners.</summary>
        internal virtual void Layout()
        {
            if (dirty)
            {
                BindRows();
            }
            if (selected != notifiedSelection)
            {
                notifiedSelection = selected;
                if (selected >= 0 && ItemSelected != null)
                {
                    ItemSelected(this, new ItemSelectedEventArgs(selected));
                }
            }
        }

        sealed class Observer : Android.Database.DataSetObserver
        {
            readonly AdapterView owner;

            public Observer(AdapterView owner) { this.owner = owner; }

            public override void OnChanged() { owner.DataChanged(); }

            public override void OnInvalidated() { owner.DataChanged(); }
        }

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(AdapterView parent, int position)
            {
                Parent = parent;
                Position = position;
            }

            public AdapterView Parent { get; private set; }
            public int Position { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            /// <summary>
            /// Holds only the position, whereas Xamarin's ItemSelectedEventArgs also carries
            /// Parent, View and Id.
            /// </summary>
            internal ItemSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual T Adapter
        {
            get { return adapter; }
            set
            {
                var old = adapter;
                adapter = value;
                SetAdapterInternal(old, value);
            }
        }

        internal override IAdapter RawAdapter { get { return adapter; } }
    }

    /// <summary>
    /// A list showing a window of VisibleRows rows from FirstVisiblePosition; the Scroll listeners hear of the
    /// window on each layout, as Android's do, and when the device scrolls the list to its end.
    /// </summary>
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        /// <summary>How many rows fit on the stand-in's screen.</summary>
        internal const int VisibleRows = 8;

        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ScrollEventArgs> Scroll;

        int FirstVisiblePosition { get; set; }

        /// <summary>The row shown as chosen: nothing the device shows.</summary>
        public void SetItemChecked(int position, bool value)
        {
        }

        public void InvalidateViews()
        {
            dirty = true;
            Phone.RequestLayout();
        }

        internal override void Layout()
        {
            base.Layout();
            FireScroll();
        }

        void FireScroll()
        {
            // The window size is the fixed VisibleRows, not measured row heights as on Android.
            // With 20 items and FirstVisiblePosition 15, the first position is clamped to 12 and 8
            // rows are visible.
            var total = Count;
            FirstVisiblePosition = Math.Max(0, Math.Min(FirstVisiblePosition, total - VisibleRows));
            var visible = Math.Min(VisibleRows, total - FirstVisiblePosition);
            if (Scroll != null)
            {
                Scroll(this, new ScrollEventArgs(FirstVisiblePosition, visible, total));
            }
        }

        /// <summary>The device scrolls the list to its end.</summary>
        internal void ScrollToEnd()
        {
            ScrollTo(Count);
        }

        internal void ScrollTo(int position)
        {
            FirstVisiblePosition = Math.Max(0, Math.Min(position, Count - VisibleRows));
            FireScroll();
        }

        public class ScrollEventArgs : EventArgs
        {
            internal ScrollEventArgs(int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                FirstVisibleItem = firstVisibleItem;
                VisibleItemCount = visibleItemCount;
                TotalItemCount = totalItemCount;
            }

            public int FirstVisibleItem { get; private set; }
            public int VisibleItemCount { get; private set; }
            public int TotalItemCount { get; private set; }
        }

    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void AddFooterView(View v)
        {
            footers.Add(v);
            DataChanged();
        }

        public bool RemoveFooterView(View v)
        {
            var removed = footers.Remove(v);
            if (removed)
            {
                RemoveView(v);
                DataChanged();
            }
            return removed;
        }

        public void SetSelectionAfterHeaderView()
        {
            ScrollTo(0);
        }

        public override void SetSelection(int position)
        {
            ScrollTo(position);
        }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int NumColumns { get; set; } = 1;

        internal override void ApplyAttributes(XmlAttributeSet attrs)
        {
            NumColumns = attrs.GetAttributeIntValue(XmlAttributeSet.AndroidNs, "numColumns", 1);
        }
    }

    /// <summary>Shows its selected item (the adapter's view for it); the device picks another by its number.</summary>
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal override bool SelectsFirst { get { return true; } }

        internal override void BindRows()
        {
            dirty = false;
            var adapter = RawAdapter;
            var position = SelectedItemPosition;
            var old = rows.FirstOrDefault();
            foreach (var child in Children.ToList())
            {
                Children.Remove(child);
                child.Parent = null;
            }
            rows.Clear();
            if (adapter == null || position < 0 || position >= adapter.Count)
            {
                return;
            }
            var view = adapter.GetView(position, old, this);
            if (view.Parent is ViewGroup)
            {
                ((ViewGroup)view.Parent).RemoveView(view);
            }
            rows.Add(view);
            Children.Add(view);
            view.Parent = this;
        }

        public override void SetSelection(int position)
        {
            base.SetSelection(position);
            dirty = true;
        }

        /// <summary>The view of the selected item: the one row a spinner shows.</summary>
        internal override View SelectedView
        {
            get { return rows.FirstOrDefault(); }
        }

        /// <summary>The texts of the items in the drop-down, as the adapter gives them.</summary>
        internal IList<View> Options()
        {
            var adapter = RawAdapter as ISpinnerAdapter;
            var options = new List<View>();
            if (adapter == null)
            {
                return options;
            }
            for (int i = 0; i < adapter.Count; i++)
            {
                options.Add(adapter.GetDropDownView(i, null, this));
            }
            return options;
        }
    }

    /// <summary>
    /// An EditText that asks its adapter's Filter for suggestions as the text changes (from Threshold characters);
    /// the suggestions are shown under it and the device picks one by its number.
    /// </summary>
    public class AutoCompleteTextView : EditText, Filter.IFilterListener
    {
        IListAdapter adapter;
        bool replacing;

        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// defStyle is ignored, whereas Android applies it as the default style attribute.
        /// </summary>
        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs)
        {
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        internal int Threshold { get; private set; } = 2;

        internal bool IsPopupShowing { get; private set; }

        public IListAdapter Adapter
        {
            get { return adapter; }
            set { adapter = value; }
        }

        internal DropDown Popup { get; private set; }

        internal override void OnTextSet(string value)
        {
            if (replacing || adapter == null || !IsShown)
            {
                return;
            }
            if (value.Length >= Threshold)
            {
                PerformFiltering(new Java.Lang.String(value), 0);
            }
            else
            {
                DismissDropDown();
            }
        }

        protected virtual void PerformFiltering(Java.Lang.ICharSequence text, int keyCode)
        {
            var filterable = adapter as IFilterable;
            if (filterable != null)
            {
                filterable.Filter.InvokeFilter(text, this);
            }
        }

        public virtual void OnFilterComplete(int count)
        {
            if (count > 0 && IsShown)
            {
                ShowDropDown();
            }
            else
            {
                DismissDropDown();
            }
        }

        void ShowDropDown()
        {
            if (Popup == null)
            {
                Popup = new DropDown(Context, this);
            }
            Popup.Adapter = adapter;
            IsPopupShowing = true;
            Phone.RequestLayout();
        }

        void DismissDropDown()
        {
            IsPopupShowing = false;
        }

        /// <summary>The device picks suggestion N: the text becomes it, then ItemClick fires.</summary>
        internal void PickSuggestion(int position)
        {
            var item = adapter.GetItem(position);
            replacing = true;
            try
            {
                Text = Convert.ToString(item);
            }
            finally
            {
                replacing = false;
            }
            DismissDropDown();
            if (ItemClick != null)
            {
                ItemClick(this, new AdapterView.ItemClickEventArgs(Popup, position));
            }
        }

        /// <summary>The list of suggestions under the text.</summary>
        internal sealed class DropDown : ListView
        {
            public DropDown(Context context, AutoCompleteTextView owner) : base(context)
            {
                Owner = owner;
            }

            public AutoCompleteTextView Owner { get; private set; }
        }
    }

    /// <summary>A menu of items from the app's Resources/menu XML, shown as a popup the device presses an item of.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        /// <summary>
        /// The anchor is not kept, so the popup is not placed against it as Android places it.
        /// </summary>
        public PopupMenu(Context context, View anchor)
        {
            Context = context;
            Menu = new PopupMenuMenu();
            MenuInflater = new MenuInflater(context);
        }

        internal Context Context { get; private set; }

        public IMenu Menu { get; private set; }

        public MenuInflater MenuInflater { get; private set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Show()
        {
            new Popup(this).Show();
        }

        internal void Click(IMenuItem item)
        {
            if (MenuItemClick != null)
            {
                MenuItemClick(this, new MenuItemClickEventArgs(item));
            }
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            internal MenuItemClickEventArgs(IMenuItem item)
            {
                Item = item;
            }

            public IMenuItem Item { get; private set; }
        }

        sealed class Popup : Android.App.Dialog
        {
            readonly PopupMenu menu;

            public Popup(PopupMenu menu) : base(menu.Context, 0)
            {
                this.menu = menu;
            }

            internal override IEnumerable<string> Describe()
            {
                foreach (var item in ((PopupMenuMenu)menu.Menu).Items)
                {
                    yield return (item.IsChecked ? "(x) " : "( ) ") + item.TitleFormatted;
                }
            }

            internal override IEnumerable<KeyValuePair<string, Action>> Buttons()
            {
                foreach (var item in ((PopupMenuMenu)menu.Menu).Items.ToList())
                {
                    var chosen = item;
                    yield return new KeyValuePair<string, Action>(item.TitleFormatted.ToString(), () =>
                    {
                        Dismiss();
                        menu.Click(chosen);
                    });
                }
            }
        }
    }

}

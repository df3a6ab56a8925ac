// Stand-in for the Android platform: Android.Widget (text, buttons, images, layouts, lists, adapters, toasts).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>Text on screen: its text, hint, error, colours, and the text and editor events.</summary>
    public partial class TextView : View
    {
        readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        string text = "";
        Java.Lang.ICharSequence textFormatted;

        public TextView(Context context) : base(context) { }

        public string Text
        {
            get => text;
            set => SetText(value, null);
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => textFormatted ?? new Java.Lang.String(text);
            set => SetText(value?.ToString(), value);
        }

        void SetText(string value, Java.Lang.ICharSequence formatted)
        {
            value ??= "";
            // Only length filters run here, cutting the text to Max; other filters are skipped,
            // unlike Android, whose setText passes the new text through every filter.
            foreach (var filter in Filters)
                if (filter is InputFilterLengthFilter length && value.Length > length.Max) value = value.Substring(0, length.Max);
            var before = text;
            textFormatted = formatted;
            // Unchanged text returns before any watcher or event; Android's setText notifies them
            // even when the new text equals the old.
            if (before == value) return;
            var beforeSeq = new Java.Lang.String(before);
            foreach (var w in watchers.ToArray()) w.BeforeTextChanged(beforeSeq, 0, before.Length, value.Length);
            text = value;
            var afterSeq = new Java.Lang.String(value);
            foreach (var w in watchers.ToArray()) w.OnTextChanged(afterSeq, 0, before.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(afterSeq, 0, before.Length, value.Length));
            var editable = new SpannableStringBuilder(value);
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(editable);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
        }

        public string Hint { get; set; }
        public string Error { get; set; }
        public Typeface Typeface { get; private set; }
        public IMovementMethod MovementMethod { get; set; }
        internal Color TextColor { get; private set; }
        internal Color HintTextColor { get; private set; }
        internal TypefaceStyle TypefaceStyle { get; private set; }
        internal IInputFilter[] Filters { get; private set; } = new IInputFilter[0];

        /// <summary>The compound drawables (left, top, right, bottom) as resource ids; 0 for none.</summary>
        internal int[] CompoundDrawableIds { get; } = new int[4];

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        internal IOnEditorActionListener EditorActionListener { get; private set; }

        /// <summary>The keyboard's action key for this field (android:imeOptions); Done when the layout names none.</summary>
        internal ImeAction ImeOptions { get; set; } = ImeAction.Done;

        /// <summary>A tap on a text with links (LinkMovementMethod) reaches its clickable span.</summary>
        public override bool PerformClick()
        {
            // Any click starts the first clickable span, wherever it lies; on Android a link
            // movement method answers a touch over a span, and performClick alone opens no link.
            if (MovementMethod is LinkMovementMethod && textFormatted is SpannableString spannable)
                foreach (var span in spannable.Spans)
                    if (span.What is Android.Text.Style.ClickableSpan link)
                    {
                        link.OnClick(this);
                        return true;
                    }
            return base.PerformClick();
        }

        public void SetTextColor(Color color) => TextColor = color;
        public void SetHintTextColor(Color color) => HintTextColor = color;

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }

        public void SetFilters(IInputFilter[] filters) => Filters = filters ?? new IInputFilter[0];

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            CompoundDrawableIds[0] = left;
            CompoundDrawableIds[1] = top;
            CompoundDrawableIds[2] = right;
            CompoundDrawableIds[3] = bottom;
        }

        /// <summary>
        /// The drawables are ignored and only the stored resource ids are cleared; Android shows
        /// the given drawables beside the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            Array.Clear(CompoundDrawableIds, 0, 4);
        }

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        public void SetOnEditorActionListener(IOnEditorActionListener l) => EditorActionListener = l;

        /// <summary>The keyboard's action key: the listener, then the EditorAction handlers.</summary>
        internal bool OnEditorAction(ImeAction actionCode)
        {
            bool handled = EditorActionListener != null && EditorActionListener.OnEditorAction(this, actionCode, null);
            if (EditorAction != null)
            {
                var e = new EditorActionEventArgs(true, actionCode, null);
                EditorAction(this, e);
                handled |= e.Handled;
            }
            return handled;
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            internal KeyEvent Event { get; }
        }

        public partial interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, [Android.Runtime.GeneratedEnum] ImeAction actionId, KeyEvent e);
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { FocusableInTouchMode = true; }

        public bool ShowSoftInputOnFocus { get; set; } = true;
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    /// <summary>A two-state button: Checked, the CheckedChange event and its listener.</summary>
    public abstract partial class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChangeListener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal IOnCheckedChangeListener CheckedChangeListener { get; private set; }

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => CheckedChangeListener = listener;

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            internal bool IsChecked { get; }
        }

        public partial interface IOnCheckedChangeListener : Android.Runtime.IJavaObject
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
            CheckedChange += (sender, e) =>
            {
                if (!e.IsChecked || !(Parent is RadioGroup group)) return;
                foreach (var other in group.Children)
                    if (other != this && other is RadioButton radio) radio.Checked = false;
            };
        }
    }

    /// <summary>Radio buttons of which one at most is checked.</summary>
    public partial class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
    }

    /// <summary>An image: the resource id or bitmap it shows.</summary>
    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        internal int ImageResource { get; private set; }
        internal Bitmap ImageBitmap { get; private set; }
        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
            ImageBitmap = null;
            Drawable = resId == 0 ? null : new ResourceDrawable(resId);
        }

        public void SetImageBitmap(Bitmap bm)
        {
            ImageResource = 0;
            ImageBitmap = bm;
            Drawable = bm == null ? null : new BitmapDrawable(bm);
        }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
    }

    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }

        internal DateTime DateTime { get; set; } = DateTime.Today;

        /// <summary>Bounds in milliseconds since the epoch (UTC), as in Java.</summary>
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
    }

    /// <summary>A view showing the items of an adapter; ItemClick and ItemSelected when the host delivers them.</summary>
    public abstract partial class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        internal int SelectedItemPosition { get; private set; } = -1;

        /// <summary>The row view last shown for the selected item.</summary>
        public View SelectedView { get; protected set; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        protected abstract IAdapter RawAdapter { get; }

        internal int ItemCount => RawAdapter?.Count ?? 0;

        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);

        public virtual void SetSelection(int position) => Select(position, true);

        /// <summary>A tap on row <paramref name="position"/>.</summary>
        internal bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        private protected int notifiedPosition = -1;

        /// <summary>Selects a row; ItemSelected is raised when <paramref name="notify"/> and the row differs from the one last told.</summary>
        protected void Select(int position, bool notify)
        {
            if (RawAdapter == null || position < 0 || position >= RawAdapter.Count) return;
            SelectedItemPosition = position;
            SelectedView = RawAdapter.GetView(position, null, this);
            if (notify) NotifySelection();
        }

        /// <summary>The host's `select`: the user picks row <paramref name="position"/>.</summary>
        internal void PerformSelect(int position) => Select(position, true);

        /// <summary>Tells the ItemSelected handlers of the selected row, once per change (as the layout pass does on Android).</summary>
        internal void NotifySelection()
        {
            if (RawAdapter == null || SelectedItemPosition < 0 || SelectedItemPosition >= RawAdapter.Count || SelectedItemPosition == notifiedPosition) return;
            notifiedPosition = SelectedItemPosition;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, SelectedView, SelectedItemPosition, RawAdapter.GetItemId(SelectedItemPosition)));
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            internal AdapterView Parent { get; }
            internal View View { get; }
            public int Position { get; }
            internal long Id { get; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            internal AdapterView Parent { get; }
            internal View View { get; }
            public int Position { get; }
            internal long Id { get; }
        }

        public partial interface IOnItemClickListener : Android.Runtime.IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }
    }

    public abstract partial class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
    }

    /// <summary>
    /// A vertical list: its adapter, header views and checked item. After the adapter is set or its data
    /// changes, the next pass of the looper makes the rows: the header views, then GetView for each item.
    /// </summary>
    public partial class ListView : AbsListView
    {
        readonly List<View> headerViews = new List<View>();
        IListAdapter adapter;
        bool layoutRequested;

        public ListView(Context context) : base(context) { }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.DataSetChanged -= OnDataSetChanged;
                adapter = value;
                if (value is BaseAdapter added) added.DataSetChanged += OnDataSetChanged;
                RequestLayout();
            }
        }

        protected override IAdapter RawAdapter => Adapter;

        internal IReadOnlyList<View> HeaderViews => headerViews;
        public int DividerHeight { get; set; }
        public int CheckedItemPosition { get; private set; } = -1;

        public void AddHeaderView(View v)
        {
            headerViews.Add(v);
            RequestLayout();
        }

        public bool RemoveHeaderView(View v)
        {
            RequestLayout();
            return headerViews.Remove(v);
        }

        void OnDataSetChanged(object sender, EventArgs e) => RequestLayout();

        void RequestLayout()
        {
            if (layoutRequested) return;
            layoutRequested = true;
            Android.App.Application.Platform.Post(LayoutRows);
        }

        /// <summary>The rows: header views first; positions count them, as on Android.</summary>
        void LayoutRows()
        {
            layoutRequested = false;
            RemoveAllViews();
            foreach (var header in headerViews) AddView(header);
            if (adapter == null) return;
            int count = adapter.Count;
            // Every item's row is made at once with no recycled view passed in; Android's list
            // makes only the rows that fit on screen and hands back scrolled-off rows as
            // convertView.
            for (int i = 0; i < count; i++) AddView(adapter.GetView(i, null, this));
        }

        /// <summary>A tap on row <paramref name="position"/> (headers included): a row view with its own click handler takes it, else ItemClick.</summary>
        internal bool PerformRowClick(int position)
        {
            if (position < 0 || position >= Children.Count) return false;
            if (Children[position].PerformClick()) return true;
            int item = position - headerViews.Count;
            long id = adapter != null && item >= 0 && item < adapter.Count ? adapter.GetItemId(item) : -1;
            return PerformItemClick(Children[position], position, id);
        }

        public void SetItemChecked(int position, bool value)
        {
            // Recorded whatever the choice mode, with no row redrawn; Android ignores
            // setItemChecked while the list's choice mode is none.
            if (value) CheckedItemPosition = position;
            else if (CheckedItemPosition == position) CheckedItemPosition = -1;
        }
    }

    /// <summary>A drop-down: its adapter and selected item.</summary>
    public partial class Spinner : AbsSpinner
    {
        ISpinnerAdapter adapter;

        public Spinner(Context context) : base(context) { }

        public ISpinnerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                notifiedPosition = -1; // a new adapter: the layout pass tells the selection again, as on Android
                if (value != null && value.Count > 0)
                {
                    Select(0, false);
                    Android.App.Application.Platform.Post(NotifySelection);
                }
            }
        }

        protected override IAdapter RawAdapter => adapter;
    }

    public abstract partial class AbsSpinner : AdapterView
    {
        protected AbsSpinner(Context context) : base(context) { }
    }

    public partial interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IListAdapter : IAdapter
    {
    }

    public partial interface ISpinnerAdapter : IAdapter
    {
    }

    /// <summary>The base of list and spinner adapters.</summary>
    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;

        /// <summary>Raised when the data changed and the views showing it should be made again.</summary>
        internal event EventHandler DataSetChanged;

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => Android.Runtime.JavaConvert.ToJavaObject(this[position]);
    }

    /// <summary>An adapter over a list of items, each shown as text in a row layout.</summary>
    public partial class ArrayAdapter : BaseAdapter
    {
        readonly List<object> items = new List<object>();
        readonly Context context;
        readonly int resource;

        public ArrayAdapter(Context context, int resource)
        {
            this.context = context;
            this.resource = resource;
        }

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource)
        {
            foreach (var o in objects) items.Add(o);
        }

        /// <summary>An adapter over a string-array resource (the host reads the values).</summary>
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
            => new ArrayAdapter(context, textViewResId, Android.App.Application.Platform.GetStringArray(textArrayResId));

        internal int DropDownViewResource { get; private set; }

        public override int Count => items.Count;
        public override long GetItemId(int position) => position;
        public override Java.Lang.Object GetItem(int position) => Android.Runtime.JavaConvert.ToJavaObject(items[position]);

        protected void AddItem(object item)
        {
            items.Add(item);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Only stored: no drop-down row is made with this layout here, while Android uses it for
        /// the spinner's drop-down list.
        /// </summary>
        public void SetDropDownViewResource(int resource) => DropDownViewResource = resource;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // A row that is not itself a text view falls back to a child with id text1, and is
            // left blank without one; Android's ArrayAdapter, made without a field id, throws
            // IllegalStateException when the row is not a TextView.
            var textView = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (textView != null) textView.Text = items[position]?.ToString();
            return view;
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource) { }

        public void Add(T item) => AddItem(item);
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>A short message; the host prints the toasts shown.</summary>
    public partial class Toast : Java.Lang.Object
    {
        Toast(Context context, string text, ToastLength duration)
        {
            Context = context;
            Text = text;
            Duration = duration;
        }

        internal Context Context { get; }
        internal string Text { get; }
        internal ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        public void Show() => Android.App.Application.Platform.ShowToast(this);
    }
}

// Stand-in for the Android platform: AndroidX.RecyclerView.Widget.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// A list of rows made by an adapter. After SetAdapter or a Notify*, the next pass of the
    /// looper asks the adapter for its rows and binds a view holder to each.
    /// </summary>
    public partial class RecyclerView : ViewGroup
    {
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        Adapter adapter;
        LayoutManager layoutManager;
        bool layoutRequested;

        public RecyclerView(Context context) : base(context) { }

        internal const int RowWidth = 1080, RowHeight = 200;

        public bool HasFixedSize { get; set; }

        /// <summary>The bound rows, by adapter position.</summary>
        internal IReadOnlyList<ViewHolder> ViewHolders => holders;

        public void SetAdapter(Adapter newAdapter)
        {
            adapter?.Observers.Remove(this);
            adapter = newAdapter;
            adapter?.Observers.Add(this);
            holders.Clear();
            RemoveAllViews();
            RequestLayout();
        }

        public LayoutManager GetLayoutManager() => layoutManager;

        public void SetLayoutManager(LayoutManager layout)
        {
            if (layoutManager != null) layoutManager.RecyclerView = null;
            layoutManager = layout;
            if (layout != null) layout.RecyclerView = this;
            RequestLayout();
        }

        /// <summary>Rows are not animated here.</summary>
        public void SetItemAnimator(ItemAnimator animator) { }

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        public void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);

        /// <summary>The swipe helpers attached to the list.</summary>
        internal IEnumerable<ItemTouchHelper> TouchHelpers => decorations.FindAll(d => d is ItemTouchHelper).ConvertAll(d => (ItemTouchHelper)d);

        /// <summary>The whole list is on screen: it can scroll in neither direction.</summary>
        public bool CanScrollVertically(int direction) => false;

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);

        /// <summary>The rows changed one by one since the last layout; null when the whole list changed.</summary>
        internal HashSet<int> ChangedRows { get; private set; }

        void RequestLayout(int changedRow)
        {
            ChangedRows = new HashSet<int> { changedRow };
            layoutRequested = true;
            Android.App.Application.Platform.Post(LayoutChildren);
        }

        internal void RequestLayout()
        {
            ChangedRows = null;
            if (layoutRequested) return;
            layoutRequested = true;
            Android.App.Application.Platform.Post(LayoutChildren);
        }

        /// <summary>Binds a view holder to every row of the adapter, reusing holders of the same view type.</summary>
        void LayoutChildren()
        {
            layoutRequested = false;
            // a swiped row is cleaned up when the list lays out again (clearView), as on Android
            foreach (var helper in TouchHelpers) helper.CleanUpSwiped(ChangedRows);
            ChangedRows = null;
            if (adapter == null || layoutManager == null) return;
            var old = new List<ViewHolder>(holders);
            holders.Clear();
            RemoveAllViews();
            int count = adapter.ItemCount;
            for (int position = 0; position < count; position++)
            {
                int type = adapter.GetItemViewType(position);
                var holder = position < old.Count && old[position] != null && old[position].ItemViewType == type ? old[position] : null;
                if (holder == null)
                {
                    holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                }
                holder.AdapterPosition = position;
                holder.LayoutPosition = position;
                // notional geometry: rows one under the other, a phone's width wide
                holder.ItemView.Left = 0;
                holder.ItemView.Right = RowWidth;
                holder.ItemView.Top = position * RowHeight;
                holder.ItemView.Bottom = (position + 1) * RowHeight;
                adapter.OnBindViewHolder(holder, position);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
            foreach (var l in scrollListeners.ToArray()) l.OnScrolled(this, 0, 0);
        }

        /// <summary>Makes the rows of a list; Notify* lays the list out again.</summary>
        public abstract partial class Adapter : Java.Lang.Object
        {
            internal List<RecyclerView> Observers { get; } = new List<RecyclerView>();

            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => Changed();
            public void NotifyItemChanged(int position)
            {
                foreach (var rv in Observers.ToArray()) rv.ChangedRows?.Add(position);
                foreach (var rv in Observers.ToArray()) if (!rv.layoutRequested) rv.RequestLayout(position);
            }
            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();
            public void NotifyItemRemoved(int position) => Changed();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();

            void Changed()
            {
                foreach (var rv in Observers.ToArray()) rv.RequestLayout();
            }
        }

        /// <summary>A row's view and its place in the list.</summary>
        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            }

            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int LayoutPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView { get; set; }
        }

        public abstract partial class ItemAnimator : Java.Lang.Object
        {
        }

        public abstract partial class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }

        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
        }

        public partial class State : Java.Lang.Object
        {
        }
    }

    /// <summary>Rows one under the other.</summary>
    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }

        /// <summary>The first row fully on screen: the whole list is on screen.</summary>
        public int FindFirstCompletelyVisibleItemPosition() => RecyclerView?.ViewHolders.Count > 0 ? 0 : -1;
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>The rows are listed one after the other whatever the span count.</summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }

    public partial class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }

    /// <summary>Swipe and drag on the rows of a recycler view; the host's swipe calls the callback.</summary>
    public partial class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateSwipe = 1;

        public ItemTouchHelper(Callback callback) { TouchCallback = callback; }

        internal Callback TouchCallback { get; }
        internal RecyclerView RecyclerView { get; private set; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            RecyclerView = recyclerView;
            recyclerView?.AddItemDecoration(this);
        }

        /// <summary>The host's `swipe`: row <paramref name="position"/> swiped in <paramref name="direction"/> (Left or Right), if the callback allows it.</summary>
        internal bool PerformSwipe(int position, int direction)
        {
            var holder = RecyclerView?.FindViewHolderForAdapterPosition(position);
            if (holder == null || !TouchCallback.IsItemViewSwipeEnabled) return false;
            int swipeFlags = (TouchCallback.GetMovementFlags(RecyclerView, holder) >> 8) & 0xff;
            int relative = direction == Left ? Start : End;
            if ((swipeFlags & (direction | relative)) == 0) return false;
            // the row is drawn swiped all the way (its band under it), then the swipe is told
            var canvas = new Android.Graphics.Canvas();
            int width = holder.ItemView.Right - holder.ItemView.Left;
            TouchCallback.OnChildDraw(canvas, RecyclerView, holder, direction == Left ? -width : width, 0, ActionStateSwipe, false);
            TouchCallback.OnSwiped(holder, (swipeFlags & direction) != 0 ? direction : relative);
            Swiped = holder;
            Band = canvas.LastRect;
            return true;
        }

        /// <summary>The host's `drag`: a long press on row <paramref name="from"/> dragged to row <paramref name="to"/>, one row at a time, if the callback allows it.</summary>
        internal bool PerformDrag(int from, int to)
        {
            var holder = RecyclerView?.FindViewHolderForAdapterPosition(from);
            if (holder == null || !TouchCallback.IsLongPressDragEnabled || (TouchCallback.GetMovementFlags(RecyclerView, holder) & (Up | Down)) == 0) return false;
            int step = System.Math.Sign(to - from);
            for (int at = from; at != to; at += step)
            {
                var target = RecyclerView.FindViewHolderForAdapterPosition(at + step);
                if (target == null || !TouchCallback.OnMove(RecyclerView, RecyclerView.FindViewHolderForAdapterPosition(at), target)) break;
            }
            TouchCallback.ClearView(RecyclerView, RecyclerView.FindViewHolderForAdapterPosition(to) ?? holder);
            return true;
        }

        /// <summary>The row swiped last and the band drawn for it (in the list's coordinates), until the list lays out again.</summary>
        internal RecyclerView.ViewHolder Swiped { get; private set; }
        internal Android.Graphics.Rect Band { get; private set; }

        internal void CleanUpSwiped(ICollection<int> changedRows)
        {
            if (Swiped == null || (changedRows != null && !changedRows.Contains(Swiped.AdapterPosition))) return;
            var holder = Swiped;
            Swiped = null;
            Band = null;
            TouchCallback.ClearView(RecyclerView, holder);
        }

        public abstract partial class Callback : Java.Lang.Object
        {
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => (swipeFlags << 8) | dragFlags | ((swipeFlags | dragFlags) << 16);

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
            public virtual bool IsLongPressDragEnabled => true;
            public virtual bool IsItemViewSwipeEnabled => true;
        }
    }
}

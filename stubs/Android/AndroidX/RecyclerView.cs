// Stand-in for AndroidX.RecyclerView (AndroidX.RecyclerView.Widget): the recycler asks its adapter for a holder per item
// and binds every item whenever the adapter is set or notifies a change, reusing the holders it already has, as Android
// does; the item views are its children.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        private readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        private Adapter _adapter;
        private LayoutManager _layout;
        private bool _rebuildPosted, _scrollPosted;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public bool NestedScrollingEnabled { get; set; }
        // Stand-in: the holders bound for the current items, in order (their item views are the children).
        public IReadOnlyList<ViewHolder> ViewHolders { get; private set; } = new List<ViewHolder>();

        // A layout manager set aside has no items, as on Android: it shows none as visible.
        public void SetLayoutManager(LayoutManager layout) { if (_layout != null) _layout.ItemCount = 0; _layout = layout; if (layout != null) layout.ItemCount = ChildCount; }
        public LayoutManager GetLayoutManager() => _layout;
        public Adapter GetAdapter() => _adapter;

        public void SetAdapter(Adapter adapter)
        {
            _adapter?.Views.Remove(this);
            _adapter = adapter;
            adapter?.Views.Add(this);
            ViewHolders = new List<ViewHolder>();   // the old adapter's holders are not reused
            Rebuild();
        }

        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);
        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);

        internal void Rebuild()
        {
            if (!AndroidDevice.IsUiThread)
            {
                if (!_rebuildPosted) { _rebuildPosted = true; AndroidDevice.Post(() => { _rebuildPosted = false; Rebuild(); }); }
                return;
            }
            RemoveAllViews();
            var holders = new List<ViewHolder>();
            var scrap = ViewHolders.ToList();
            var count = _adapter?.ItemCount ?? 0;
            for (var position = 0; position < count; position++)
            {
                var type = _adapter.GetItemViewType(position);
                var holder = scrap.FirstOrDefault(h => h.ItemViewType == type);
                if (holder != null) scrap.Remove(holder);
                else holder = _adapter.OnCreateViewHolder(this, type);
                holder.ItemViewType = type;
                holder.AdapterPosition = position;
                _adapter.OnBindViewHolder(holder, position);
                AddView(holder.ItemView);
                holders.Add(holder);
            }
            ViewHolders = holders;
            if (_layout != null) _layout.ItemCount = count;
            // As after a layout pass on Android, scroll listeners hear OnScrolled(0, 0) once the current step is done.
            if (!_scrollPosted)
            {
                _scrollPosted = true;
                AndroidDevice.Post(() => { _scrollPosted = false; foreach (var l in _scrollListeners.ToList()) l.OnScrolled(this, 0, 0); });
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Views = new List<RecyclerView>();

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged() { foreach (var v in Views.ToList()) v.Rebuild(); }
            public void NotifyItemChanged(int position) => NotifyDataSetChanged();
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();
            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();
            public void NotifyItemMoved(int fromPosition, int toPosition) => NotifyDataSetChanged();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => NotifyDataSetChanged();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => NotifyDataSetChanged();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) => ItemView = itemView;
            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = NoPosition;
            public int LayoutPosition => AdapterPosition;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
            /// <summary>
            /// Saves and restores nothing, so the scroll position is not kept across a state save,
            /// unlike LinearLayoutManager on Android.
            /// </summary>
            public IParcelable OnSaveInstanceState() => new Bundle();
            public void OnRestoreInstanceState(IParcelable state) { }
            /// <summary>
            /// Does nothing here, so no scroll happens toward TargetPosition, whereas Android
            /// scrolls toward it.
            /// </summary>
            public void StartSmoothScroll(SmoothScroller smoothScroller) { }
        }

        public abstract class SmoothScroller : Java.Lang.Object
        {
            public int TargetPosition { get; set; } = NoPosition;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }
    }

    // Every item is laid out, so every item counts as visible.
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; ReverseLayout = reverseLayout; }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;
        public int FindLastVisibleItemPosition() => ItemCount - 1;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        private SpanSizeLookup _lookup;
        public GridLayoutManager(Context context, int spanCount) : base(context) => SpanCount = spanCount;
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) => SpanCount = spanCount;
        public int SpanCount { get; set; }
        public bool AutoMeasureEnabled { get; set; }
        public void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup) => _lookup = spanSizeLookup;
        public SpanSizeLookup GetSpanSizeLookup() => _lookup;

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }
    }

    public class LinearSmoothScroller : RecyclerView.SmoothScroller
    {
        public LinearSmoothScroller(Context context) { }
        protected virtual float CalculateSpeedPerPixel(DisplayMetrics displayMetrics) => 25f / displayMetrics.DensityDpi;
        protected virtual int VerticalSnapPreference => 0;
        protected virtual int HorizontalSnapPreference => 0;
    }
}

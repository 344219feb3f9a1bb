// Stand-in for the AndroidX layout widgets: CardView, ConstraintLayout, CoordinatorLayout, SwipeRefreshLayout, ViewPager.
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.CardView.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        /// <summary>
        /// The colours are ignored here, while AndroidX sets them as the refresh spinner's colours.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds) { }

        // Stand-in for the pull-down gesture: shows the spinner and raises Refresh.
        public void PullToRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    // Every page is instantiated (the adapter adds its views to the pager) whenever the adapter is set or changes.
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int OffscreenPageLimit { get; set; }
        public int PageMargin { get; set; }
        public int CurrentItem { get; set; }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null) _adapter.Changed -= Rebuild;
                _adapter = value;
                if (value != null) value.Changed += Rebuild;
                Rebuild();
            }
        }

        private void Rebuild()
        {
            RemoveAllViews();
            for (var i = 0; i < (_adapter?.Count ?? 0); i++)
                if (_adapter.InstantiateItem(this, i) is View page && page.Parent == null) AddView(page);
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        /// <summary>
        /// Returns null when not overridden, where the AndroidX PagerAdapter throws
        /// UnsupportedOperationException; Rebuild then adds no view for that page.
        /// </summary>
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }
}

/*
 * Extends the nested scroll view so other code can follow its scrolling. On each scroll change it
 * first passes the raw offsets to the settable ScrollEventHandler, then raises ScrollChanged. It
 * then measures how far the last child's bottom edge lies below the visible bottom edge. It raises
 * ScrollReachedBottom when that gap is 0 and ScrollMovedOutFromBottom when it is 2 or more. The
 * view's own OnDraw is overridden to do nothing.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidX.Core.Widget;
using GalmeDor.Droid.Helpers;

namespace GalmeDor.Droid.UI
{
    public class ExtendedScrollView : NestedScrollView
    {
        public delegate void ScrollChangedEventHandler(object sender, EventArgs e);
        public delegate void ScrollReachedBottomEventHandler(object sender, EventArgs e);
        public delegate void ScrollMovedOutFromBottomEventHandler(object sender, EventArgs e);
        public event ScrollChangedEventHandler ScrollChanged;        
        public event ScrollReachedBottomEventHandler ScrollReachedBottom;        
        public event ScrollMovedOutFromBottomEventHandler ScrollMovedOutFromBottom;
        public EventHandler<ExtendedScrollEventArgs> ScrollEventHandler { get; set; }

        public ExtendedScrollView(Context context) : base(context)
        {
            // Starts as a no-op delegate because OnScrollChanged invokes ScrollEventHandler with
            // no null check. Setting it to null would throw on the next scroll.
            ScrollEventHandler = new EventHandler<ExtendedScrollEventArgs>((sender, e) => { });
        }
        public ExtendedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ScrollEventHandler = new EventHandler<ExtendedScrollEventArgs>((sender, e) => { });
        }
        public ExtendedScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            ScrollEventHandler = new EventHandler<ExtendedScrollEventArgs>((sender, e) => { });
        }

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            // ScrollEventHandler gets the offsets before the base call and before any event is
            // raised.
            ScrollEventHandler(this, new ExtendedScrollEventArgs()
            {
                l = l,
                t = t,
                oldl = oldl,
                oldt = oldt
            });
            base.OnScrollChanged(l, t, oldl, oldt);
            if (ScrollChanged != null)
                ScrollChanged(this, new EventArgs());
            // Gap between the last child's bottom and the bottom of the visible area. Example:
            // child bottom 2000, Height 800, ScrollY 1200 gives 0, which is the bottom. ScrollY
            // 1150 gives 50, which counts as moved out. A gap of 1 raises neither event. The view
            // needs at least one child.
            int marginScroll = GetChildAt(ChildCount - 1).Bottom - (Height + ScrollY);
            if (marginScroll == 0 && ScrollReachedBottom != null)
            {
                ScrollReachedBottom(this, new EventArgs());
            }
            if (marginScroll >= 2 && ScrollMovedOutFromBottom != null)
            {
                ScrollMovedOutFromBottom(this, new EventArgs());
            }
        }
        /// <summary>
        /// Empty body, so this view's own draw step paints nothing. Children are drawn through the
        /// framework's separate dispatch.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
        }
    }

    /// <summary>
    /// Carries the four values OnScrollChanged receives: the new horizontal and vertical offsets
    /// and the previous ones.
    /// </summary>
    public class ExtendedScrollEventArgs : EventArgs
    {
        public int l { get; set; }
        public int t { get; set; }
        public int oldl { get; set; }
        public int oldt { get; set; }
    }
}

// Stand-in for AndroidX.AppCompat (AndroidX.AppCompat.App, AndroidX.AppCompat.Widget) and AndroidX.Core
// (AndroidX.Core.Content, AndroidX.Core.Widget, AndroidX.Core.View).
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    // A shown popup menu sits in AndroidDevice.PopupMenus until it is dismissed.
    public class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context context, View anchor) => Anchor = anchor;
        public View Anchor { get; }
        public IMenu Menu { get; } = new MenuImpl();
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;

        public void Show() { if (!AndroidDevice.PopupMenus.Contains(this)) AndroidDevice.PopupMenus.Add(this); }

        public void Dismiss()
        {
            if (!AndroidDevice.PopupMenus.Remove(this)) return;
            DismissEvent?.Invoke(this, new DismissEventArgs(this));
        }

        // Stand-in for tapping an item (by its title, ignoring case): raises MenuItemClick if the item is enabled, then closes.
        public bool ClickItem(string title)
        {
            for (var i = 0; i < Menu.Size(); i++)
            {
                var item = Menu.GetItem(i);
                if (!string.Equals(item.ToString(), title, StringComparison.OrdinalIgnoreCase)) continue;
                if (!item.IsEnabled) return false;
                MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
                Dismiss();
                return true;
            }
            return false;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) => Menu = menu;
            public PopupMenu Menu { get; }
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        /// <summary>
        /// Jumps straight to the position without the animation the AndroidX NestedScrollView runs.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        /// <summary>
        /// Scrolls nothing and always returns true here, unlike AndroidX, which scrolls to the top
        /// or bottom edge and returns whether it handled the request.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }
}

namespace AndroidX.Core.View
{
    // Placeholder: the app imports the namespace without using a type from it.
    public static class ViewCompat { }
}

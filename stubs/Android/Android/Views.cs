// Stand-in for Mono.Android's Android.Views (+ .Animations, .InputMethods): the view tree, touch and click dispatch,
// the layout inflater front end, menus, windows and the soft keyboard.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        private bool? _clickable;
        private EventHandler _click;
        private IOnTouchListener _touchListener;

        public View(Context context) => Context = context;
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public Context Context { get; }
        public virtual int Id { get; set; } = NoId;
        // Stand-in: the name of Id in the app's Resource.Id (null if none), for the device.
        public string IdName => ResourceTable.IdName(Id);
        public ViewGroup Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get => _clickable ?? DefaultClickable; set => _clickable = value; }
        internal virtual bool DefaultClickable => false;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool IsFocused => AndroidDevice.FocusedView == this;
        // Visible, and so are all its parents.
        public bool IsShown { get { for (var v = this; v != null; v = v.Parent) if (v.Visibility != ViewStates.Visible) return false; return true; } }
        public bool Selected { get; set; }
        public float Alpha { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        private float _x;
        public float GetX() => _x;
        public void SetX(float x) => _x = x;
        public bool KeepScreenOn { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new Drawable(resid);
        public int MinimumHeight { get; private set; }
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }

        // Nothing is measured on the console device.
        public int Width => 0;
        public int Height => 0;
        public int Left => 0;
        public int Top => 0;
        public int Right => 0;
        public int Bottom => 0;
        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        public virtual void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            if (x == oldX && y == oldY) return;
            ScrollX = x;
            ScrollY = y;
            OnScrollChanged(x, y, oldX, oldY);
        }
        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }

        public IBinder WindowToken => WindowBinder.Instance;
        public Animation Animation { get; private set; }
        public void StartAnimation(Animation animation) { Animation = animation; animation.Start(this); }
        public void ClearAnimation() => Animation = null;
        /// <summary>
        /// Empty here; Android schedules a new layout pass.
        /// </summary>
        public void RequestLayout() { }
        /// <summary>
        /// Empty here, so nothing is redrawn; Android schedules a draw that calls OnDraw.
        /// </summary>
        public void Invalidate() { }
        protected virtual void OnDraw(Canvas canvas) { }

        /// <summary>
        /// Always takes focus and returns true; Android refuses, returning false, for a view that
        /// is not focusable or not shown.
        /// </summary>
        public bool RequestFocus() { AndroidDevice.FocusedView = this; return true; }
        public void ClearFocus() { if (IsFocused) AndroidDevice.FocusedView = null; }
        public bool Post(Action action) { AndroidDevice.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { AndroidDevice.PostDelayed(action, delayMillis); return true; }

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View
        {
            var view = FindViewById(id);
            if (view == null || view is T) return (T)view;
            throw new InvalidCastException($"View {ResourceTable.IdName(id) ?? id.ToString()} is a {view.GetType().Name}, not a {typeof(T).Name}");
        }
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public event EventHandler Click { add { _click += value; Clickable = true; } remove => _click -= value; }
        public event EventHandler<TouchEventArgs> Touch;
        public void SetOnTouchListener(IOnTouchListener listener) => _touchListener = listener;

        public virtual bool PerformClick()
        {
            _click?.Invoke(this, EventArgs.Empty);
            return _click != null;
        }

        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (!Enabled) return false;
            if (_touchListener != null && _touchListener.OnTouch(this, e)) return true;
            if (Touch == null) return false;
            var args = new TouchEventArgs(true, e);
            Touch(this, args);
            return args.Handled;
        }

        // Stand-in for a finger tap, used by the device: like Android, the touch goes to this view and then up its parents
        // until one consumes it; touch listeners see Down and Up first, clickable views then get PerformClick.
        public bool Tap()
        {
            if (!IsShown) return false;
            for (var v = this; v != null; v = v.Parent)
                if (v.ConsumeTap()) return true;
            return false;
        }

        private bool ConsumeTap()
        {
            if (!Enabled) return Clickable;
            var down = DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0));
            if (!down && !Clickable) return false;
            var up = DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 0, 0));
            if (!down && !up)
            {
                if (Focusable || this is EditText) RequestFocus();
                PerformClick();
            }
            return true;
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        private sealed class WindowBinder : Java.Lang.Object, IBinder { public static readonly WindowBinder Instance = new WindowBinder(); }
    }

    public abstract class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        public int IndexOfChild(View child) => _children.IndexOf(child);

        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, LayoutParams layoutParams) { child.LayoutParameters = layoutParams; AddView(child, -1); }
        /// <summary>
        /// A child that already has a parent is moved here, where Android throws
        /// IllegalStateException; an index past the end appends here, where Android throws
        /// IndexOutOfBoundsException.
        /// </summary>
        public virtual void AddView(View child, int index)
        {
            child.Parent?.RemoveView(child);
            child.Parent = this;
            child.LayoutParameters ??= GenerateLayoutParams(new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));
            if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
        }
        public void RemoveView(View child) { if (_children.Remove(child)) child.Parent = null; }
        public void RemoveViewAt(int index) => RemoveView(GetChildAt(index));
        public void RemoveAllViews() { foreach (var c in _children) c.Parent = null; _children.Clear(); }

        // The layout parameters a child of this group gets (LinearLayout's own kind for a LinearLayout).
        internal virtual LayoutParams GenerateLayoutParams(LayoutParams p) => new MarginLayoutParams(p.Width, p.Height);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in _children)
                if (child.FindViewTraversal(id) is View found) return found;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private LayoutInflater(Context context) => Context = context;
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
            => LayoutXml.Inflate(Context, ResourceTable.Layout(resource), root, attachToRoot);
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public enum MetaKeyStates { None = 0 }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x, _y;
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; _x = x; _y = y; }
        /// <summary>
        /// The times and meta state are ignored; the event keeps only the action and the position.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
            => new MotionEvent(action, x, y);
        public MotionEventActions Action { get; }
        public float GetX() => _x;
        public float GetY() => _y;
    }

    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;
        private MotionEvent _down;

        public GestureDetector(Context context, IOnGestureListener listener) => _listener = listener;

        // Down, then Up: a fling if the finger moved (velocity taken as ten times the distance), a tap otherwise.
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down) { _down = e; return _listener.OnDown(e); }
            if (e.Action != MotionEventActions.Up || _down == null) return false;
            var down = _down;
            _down = null;
            float dx = e.GetX() - down.GetX(), dy = e.GetY() - down.GetY();
            return dx != 0 || dy != 0 ? _listener.OnFling(down, e, dx * 10, dy * 10) : _listener.OnSingleTapUp(e);
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            bool OnSingleTapUp(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
        }
    }

    public enum Keycode { Back = 4, Enter = 66 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(Keycode keyCode) => KeyCode = keyCode;
        public Keycode KeyCode { get; }
    }

    [Flags]
    public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, FillHorizontal = 7, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80 }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, AdjustResize = 16, AdjustPan = 32 }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context) => DecorView = new FrameLayout(context) { Id = Android.Resource.Id.Content };
        // The root of what the window shows.
        public ViewGroup DecorView { get; }
        public int Width { get; private set; } = ViewGroup.LayoutParams.MatchParent;
        public int Height { get; private set; } = ViewGroup.LayoutParams.WrapContent;
        public GravityFlags Gravity { get; private set; }
        public Drawable BackgroundDrawable { get; private set; }
        public void SetLayout(int width, int height) { Width = width; Height = height; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;
        /// <summary>
        /// Empty here; Android stores the mode in the window's attributes for the keyboard to use.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) { }
    }

    public static class Menu
    {
        public const int None = 0;
        public const int First = 1;
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int Order { get; }
        bool IsEnabled { get; }
        IMenuItem SetEnabled(bool enabled);
        Java.Lang.ICharSequence TitleFormatted { get; }
    }

    internal sealed class MenuImpl : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItemImpl> _items = new List<MenuItemImpl>();
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => Add(groupId, itemId, order, ResourceTable.GetString(titleRes));
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItemImpl(itemId, order, title);
            _items.Insert(_items.Count(i => i.Order <= order), item);
            return item;
        }
        public int Size() => _items.Count;
        public IMenuItem GetItem(int index) => _items[index];
        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);
    }

    internal sealed class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        private readonly string _title;
        public MenuItemImpl(int itemId, int order, string title) { ItemId = itemId; Order = order; _title = title; }
        public int ItemId { get; }
        public int Order { get; }
        public bool IsEnabled { get; private set; } = true;
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public Java.Lang.ICharSequence TitleFormatted => new Android.Text.SpannableStringBuilder(_title);
        public override string ToString() => _title;
    }
}

namespace Android.Views.Animations
{
    // Animations end at once in device time: AnimationEnd is posted to the UI thread after Duration.
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int ResourceId { get; internal set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        /// <summary>
        /// Nothing is drawn or moved and FillAfter is ignored; Android applies the transformation
        /// frame by frame while drawing the view.
        /// </summary>
        internal void Start(View view)
        {
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            AndroidDevice.PostDelayed(() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this)), Duration);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) => Animation = animation;
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) => Animation = animation;
            public Animation Animation { get; }
        }
    }

    public class TranslateAnimation : Animation
    {
        /// <summary>
        /// The deltas are ignored; Android moves the view's drawing between them.
        /// </summary>
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
    }

    public class AlphaAnimation : Animation
    {
        /// <summary>
        /// The alpha values are ignored; Android fades the view's drawing between them.
        /// </summary>
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The resource is never read: every id, even an unknown one, gives a plain Animation
        /// lasting 300 ms, while Android builds the animation from its XML and throws for an
        /// unknown id.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { ResourceId = id, Duration = 300 };
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    [Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    // The soft keyboard: shown while a text field has focus and nobody hid it.
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();
        public bool IsAcceptingText => AndroidDevice.FocusedView is EditText;
        public bool IsKeyboardShown { get; private set; }
        /// <summary>
        /// The token and flags are ignored and the keyboard always hides; Android honours the
        /// flags, so ImplicitOnly leaves an explicitly shown keyboard up.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { IsKeyboardShown = false; return true; }
        /// <summary>
        /// The view and flags are ignored; Android shows the keyboard only for the view that has
        /// input focus and returns false otherwise.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags) { IsKeyboardShown = true; return true; }
        /// <summary>
        /// Both flag sets are ignored here; the shown state simply flips.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsKeyboardShown = !IsKeyboardShown;
    }
}

// Stand-in for Mono.Android's Android.Widget: text, buttons, images, layouts, rating bar, spinner, expandable list,
// video view and Toast. Views keep their state and raise their events when the device taps, types or selects.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = "";
        private Java.Lang.ICharSequence _formatted;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public string Text
        {
            get => _text;
            set
            {
                value ??= "";
                _formatted = null;
                // In this stub, setting the same text again raises no events and returns early.
                // Android's setText notifies its text watchers even when the text has not changed.
                if (value == _text) return;
                var old = _text;
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, value.Length));
                _text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length, value.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(value));
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => _formatted ?? new SpannableStringBuilder(_text);
            set { Text = value?.ToString(); _formatted = value; }
        }

        public string Hint { get; set; }
        public int CurrentTextColor { get; private set; } = unchecked((int)0xFF000000);
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public float TextSize { get; set; } = 14;
        /// <summary>
        /// The unit is ignored here, so TextSize keeps the raw number. Android converts the size by
        /// its unit and reports it in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public Typeface Typeface { get; private set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
        /// <summary>
        /// Line spacing is dropped in this stub. Android stores it and uses it when laying out
        /// text.
        /// </summary>
        public void SetLineSpacing(float add, float mult) { }
        public bool AllCaps { get; private set; }
        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
        public float LetterSpacing { get; set; }
        public int Lines { get; private set; }
        public void SetLines(int lines) => Lines = lines;
        public Paint Paint { get; } = new Paint();
        public PaintFlags PaintFlags { get => Paint.Flags; set => Paint.Flags = value; }
        public ImeAction ImeOptions { get; set; }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        // What the keyboard's action key (or Enter, with a key event) does: raises EditorAction.
        public void OnEditorAction(ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode, null));
        public void OnEditorAction(KeyEvent keyEvent) => EditorAction?.Invoke(this, new EditorActionEventArgs(true, ImeAction.ImeNull, keyEvent));

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) => Focusable = true;
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) => Focusable = true;
        internal override bool DefaultClickable => true;
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        public void SetSelection(int index) => SelectionStart = SelectionEnd = index;
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal override bool DefaultClickable => true;
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) => IsChecked = isChecked;
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // Checking one radio button of a RadioGroup unchecks the others.
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override void Toggle() { if (!Checked) Checked = true; }
        public override bool Checked
        {
            get => base.Checked;
            set
            {
                base.Checked = value;
                if (value && Parent is RadioGroup group)
                    for (var i = 0; i < group.ChildCount; i++)
                        if (group.GetChildAt(i) is RadioButton other && other != this) other.Checked = false;
            }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        // Stand-in: the drawable resource shown (0 if none) and the colour filter.
        public int ImageResource { get; private set; }
        public Color? ColorFilter { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
        /// <summary>
        /// This stub keeps only the colour and drops the blend mode. Android applies the colour
        /// with the given mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal override bool DefaultClickable => true;
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Orientation Orientation { get; set; }
        /// <summary>
        /// Only width and height are carried over here. Android's LinearLayout also keeps the
        /// margins when the given parameters have them.
        /// </summary>
        internal override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p.Width, p.Height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) => Weight = weight;
            public float Weight { get; set; }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// The stub jumps straight to the position. Android animates the scroll.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        /// <summary>
        /// This stub always returns true and does not scroll. Android scrolls to the top or bottom
        /// and returns whether it moved the content.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// This stub always returns true without scrolling, unlike Android, which scrolls to the
        /// left or right edge.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // Setting Rating to a new value raises RatingBarChange, as Android does; Rate stands in for the user's touch (FromUser).
    public class RatingBar : ProgressBar
    {
        private float _rating;
        private bool _fromUser;
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int NumStars { get; set; } = 5;
        public float Rating
        {
            get => _rating;
            set
            {
                value = Math.Max(0, Math.Min(NumStars, value));
                if (value == _rating) return;
                _rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, _fromUser));
            }
        }
        public void Rate(float rating) { _fromUser = true; try { Rating = rating; } finally { _fromUser = false; } }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int SelectedItemPosition { get; private set; }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        // Selecting another position raises ItemSelected.
        public void SetSelection(int position)
        {
            if (position == SelectedItemPosition) return;
            SelectedItemPosition = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public interface ISpinnerAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        // Stand-in: the text shown for an item.
        string GetItemText(int position);
    }

    public class ArrayAdapter<T> : Java.Lang.Object, ISpinnerAdapter
    {
        private readonly IList<T> _items;
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) => _items = objects;
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) => _items = objects;
        public int Count => _items.Count;
        public T GetItem(int position) => _items[position];
        public string GetItemText(int position) => _items[position]?.ToString();
        public void SetDropDownViewResource(int resource) { }
        /// <summary>
        /// Does nothing in this stub. Android's ArrayAdapter tells its attached views to refresh.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ISpinnerAdapter Adapter { get; set; }
    }

    public interface IExpandableListAdapter : Android.Runtime.IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event Action Changed;
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract bool HasStableIds { get; }
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Shows every group view and, under each expanded group, its child views; tapping a group toggles it.
    public class ExpandableListView : AdapterView
    {
        private readonly HashSet<int> _expanded = new HashSet<int>();
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IExpandableListAdapter ExpandableListAdapter { get; private set; }

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (ExpandableListAdapter is BaseExpandableListAdapter old) old.Changed -= Rebuild;
            ExpandableListAdapter = adapter;
            if (adapter is BaseExpandableListAdapter b) b.Changed += Rebuild;
            _expanded.Clear();
            Rebuild();
        }

        public bool IsGroupExpanded(int groupPosition) => _expanded.Contains(groupPosition);
        public bool ExpandGroup(int groupPosition) { var r = _expanded.Add(groupPosition); Rebuild(); return r; }
        public bool CollapseGroup(int groupPosition) { var r = _expanded.Remove(groupPosition); Rebuild(); return r; }

        private void Rebuild()
        {
            RemoveAllViews();
            var adapter = ExpandableListAdapter;
            if (adapter == null) return;
            for (var g = 0; g < adapter.GroupCount; g++)
            {
                var group = g;
                var expanded = _expanded.Contains(g);
                var groupView = adapter.GetGroupView(g, expanded, null, this);
                groupView.Click += (s, e) => { if (IsGroupExpanded(group)) CollapseGroup(group); else ExpandGroup(group); };
                AddView(groupView);
                if (!expanded) continue;
                var count = adapter.GetChildrenCount(g);
                for (var c = 0; c < count; c++)
                    AddView(adapter.GetChildView(g, c, c == count - 1, null, this));
            }
        }
    }

    // Playback is pretended: the prepared listener is called (on the UI thread) once a path and a listener are set.
    public class VideoView : View
    {
        private MediaPlayer.IOnPreparedListener _listener;
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string VideoPath { get; private set; }
        public bool IsPlaying { get; private set; }
        public void SetVideoPath(string path) { VideoPath = path; Prepare(); }
        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener listener) { _listener = listener; Prepare(); }
        public void Start() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
        public void StopPlayback() => IsPlaying = false;

        private void Prepare()
        {
            var listener = _listener;
            if (listener != null && VideoPath != null) AndroidDevice.Post(() => listener.OnPrepared(new MediaPlayer()));
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        private Toast(string text) => Text = text;
        public string Text { get; }
        /// <summary>
        /// The duration is ignored here. Show records only the text in AndroidDevice.Toasts.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
        public void Show() => AndroidDevice.Toasts.Add(Text);
    }
}

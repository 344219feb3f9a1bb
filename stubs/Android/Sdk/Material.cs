// Stand-in for Google Material (Google.Android.Material.Snackbar, .TextField): a shown snackbar's text goes to
// AndroidDevice.Snackbars.
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        private Snackbar(string text) => Text = text;
        public string Text { get; }
        public static Snackbar Make(global::Android.Views.View view, string text, int duration) => new Snackbar(text);
        /// <summary>
        /// Show only appends the text to AndroidDevice.Snackbars, ignoring the duration; the real
        /// Snackbar displays the message on screen.
        /// </summary>
        public void Show() => AndroidDevice.Snackbars.Add(Text);
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

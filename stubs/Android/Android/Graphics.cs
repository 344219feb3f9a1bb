// Stand-in for Mono.Android's Android.Graphics (+ .Drawables): colours, bitmaps and typefaces as plain values.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;
        public Color(int argb) => _argb = argb;
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) => _argb = (a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;
        public int ToArgb() => _argb;

        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        // "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".
        public static Color ParseColor(string colorString)
        {
            // Beyond Android's parseColor, this also takes #RGB and #ARGB shorthand and text
            // without '#', but it knows no colour names such as "red", which Android accepts.
            var hex = colorString?.Trim().TrimStart('#') ?? throw new ArgumentException("Unknown color");
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                throw new ArgumentException("Unknown color: " + colorString);
            return new Color(unchecked((int)v));
        }

        public static implicit operator int(Color c) => c._argb;
        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }

    public class Bitmap : Java.Lang.Object
    {
        public Bitmap(int resourceId) => ResourceId = resourceId;
        public int ResourceId { get; }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Nothing is decoded and res is ignored: this stub always returns a Bitmap that only
        /// records the id, and never null as Android can.
        /// </summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap(id);
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string name) => Name = name;
        public string Name { get; }
        public static Typeface DefaultBold { get; } = new Typeface("default-bold");
        public static Typeface SansSerif { get; } = new Typeface("sans-serif");
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16 }

    public class Paint : Java.Lang.Object
    {
        public PaintFlags Flags { get; set; }
        public bool AntiAlias { get; set; }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            private Mode() { }
            public static Mode SrcIn { get; } = new Mode();
        }
    }

    public class Canvas : Java.Lang.Object { }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable() { }
        public Drawable(int resourceId) => ResourceId = resourceId;
        // Stand-in: the drawable or colour resource it came from (0 if none).
        public int ResourceId { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) => Color = color;
        public Color Color { get; }
    }
}

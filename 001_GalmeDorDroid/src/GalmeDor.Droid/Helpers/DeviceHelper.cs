/*
 * Reads the display size from the application context and converts between raw pixels and
 * density-independent units using the system display density; the orientation and tablet checks
 * compare the converted sizes.
 */
using Android.Content;
using Android.Content.Res;
using Android.Net;

namespace GalmeDor.Droid.Helpers
{
    public class DeviceHelper
    {
        public static Context Context => Android.App.Application.Context;

        public static int DeviceHeight =>
            ConvertPixelsToDp(Context.Resources.DisplayMetrics.HeightPixels);

        public static int DeviceWidth =>
            ConvertPixelsToDp(Context.Resources.DisplayMetrics.WidthPixels);

        public static bool IsPortrait => DeviceHeight > DeviceWidth;

        public static bool IsTabletView => DeviceWidth >= 600; // using this as a non-standard value for when the width responsive breaks in the Content Page.

        public static int ConvertPixelsToDp(float pixelValue)
        {
            // The cast truncates toward zero: 1080 px at density 2.75 is 392.7, returned as 392.
            var dp = (int) (pixelValue / Resources.System.DisplayMetrics.Density);
            return dp;
        }

        public static int ConvertDpToPixels(float dp)
        {
            var pixels = dp * Resources.System.DisplayMetrics.Density;
            return (int) pixels;
        }
    }
}

using Android.Content;
using Android.Widget;

namespace GalmeDor.Droid.UI
{
    // The view of a Google Ad Manager (DFP) advert slot; no advert SDK is in the build, so it stays empty.
    public class DfpAdvertControl : FrameLayout
    {
        public DfpAdvertControl(Context context) : base(context)
        {
        }
    }
}

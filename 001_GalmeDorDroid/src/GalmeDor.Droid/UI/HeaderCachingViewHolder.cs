using Android.Views;
using GalaSoft.MvvmLight.Helpers;

namespace GalmeDor.Droid.UI
{
    // The first row of a list whose header view scrolls with it.
    public class HeaderCachingViewHolder : CachingViewHolder
    {
        public HeaderCachingViewHolder(View headerView) : base(headerView)
        {
        }
    }
}

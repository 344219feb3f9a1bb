using Android.Views;
using GalaSoft.MvvmLight.Helpers;

namespace GalmeDor.Droid.UI
{
    // The row of a list that holds an advert (Resource.Layout.AdvertLayout).
    public class AdvertCachingViewHolder : CachingViewHolder
    {
        public AdvertCachingViewHolder(View itemView) : base(itemView)
        {
        }
    }
}

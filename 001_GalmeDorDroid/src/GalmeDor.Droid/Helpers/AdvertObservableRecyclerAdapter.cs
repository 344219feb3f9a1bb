/*
 * Assigns each row position one of three view types: header for the first row when enabled, advert
 * for positions in the index list, item otherwise.
 */
using GalaSoft.MvvmLight.Helpers;
using Android.Views;
using Android.OS;

using AndroidX.RecyclerView.Widget;
using System.Collections.Generic;


namespace GalmeDor.Droid.Helpers {
    public class AdvertObservableRecyclerAdapter<TItem, THolder> : ObservableRecyclerAdapter<TItem, CachingViewHolder> {
        private List<int> _advertIndexes;

        public bool FirstRowIsHeader { get; set; } = false;

        /// <summary>
        /// Positions are raw adapter positions, header row included; the list is kept by reference,
        /// so later edits to it change view types.
        /// </summary>
        public List<int> AdvertIndexes {
            get => _advertIndexes;
            set => _advertIndexes = value;
        }

        public readonly int VIEW_HOLDER_TYPE_ITEM = 1;
        public readonly int VIEW_HOLDER_TYPE_ADVERT = 10;
        public readonly int VIEW_HOLDER_TYPE_HEADER = 100;

        public AdvertObservableRecyclerAdapter(List<int> advertIndexes) {
            _advertIndexes = advertIndexes;
        }

        public override int GetItemViewType(int position) {
            // Checked first, so position 0 stays a header even if it is listed as an advert.
            if (position == 0 && FirstRowIsHeader) {
                return VIEW_HOLDER_TYPE_HEADER;
            }

            // E.g. indexes {3}: position 3 gets type 10, position 2 gets type 1.
            if (!_advertIndexes.Contains(position)) {
                return VIEW_HOLDER_TYPE_ITEM;
            } else {
                return VIEW_HOLDER_TYPE_ADVERT;
            }
        }
    }

}

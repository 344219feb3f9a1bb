/*
 * Tells a GridLayoutManager how many columns each adapter position occupies: positions listed in
 * AdvertIndexes, and position 0 when FirstRowIsHeader is set, take the full Columns width, and
 * every other item takes one column.
 */
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;

namespace GalmeDor.Droid.UI
{
    public class AdvertSpanSizeLookup : GridLayoutManager.SpanSizeLookup
    {
        public List<int> AdvertIndexes { get; set; }
        public int Columns { get; set; }
        public bool FirstRowIsHeader { get; set; }

        public AdvertSpanSizeLookup(List<int> advertIndexes, int numberOfColumns, bool firstRowIsHeader = false)
        {
            AdvertIndexes = advertIndexes;
            Columns = numberOfColumns;
            FirstRowIsHeader = firstRowIsHeader;
        }

        /// <summary>
        /// With Columns 3 and AdvertIndexes {4}, position 4 returns 3 and position 5 returns 1.
        /// </summary>
        public override int GetSpanSize(int position)
        {
            var firstRowIsHeader = position == 0 && FirstRowIsHeader;
            var isAdvertIndex = AdvertIndexes.Contains(position) || firstRowIsHeader;
            return isAdvertIndex ? Columns : 1;
        }
    }
}

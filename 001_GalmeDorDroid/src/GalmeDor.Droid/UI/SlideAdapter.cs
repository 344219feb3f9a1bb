using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace GalmeDor.Droid.UI
{
    // Pages of (heading, title, text) for a ViewPager.
    public class SlideAdapter : PagerAdapter
    {
        private readonly Context _context;
        private readonly List<Tuple<string, string, string>> _slides;

        public SlideAdapter(Context context, List<Tuple<string, string, string>> slides)
        {
            _context = context;
            // A null list becomes empty, giving a pager with no pages instead of a null reference.
            _slides = slides ?? new List<Tuple<string, string, string>>();
        }

        public override int Count => _slides.Count;

        /// <summary>
        /// The page view itself is returned as the key object, so a page matches its key only by
        /// reference.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => view == @object;

        /// <summary>
        /// Builds the page in code as a vertical stack of three text views, in tuple order.
        /// Example: (A, B, C) shows A above B above C.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var slide = _slides[position];
            var page = new LinearLayout(_context) { Orientation = Orientation.Vertical };
            page.AddView(new TextView(_context) { Text = slide.Item1 });
            page.AddView(new TextView(_context) { Text = slide.Item2 });
            page.AddView(new TextView(_context) { Text = slide.Item3 });
            container.AddView(page);
            return page;
        }

        /// <summary>
        /// Removes exactly the view that InstantiateItem returned for this position.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            container.RemoveView((View)@object);
        }
    }
}

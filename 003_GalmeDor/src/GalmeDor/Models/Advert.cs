using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class Advert : IAdvert
    {
        /// <summary>
        /// Each new advert starts with these size defaults and gets its own lists, so changing one
        /// advert's sizes leaves other adverts unchanged.
        /// </summary>
        public Advert()
        {
            DefaultSizeMobile = AdvertSize.x1x1;
            DefaultSizeTablet = AdvertSize.x1x3;
            OtherSizesMobile = new List<AdvertSize> { AdvertSize.x8x1 };
            OtherSizesTablet = new List<AdvertSize> { AdvertSize.x2x1, AdvertSize.x1x1 };
        }

        public string AdUnitId { get; set; }
        public Dictionary<string, string[]> Targeting { get; set; }
        public int Position { get; set; }
        public string WebUrl { get; set; }
        public AdvertSize DefaultSizeMobile { get; set; }
        public AdvertSize DefaultSizeTablet { get; set; }
        public List<AdvertSize> OtherSizesMobile { get; set; }
        public List<AdvertSize> OtherSizesTablet { get; set; }

        /// <summary>
        /// This is meant to be populated by the control rendering this entity to pass
        /// the actual rendered advert height back to page that tracks page redraw events. 
        /// </summary>
        public int? RenderedAdvertHeight { get; set; }
    }
}

/*
 * Facet records for grouping results. Each Facet has a list of items, and each item's count is
 * kept as a string, not a number.
 */
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class FacetItem
    {
        public string name { get; set; }
        public string type { get; set; }
        public string value { get; set; }
        public string count { get; set; }
    }

    public class Facet
    {
        public string name { get; set; }
        public string id { get; set; }
        public List<FacetItem> items { get; set; }
    }

}

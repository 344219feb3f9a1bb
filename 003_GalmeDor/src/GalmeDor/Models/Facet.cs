/*
 * Search facets, where each Facet holds a list of items and each FacetItem keeps a read-only link
 * back to its facet.
 */
using GalmeDor.Contracts.Models;
using System;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class Facet : IFacet
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<IFacetItem> Items { get; set; }
    }

    public class FacetItem : IFacetItem
    {
        /// <summary>
        /// The owner is fixed here, but the constructor does not add the item to facet.Items, so
        /// the caller does that separately.
        /// </summary>
        public FacetItem(IFacet facet)
        {
            Facet = facet;
        }

        public IFacet Facet { get; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public string Count { get; set; }
    }
}

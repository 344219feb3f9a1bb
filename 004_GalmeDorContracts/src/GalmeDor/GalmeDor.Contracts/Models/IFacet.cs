/*
 * A named facet that holds its list of selectable items.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IFacet
    {
        string Id { get; set; }
        string Name { get; set; }
        List<IFacetItem> Items { get; set; }
    }
}

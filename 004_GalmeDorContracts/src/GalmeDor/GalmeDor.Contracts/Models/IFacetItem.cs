/*
 * One facet value with a name and count, both strings; Facet is read-only.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IFacetItem
    {
        IFacet Facet { get; }
        string Name { get; set; }
        string Value { get; set; }
        string Count { get; set; }
    }
}

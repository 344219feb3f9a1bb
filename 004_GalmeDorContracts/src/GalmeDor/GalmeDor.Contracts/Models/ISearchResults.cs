/*
 * One page of search results: the items of type T, the total count, the page number, the page size
 * and the facets.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface ISearchResults<T>
    {
        List<T> ResultsList { get; set; }
        int TotalResults { get; set; }
        int Page { get; set; }
        int PageSize { get; set; }
        List<IFacet> Facets { get; set; }
    }
}

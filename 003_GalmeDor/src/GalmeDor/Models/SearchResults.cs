/*
 * One page of search results of any item type, with the total count, page number, page size and
 * the facets returned for them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class SearchResults<T> : ISearchResults<T>
    {
        public List<T> ResultsList { get; set; }
        public int TotalResults { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public List<IFacet> Facets { get; set; }
    }
}

/*
 * Runs recipe, member-recipe and collection searches through a shared search client and maps the
 * raw hits and facet groups into SearchResults objects. Each method turns a 1-based page number
 * into an offset and passes its own index and type names. Recipe searches also turn the selected
 * facets into filter strings. Every method drops any hit or facet group whose conversion yields
 * null.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Models;
using GalmeDor.Models.DTO;
using GalmeDor.Repositories.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeDor.Repositories
{
    public class SearchRepository : ApiRepository, ISearchRepository
    {
        /// <summary>
        /// Created once in the constructor and shared by all three searches, so every request goes
        /// through this one client.
        /// </summary>
        private New.SearchRepository _searchRepository;
        public SearchRepository(ILogRepository log) : base("https://api.recipes.example")
        {
            _searchRepository = new New.SearchRepository(log); 
        }

        public async Task<ISearchResults<IRecipeSummary>> SearchRecipes(int page, int pageSize, string keyword, List<IFacetItem> facetItems)
        {
            ISearchResults<IRecipeSummary> searchResults = new SearchResults<IRecipeSummary>();

            // Each selected facet becomes one query fragment. For example, facet id diet with
            // value vegan gives filters[diet][]=vegan. A null facetItems list gives an empty
            // filter array here rather than null.
            List<string> filters = facetItems?.Select(item => "filters[" + item.Facet.Id + "][]=" + item.Value).ToList();
            if (filters == null)
            {
                filters = new List<string>();
            }

            // Pages are 1-based and become a skip count: page 3 with pageSize 20 skips (3 - 1) *
            // 20 = 40 hits.
            var result = await _searchRepository.Search(keyword, "recipes", "sxs-recipe", filters.ToArray(), pageSize, (page - 1) * pageSize);
            searchResults.ResultsList = result.Data.Results.Select(item => item.ToRecipeSummary()).Where(x => x != null).ToList();
            searchResults.Facets = result.Data.FacetGroups.Select(x => x.ToFacet()).Where(x => x != null).ToList();
            searchResults.TotalResults = result.Pagination.Total;
            searchResults.Page = page;
            // Reports the limit the service returned, which is not necessarily the pageSize that
            // was asked for.
            searchResults.PageSize = result.Pagination.Limit;

            return searchResults;
        }

        public async Task<ISearchResults<IRecipeSummary>> SearchMembersRecipes(int page, int pageSize, string keyword, List<IFacetItem> facetItems)
        {
            ISearchResults<IRecipeSummary> searchResults = new SearchResults<IRecipeSummary>();

            // Uses the same filter format as SearchRecipes, but a null facetItems passes null as
            // the filter array instead of an empty one.
            var result = await _searchRepository.Search(keyword, "member-recipes", "member-recipe", facetItems?.Select(item => "filters[" + item.Facet.Id + "][]=" + item.Value).ToArray(), pageSize, (page - 1) * pageSize);
            searchResults.ResultsList = result.Data.Results.Select(item => item.ToRecipeSummary()).Where(x => x != null).ToList();
            searchResults.Facets = result.Data.FacetGroups.Select(x => x.ToFacet()).Where(x => x != null).ToList();
            searchResults.TotalResults = result.Pagination.Total;
            searchResults.Page = page;
            searchResults.PageSize = result.Pagination.Limit;

            return searchResults;
        }

        public async Task<ISearchResults<IRecipeCollection>> SearchCollections(int page, int pageSize, string keyword)
        {
            ISearchResults<IRecipeCollection> searchResults = new SearchResults<IRecipeCollection>();

            // Collection searches pass no type name and no filters.
            var result = await _searchRepository.Search(keyword, "recipe-collections", null, null, pageSize, (page - 1) * pageSize);
            searchResults.ResultsList = result.Data.Results.Select(collection => collection.ToRecipeCollection()).Where(x => x != null).ToList();
            searchResults.Facets = result.Data.FacetGroups.Select(x => x.ToFacet()).Where(x => x != null).ToList();
            searchResults.TotalResults = result.Pagination.Total;
            searchResults.Page = page;
            searchResults.PageSize = result.Pagination.Limit;

            return searchResults;
        }
    }
}

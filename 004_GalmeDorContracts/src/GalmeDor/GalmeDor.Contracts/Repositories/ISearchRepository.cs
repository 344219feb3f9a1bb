/*
 * Paged keyword search over recipes and member recipes, both of which can be filtered by facet
 * items, and over collections, which take no facets. Each returns search results with totals and
 * facets.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface ISearchRepository
    {
        Task<ISearchResults<IRecipeSummary>> SearchRecipes(int page, int pageSize, string keyword, List<IFacetItem> facetItems);
        Task<ISearchResults<IRecipeSummary>> SearchMembersRecipes(int page, int pageSize, string keyword, List<IFacetItem> facetItems);
        Task<ISearchResults<IRecipeCollection>> SearchCollections(int page, int pageSize, string keyword);
        
    }
}

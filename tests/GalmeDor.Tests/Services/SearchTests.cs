using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Repositories;
using Xunit;

namespace GalmeDor.Tests.Services
{
    // The search API as the repository maps it: pages, totals, facets and the three tabs.
    public class SearchTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly SearchRepository _search;

        public SearchTests()
        {
            _search = new SearchRepository(_api.Log);
        }

        public void Dispose() => _api.Dispose();

        [Fact]
        public async Task RecipePages_AreTheRequestedOnes_UntilAnEmptyPage()
        {
            var ids = new List<int>();
            for (int page = 1; ; page++)
            {
                var results = await _search.SearchRecipes(page, 3, "british", null);
                Assert.Equal((page, 3, 4), (results.Page, results.PageSize, results.TotalResults));
                if (results.ResultsList.Count == 0)
                    break;
                ids.AddRange(results.ResultsList.Select(r => r.Id));
            }

            Assert.Equal(new[] { 103, 109, 110, 112 }, ids.OrderBy(id => id));
        }

        [Fact]
        public async Task AFacetItem_FiltersTheResults_ToItsCount()
        {
            var all = await _search.SearchRecipes(1, 30, "curry", null);
            var diet = all.Facets.Single(f => f.Id == "diet");
            var vegan = diet.Items.Single(i => i.Value == "vegan");
            Assert.Same(diet, vegan.Facet);

            var filtered = await _search.SearchRecipes(1, 30, "curry", new List<IFacetItem> { vegan });

            Assert.Equal(int.Parse(vegan.Count), filtered.TotalResults);
            Assert.True(filtered.TotalResults < all.TotalResults);
            Assert.Equal(new[] { 102 }, filtered.ResultsList.Select(r => r.Id));
        }

        [Fact]
        public async Task MemberRecipeAndCollectionTabs_MapToTheirModels()
        {
            var members = await _search.SearchMembersRecipes(1, 30, "soup", null);
            var collections = await _search.SearchCollections(1, 30, "curry");

            var member = Assert.Single(members.ResultsList);
            Assert.Equal((502, true), (member.Id, member.IsMemberRecipe));
            var collection = Assert.Single(collections.ResultsList);
            Assert.Equal((202, "Curry night"), (collection.Id, collection.Name));
        }
    }
}

/*
 * Drives SearchViewModel over the fixture's search. One test pages the collections tab to its end
 * after extra lists are added. The other lets a recipe page arrive late, after a facet has been
 * applied. HeldNextPages wraps the real repository and waits on a release task before it returns
 * any recipe page after the first. This lets the test select a facet while the next page is still
 * pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Repositories;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // The search results screen's collections tab, which the seed data gives too few results to page on the device, and a
    // "show more" still on its way when a facet is selected, which the device, waiting for each step, cannot hold.
    public class SearchViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        [Fact]
        public async Task CollectionsShowMore_PagesToTheLastPage()
        {
            var search = new SearchViewModel(new SearchRepository(_api.Log), _api.NewGalmeDorService()) { Keyword = "" };
            // Five more collections join the seeded ones to make eleven, one more than the first
            // page of ten can hold.
            for (var id = 207; id <= 211; id++)   // 11 collections in all
                _api.Store.Lists.Add(new GalmeDorApi.EditorialList { Id = id, Kind = "collection", Slug = "more-" + id, Title = "More " + id, Cat = "dinners", Items = new[] { 101 } });

            await search.LoadCollectionsData();
            // The count comes back as a string; the first page holds 10 collections and reports
            // that more remain.
            Assert.Equal(("11", 10, true), (search.CollectionCount, search.CollectionResults.Count, search.HasMoreCollectionResults));
            // The next page adds the eleventh collection and clears the more flag.
            await search.LoadNextCollectionResultsPage();
            Assert.Equal((11, false), (search.CollectionResults.Count, search.HasMoreCollectionResults));
        }

        [Fact]
        public async Task ShowMore_ReturningAfterAFacetIsSelected_AddsNothingToTheFilteredResults()
        {
            var release = new TaskCompletionSource<bool>();
            var search = new SearchViewModel(new HeldNextPages(new SearchRepository(_api.Log), release.Task), _api.NewGalmeDorService()) { Keyword = "a" };
            await search.LoadData();
            var more = search.LoadNextRecipeResultsPage();   // the next page of all 12 results, held

            // Selecting vegetarian and deselecting the other items starts a filtered search while
            // the held page is still pending.
            var vegetarian = search.ResultFacets.SelectMany(f => f.Items).First(i => i.Value == "vegetarian");
            vegetarian.IsSelected = true;
            vegetarian.DeselectOtherItems();
            // Waits up to ten seconds for the facet search to finish, so its results are in place
            // before the old page is released.
            Assert.True(SpinWait.SpinUntil(() => !search.IsApplyingFacets, 10000));
            release.SetResult(true);
            await more;
            // The late page must add nothing: the vegetarian results stay at 7, with no more to
            // load.
            Assert.Equal((7, false), (search.RecipeResults.Count, search.HasMoreRecipeResults));
        }

        // The search, with each recipe page after the first held until the release.
        private sealed class HeldNextPages : ISearchRepository
        {
            private readonly ISearchRepository _search;
            private readonly Task _release;

            public HeldNextPages(ISearchRepository search, Task release) => (_search, _release) = (search, release);

            public async Task<ISearchResults<IRecipeSummary>> SearchRecipes(int page, int pageSize, string keyword, List<IFacetItem> facetItems)
            {
                // The real search runs right away; only its return is delayed, and only for pages
                // after the first.
                var results = await _search.SearchRecipes(page, pageSize, keyword, facetItems);
                if (page > 1)
                    await _release;
                return results;
            }

            /// <summary>
            /// Member and collection searches pass straight through without being held.
            /// </summary>
            public Task<ISearchResults<IRecipeSummary>> SearchMembersRecipes(int page, int pageSize, string keyword, List<IFacetItem> facetItems) =>
                _search.SearchMembersRecipes(page, pageSize, keyword, facetItems);

            public Task<ISearchResults<IRecipeCollection>> SearchCollections(int page, int pageSize, string keyword) =>
                _search.SearchCollections(page, pageSize, keyword);
        }
    }
}

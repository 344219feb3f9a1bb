using System;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Repositories;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // The search results screen: "show more" pages, the tab counts, and the facet filters.
    public class SearchViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        private SearchViewModel NewSearch(string keyword) =>
            new SearchViewModel(new SearchRepository(_api.Log), _api.NewGalmeDorService()) { Keyword = keyword };

        // A facet tap re-searches in an async handler; this waits for it as the screen's loader does.
        private static async Task Applied(SearchViewModel search)
        {
            for (var i = 0; search.IsApplyingFacets && i < 500; i++)
                await Task.Delay(10);
            Assert.False(search.IsApplyingFacets);
        }

        [Fact]
        public async Task ShowMore_PagesToTheLastPage_AndTheTabsCountTheirResults()
        {
            var search = NewSearch("");   // every recipe: 12, a full page and a short one
            await search.LoadData();
            Assert.Equal((10, true, "12"), (search.RecipeResults.Count, search.HasMoreRecipeResults, search.ResultCount));

            await search.LoadNextRecipeResultsPage();
            await search.LoadNextRecipeResultsPage();   // nothing more to show
            Assert.Equal(Enumerable.Range(101, 12), search.RecipeResults.Select(r => r.Id).OrderBy(id => id));
            Assert.False(search.HasMoreRecipeResults);

            await search.LoadData(isBackNavigation: true);   // coming back keeps the pages shown
            Assert.Equal(12, search.RecipeResultsWithAdverts.Count);

            for (var id = 207; id <= 211; id++)   // 11 collections in all
                _api.Store.Lists.Add(new GalmeDorApi.EditorialList { Id = id, Kind = "collection", Slug = "more-" + id, Title = "More " + id, Cat = "dinners", Items = new[] { 101 } });
            await search.LoadCollectionsData();
            Assert.Equal(("11", 10, true), (search.CollectionCount, search.CollectionResults.Count, search.HasMoreCollectionResults));
            await search.LoadNextCollectionResultsPage();
            Assert.Equal((11, false), (search.CollectionResults.Count, search.HasMoreCollectionResults));

            await search.LoadMembersData(false);
            Assert.Equal(search.MemberResults.Count.ToString(), search.MembersCount);
            Assert.All(search.MemberResults, r => Assert.True(r.IsMemberRecipe));
        }

        [Fact]
        public async Task SelectingFacetItems_SearchesAgain_WithTheCountsFollowing_AndResetClearsThem()
        {
            var search = NewSearch("curry");
            await search.LoadData();
            var all = search.ResultCount;
            Func<string> cuisines = () => string.Join(",", search.ResultFacets.Single(f => f.Id == "cuisine").Items.Select(i => i.Value + i.Count));
            var allCuisines = cuisines();
            Assert.Contains("thai1", allCuisines);

            var vegan = search.ResultFacets.Single(f => f.Id == "diet").Items.Single(i => i.Value == "vegan");
            vegan.IsSelected = true;   // as the facet list's radio button does
            vegan.DeselectOtherItems();
            await Applied(search);

            Assert.Equal(vegan.Count, search.ResultCount);
            Assert.Equal(new[] { 102 }, search.RecipeResults.Select(r => r.Id));
            Assert.Equal("vegan", Assert.Single(search.SelectedFacetItems).Value);
            Assert.True(search.ResultFacets.Single(f => f.Id == "diet").Items.Single(i => i.Value == "vegan").IsSelected);
            Assert.Equal("indian1", cuisines());

            await search.ClearFacetSelections();

            Assert.Empty(search.SelectedFacetItems);
            Assert.Equal(all, search.ResultCount);
            Assert.Equal(int.Parse(all), search.RecipeResults.Count);
            Assert.DoesNotContain(search.ResultFacets.SelectMany(f => f.Items), i => i.IsSelected);
            Assert.Equal(allCuisines, cuisines());
        }
    }
}

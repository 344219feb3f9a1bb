using System;
using System.Threading.Tasks;
using GalmeDor.Repositories;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // The search results screen's collections tab, which the seed data gives too few results to page on the device.
    public class SearchViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        [Fact]
        public async Task CollectionsShowMore_PagesToTheLastPage()
        {
            var search = new SearchViewModel(new SearchRepository(_api.Log), _api.NewGalmeDorService()) { Keyword = "" };
            for (var id = 207; id <= 211; id++)   // 11 collections in all
                _api.Store.Lists.Add(new GalmeDorApi.EditorialList { Id = id, Kind = "collection", Slug = "more-" + id, Title = "More " + id, Cat = "dinners", Items = new[] { 101 } });

            await search.LoadCollectionsData();
            Assert.Equal(("11", 10, true), (search.CollectionCount, search.CollectionResults.Count, search.HasMoreCollectionResults));
            await search.LoadNextCollectionResultsPage();
            Assert.Equal((11, false), (search.CollectionResults.Count, search.HasMoreCollectionResults));
        }
    }
}

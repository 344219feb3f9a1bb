using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Repositories;
using GalmeDor.Services;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // The home page's sections and the callbacks the screen refreshes them by, and the all-categories screen.
    public class HomeViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly GalmeDorService _galmeDor;

        public HomeViewModelTests()
        {
            _galmeDor = _api.NewGalmeDorService();
        }

        public void Dispose() => _api.Dispose();

        private async Task Save(int id) =>
            await _galmeDor.InsertUpdateSavedRecipe((await new RecipeRepository(_api.Log).GetRecipes(new[] { id.ToString() })).Single());

        // Ids, a saved recipe marked with *.
        private static string Ids(IEnumerable<ICompactListItem> items) =>
            string.Join(",", items.Select(i => i.Id + ((i as IRecipeSummary)?.IsSaved == true ? "*" : "")));

        [Fact]
        public async Task LoadData_FillsEachSection_ThenCallsItsReload_AndASyncReloadsTheSavedRecipes()
        {
            await Save(101);
            var home = new HomeViewModel(_api.NewRecipeService(), _galmeDor);
            var calls = new List<string>();
            home.ReloadSavedLocalData = () => calls.Add("saved " + Ids(home.SavedRecipes));
            home.ReloadCollectionOfTheMonth = () => calls.Add("month " + Ids(home.CollectionsOfMonth));
            home.ReloadLatestRecipes = () => calls.Add("latest " + Ids(home.NewRecipes) + " " + home.SelectedInspiration?.Id);
            home.ReloadPopularRecipes = () => calls.Add("popular " + Ids(home.PopularRecipes));
            home.ReloadPopularMemberRecipes = () => calls.Add("members " + home.MemberRecipes.Count(r => r.IsMemberRecipe));
            home.ReloadVideos = () => calls.Add($"videos {home.RecipeVideos.Count} {home.FeatureMedias.Single().MediaId} {home.Webinars.Count}");
            home.AllLoadFinishedAction += () => calls.Add("done");

            await home.LoadData();

            Assert.Equal("saved 101*", calls.First());
            Assert.Equal("done", calls.Last());
            Assert.Equal(new[] { "latest 112,111,110,108 " + home.Inspirations[0].Id, "members " + _api.Store.MemberRecipes.Count(m => m.Status == "published"),
                "month 201,204,206", "popular 101*,102,103,110", "videos 5 Bk4Tz2Mb " + _api.Store.Playlists.Single(p => p.Id == "MASTER01").Media.Count }, calls.Skip(1).SkipLast(1).OrderBy(c => c));
            Assert.False(home.IsTakeOverErrorViewVisible);

            var synced = new TaskCompletionSource<bool>();
            home.ReloadData = () => synced.TrySetResult(true);
            await Save(102);
            SyncingStatusService.Instance.NotifyRecipesReadyForDisplay();
            Assert.Same(synced.Task, await Task.WhenAny(synced.Task, Task.Delay(5000)));
            Assert.Equal(new[] { 102, 101 }, home.SavedRecipes.Select(r => r.Id));
        }

        [Fact]
        public async Task TheCategoriesScreen_ShowsEveryCategory_NotTheHomePagesPopularOnes()
        {
            _api.Store.Documents["carousel"]["categories"] = new JsonArray(new JsonObject { ["contentType"] = "category", ["clientId"] = 302 });
            await new HomeViewModel(_api.NewRecipeService(), _galmeDor).LoadCatagories(false);

            var categories = new CategoriesViewModel(_api.NewRecipeService(), _galmeDor);
            await categories.LoadData();
            Assert.Equal(new[] { 301, 302, 303, 304 }, categories.Categories.Select(c => c.Id));

            await categories.LoadData(isBackNavigation: true);
            Assert.Equal(4, categories.Categories.Count);
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Models;
using GalmeDor.Repositories;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Data;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // "My GalmeDor" and its dialogs: the saved recipes' filter and sort, the user's collections, and the collection screen.
    public class GalmeDorViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly GalmeDorViewModel _galmeDor;

        public GalmeDorViewModelTests()
        {
            _galmeDor = new GalmeDorViewModel(_api.NewGalmeDorService(), _api.NewCookbookService());
        }

        public void Dispose() => _api.Dispose();

        private async Task Save(params int[] ids)
        {
            var recipes = await new RecipeRepository(_api.Log).GetRecipes(ids.Select(id => id.ToString()).ToArray());
            foreach (var id in ids)
                await _galmeDor.AddSavedRecipe(recipes.Single(r => r.Id == id));   // the manage-save dialog opened with "save"
        }

        private int[] Shown() => _galmeDor.FilteredSavedRecipes.Select(r => r.Id).ToArray();

        private GalmeDorApi.UserCollection ServerCollection() => Assert.Single(_api.Store.Collections, c => c.UserId == Settings.UserSub);

        [Fact]
        public async Task SavedRecipes_AreFilteredByKeyword_AndSortedByTheChosenOrder()
        {
            await Save(110, 101, 105);   // Lemon drizzle cake, Spaghetti carbonara, Greek salad
            await _galmeDor.LoadData();
            Assert.Equal(new[] { 105, 101, 110 }, Shown());   // recently saved first

            foreach (var (index, expected) in new[] { (1, new[] { 110, 101, 105 }), (2, new[] { 105, 110, 101 }), (3, new[] { 101, 110, 105 }) })
            {
                _galmeDor.SelectedRecipeSortIndex = index;
                await _galmeDor.ApplyFiltersToRecipes();
                Assert.Equal(expected, Shown());
            }

            _galmeDor.RecipeKeywords = "cake";
            await _galmeDor.ApplyFiltersToRecipes();
            Assert.Equal(new[] { 110 }, Shown());

            _galmeDor.RecipeKeywords = "";
            await _galmeDor.ApplyFiltersToRecipes();
            Assert.Equal(new[] { 101, 110, 105 }, _galmeDor.FilteredSavedRecipesWithAdverts.Select(r => r.Id));
        }

        [Fact]
        public async Task ACollection_NeedsAName_AndIsCreatedRenamedAndDeleted_OnTheServerToo()
        {
            await _api.SignIn();
            _galmeDor.EditUserCollection = new UserCollection { Name = "   " };
            Assert.Null(await _galmeDor.SaveUserCollection());
            await _galmeDor.ReloadCollections();
            Assert.Empty(_galmeDor.UserCollections);

            _galmeDor.EditUserCollection = new UserCollection { Name = " Weeknight " };
            Assert.NotNull(await _galmeDor.SaveUserCollection());
            await _galmeDor.ReloadCollections();
            var listed = Assert.Single(_galmeDor.UserCollections).Collection;
            Assert.Equal("Weeknight", listed.Name);
            Assert.Equal("Weeknight", ServerCollection().Title);

            listed.Name = "Sunday";   // the rename dialog, opened from the list
            _galmeDor.EditUserCollection = listed;
            Assert.NotNull(await _galmeDor.SaveUserCollection());
            await _galmeDor.ReloadCollections();
            listed = Assert.Single(_galmeDor.UserCollections).Collection;
            Assert.Equal("Sunday", listed.Name);
            Assert.Equal("Sunday", ServerCollection().Title);

            Assert.True(await _galmeDor.DeleteUserCollection(listed));
            Assert.Empty(_galmeDor.UserCollections);
            await _galmeDor.ReloadCollections();
            Assert.Empty(_galmeDor.UserCollections);
            Assert.Empty(_api.Store.Collections);
        }

        [Fact]
        public async Task ARecipe_IsAddedToACollection_AndRemovedFromTheCollectionScreen()
        {
            await _api.SignIn();
            _galmeDor.EditUserCollection = new UserCollection { Name = "Breakfast" };
            await _galmeDor.SaveUserCollection();
            _galmeDor.EditUserCollection = new UserCollection { Name = "Weeknight" };
            var created = await _galmeDor.SaveUserCollection();
            var recipe = (await new RecipeRepository(_api.Log).GetRecipes(new[] { "104" })).Single();

            // The manage-save dialog for a recipe not saved yet, then a tap on the collection.
            await _galmeDor.ReloadCollections();
            _galmeDor.ManageSavedRecipe = recipe;
            _galmeDor.RefreshCollectionSelections();
            var item = _galmeDor.UserCollections.Single(c => c.Collection.ClientId == created.ClientId);
            Assert.False(item.ContainsCurrentRecipe);
            Assert.True(await _galmeDor.ToggleRecipeInUserCollection(item));

            Assert.True(item.ContainsCurrentRecipe);
            Assert.NotNull(await _galmeDor.GalmeDorService.GetSavedRecipeLocal(104));
            var connection = Assert.Single(_api.Store.Connections);
            Assert.Equal((_api.Store.Collections.Single(c => c.Title == "Weeknight").Id, "104"),
                (connection.CollectionId, _api.Store.SavedItems.Single(s => s.Id == connection.SavedItemId).ClientId));

            var screen = new UserCollectionViewModel(_api.NewGalmeDorService()) { CollectionClientId = created.ClientId.Value };
            await screen.LoadData();
            Assert.Equal("Weeknight", screen.UserCollection.Name);
            Assert.Equal(new[] { 104 }, screen.RecipeCollectionsItems.Select(r => r.Id));

            // The collection screen's "remove from collection" dialog.
            _galmeDor.ManageSavedRecipe = screen.RecipeCollectionsItems[0];
            Assert.True(await _galmeDor.ToggleRecipeInUserCollection(new UserCollectionDVM(screen.UserCollection)));
            await screen.LoadData(true);

            Assert.Empty(screen.RecipeCollectionsItems);
            Assert.Empty(_api.Store.Connections);
            Assert.NotNull(await _galmeDor.GalmeDorService.GetSavedRecipeLocal(104));   // still saved
        }
    }
}

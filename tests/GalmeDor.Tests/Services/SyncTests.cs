using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Models;
using GalmeDor.Repositories;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.Services
{
    // Saved recipes and user collections kept in step between the local database and the collections API.
    public class SyncTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        private async Task FullSync(GalmeDorService service)
        {
            await service.FullSyncSavedRecipes();
            await service.FullSyncUserCollections();
        }

        private List<string> ServerSavedIds() =>
            _api.Store.SavedItems.Where(s => s.UserId == Settings.UserSub).Select(s => s.ClientId).OrderBy(id => id).ToList();

        [Fact]
        public async Task LocalSavesAndCollections_AreUploaded_AndSoAreTheirDeletes()
        {
            await _api.SignIn();
            var service = _api.NewGalmeDorService();
            var recipes = await new RecipeRepository(_api.Log).GetRecipes(new[] { "101", "102" });
            foreach (var recipe in recipes)
                await service.InsertUpdateSavedRecipe(recipe);
            var local = await service.SaveUserCollectionLocal(new UserCollection { Name = "Weeknight", Recipes = new List<IRecipeSummary>() }, true);
            await service.AddRecipeToUserCollectionLocal(local, recipes[0], true);

            await FullSync(service);

            Assert.Equal(new[] { "101", "102" }, ServerSavedIds());
            Assert.All(_api.Store.SavedItems, s => Assert.Equal("bbcsyberel", s.Client));
            var collection = Assert.Single(_api.Store.Collections, c => c.UserId == Settings.UserSub);
            Assert.Equal("Weeknight", collection.Title);
            var connection = Assert.Single(_api.Store.Connections);
            Assert.Equal((collection.Id, "101"), (connection.CollectionId, _api.Store.SavedItems.Single(s => s.Id == connection.SavedItemId).ClientId));
            Assert.DoesNotContain(await service.GetSavedRecipesLocal(true), r => r.SyncClientPendingAdd);

            await service.FlagForDeleteUserCollectionLocal((await service.GetUserCollectionsLocal()).Single(), true);
            await service.FlagForDeleteSavedRecipeLocal(await service.GetSavedRecipeLocal(102), true);
            Assert.Empty(await service.GetUserCollectionsLocal());
            await FullSync(service);

            Assert.Equal(new[] { "101" }, ServerSavedIds());
            Assert.Empty(_api.Store.Collections);
            Assert.Empty(_api.Store.Connections);
            Assert.Equal(new[] { 101 }, (await service.GetSavedRecipesLocal(true)).Select(r => r.Id));
            Assert.Empty(await service.GetUserCollectionsLocal(true));
        }

        [Fact]
        public async Task SavesAndCollectionsMadeElsewhere_AreDownloaded_AndSoAreTheirDeletes()
        {
            await _api.SignIn();
            var recipeRepository = new RecipeRepository(_api.Log);
            var collectionRepository = new UserCollectionRepository(_api.Log);
            var recipe = (await recipeRepository.GetRecipes(new[] { "103" })).Single();
            var memberRecipe = (await new MemberRecipeRepository(_api.Log).GetRecipes()).First();
            await recipeRepository.SaveRecipe(recipe);
            await recipeRepository.SaveRecipe(memberRecipe);
            await recipeRepository.SaveRecipe(new RecipeSummary { Id = 99999 });   // no longer in the content API
            var collection = await collectionRepository.CreateUserCollection(new UserCollection { Name = "Sunday" });
            await collectionRepository.AddUserCollectionRecipe(collection.Id.Value, recipe.Id);

            var service = _api.NewGalmeDorService();
            await FullSync(service);

            Assert.DoesNotContain(null, (await recipeRepository.GetSavedRecipes()).ResultsList);
            var saved = await service.GetSavedRecipesLocal();
            Assert.Equal(new[] { recipe.Id, memberRecipe.Id }.OrderBy(id => id), saved.Select(r => r.Id).OrderBy(id => id));
            Assert.True(saved.Single(r => r.Id == memberRecipe.Id).IsMemberRecipe);
            var local = Assert.Single(await service.GetUserCollectionsLocal());
            Assert.Equal(("Sunday", collection.Id), (local.Name, local.Id));
            Assert.Equal(new[] { recipe.Id }, local.Recipes.Select(r => r.Id));
            Assert.Contains(await service.RecipeSearch(recipe.Name.Split(' ')[0]), r => r.Id == recipe.Id);

            await collectionRepository.DeleteUserCollection(collection.Id.Value);
            await recipeRepository.DeleteSaveRecipe(memberRecipe);
            await FullSync(service);

            Assert.Equal(new[] { recipe.Id }, (await service.GetSavedRecipesLocal(true)).Select(r => r.Id));
            Assert.Empty(await service.GetUserCollectionsLocal(true));
            Assert.Empty(await _api.Database.GetTableAsync<UserCollectionRecipe>());
        }

        // The shell's full sync signs the user out when the server refuses the sign-in; any other failure is only reported.
        [Fact]
        public async Task FullSync_ForcesALogOut_OnlyWhenTheServerRefusesTheSignIn()
        {
            await _api.SignIn();
            var shell = new AppShellViewModel(_api.NewGalmeDorService());
            var forced = 0;
            shell.ForceLogout = () => forced++;

            _api.Store.Sessions.ForEach(x => x.Revoked = true);
            await shell.FullSyncGalmeDor();
            Assert.Equal(1, forced);

            _api.StopServer();
            await shell.FullSyncGalmeDor();
            Assert.Equal(1, forced);
            Assert.Null(shell.LastFullSyncTime);
        }
    }
}

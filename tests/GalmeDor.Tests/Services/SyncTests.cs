using System;
using System.Linq;
using System.Threading.Tasks;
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

        // What the device tests do not reach: deletes made elsewhere come down, a member recipe keeps its kind, and a save
        // the content API no longer has is left out.
        [Fact]
        public async Task SavesAndCollectionsMadeElsewhere_AreDownloaded_AndSoAreTheirDeletes()
        {
            // Signs in first; the repositories below need its tokens.
            await _api.SignIn();
            var recipeRepository = new RecipeRepository(_api.Log);
            var collectionRepository = new UserCollectionRepository(_api.Log);
            // Saves and the collection are made through the repositories straight to the server,
            // as another device would, leaving the local database untouched.
            var recipe = (await recipeRepository.GetRecipes(new[] { "103" })).Single();
            var memberRecipe = (await new MemberRecipeRepository(_api.Log).GetRecipes()).First();
            await recipeRepository.SaveRecipe(recipe);
            await recipeRepository.SaveRecipe(memberRecipe);
            await recipeRepository.SaveRecipe(new RecipeSummary { Id = 99999 });   // no longer in the content API
            var collection = await collectionRepository.CreateUserCollection(new UserCollection { Name = "Sunday" });
            await collectionRepository.AddUserCollectionRecipe(collection.Id.Value, recipe.Id);

            var service = _api.NewGalmeDorService();
            await FullSync(service);

            // The server list holds no null entry even though it includes a recipe the content API
            // no longer has.
            Assert.DoesNotContain(null, (await recipeRepository.GetSavedRecipes()).ResultsList);
            var saved = await service.GetSavedRecipesLocal();
            // 99999 is left out locally. Order is ignored because the sync does not fix it.
            Assert.Equal(new[] { recipe.Id, memberRecipe.Id }.OrderBy(id => id), saved.Select(r => r.Id).OrderBy(id => id));
            Assert.True(saved.Single(r => r.Id == memberRecipe.Id).IsMemberRecipe);
            Assert.Single(await service.GetUserCollectionsLocal());

            // Deleted on the server only; the sync has to bring the deletes down.
            await collectionRepository.DeleteUserCollection(collection.Id.Value);
            await recipeRepository.DeleteSaveRecipe(memberRecipe);
            await FullSync(service);

            Assert.Equal(new[] { recipe.Id }, (await service.GetSavedRecipesLocal(true)).Select(r => r.Id));
            Assert.Empty(await service.GetUserCollectionsLocal(true));
            // The deleted collection's recipe links go with it.
            Assert.Empty(await _api.Database.GetTableAsync<UserCollectionRecipe>());
        }

        // The shell's full sync signs the user out only when the server refuses the sign-in (a device test): a server out
        // of reach is only reported.
        [Fact]
        public async Task FullSync_WithTheServerOutOfReach_DoesNotLogOut()
        {
            await _api.SignIn();
            var shell = new AppShellViewModel(_api.NewGalmeDorService());
            var forced = 0;
            // Counts forced logouts instead of performing them.
            shell.ForceLogout = () => forced++;

            _api.StopServer();
            await shell.FullSyncGalmeDor();
            Assert.Equal(0, forced);
            // A failed sync leaves no last sync time.
            Assert.Null(shell.LastFullSyncTime);
        }
    }
}

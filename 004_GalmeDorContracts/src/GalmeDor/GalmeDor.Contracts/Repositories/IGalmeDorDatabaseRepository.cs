/*
 * Extends the generic store with a recipe search index maintained by add, update and remove-by-ID
 * calls. It also offers keyword search, a saved recipe ID lookup and a purge of recent recipes
 * given a minimum ID.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IGalmeDorDatabaseRepository : IDatabaseRepository
    {
        Task AddRecipeToSearchIndex(IRecipeSummary recipe);
        Task RemoveRecipeFromSearchIndex(int recipeId);
        Task UpdateRecipeInSearchIndex(IRecipeSummary recipe);
        Task<List<IRecipeSearchResult>> RecipeSearch(string keywords);
        Task<List<IRecipeSearchResult>> GetSavedRecipeIds();
        Task PurgeOldRecentRecipes(int minRecentRecipeId);
    }
}

/*
 * Recipe content access: categories, recipes and collections by client IDs or by paging, saved
 * recipes with save and unsave, recipe details, related recipes by an ID list, and a synchronous
 * merge into inspirations.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IRecipeRepository
    {
        /// <summary>
        /// List calls default page to null and page size to 30. View defaults to an empty string.
        /// </summary>
        Task<ISearchResults<IRecipeCategory>> GetCategories(string[] clientIds, int? page = null, int pageSize = 30);
        Task<ISearchResults<IRecipeCategory>> GetCategories(int? page = null, int pageSize = 30, string view = "");
        Task<IRecipeCategory> GetCategory(int id);
        Task<List<IRecipeSummary>> GetRecipes(string[] clientIds, int? page = null, int pageSize = 30);
        Task<ISearchResults<IRecipeSummary>> GetSavedRecipes(int? page = null, int pageSize = 30, string view = "");
        Task<bool> SaveRecipe(IRecipeSummary recipeSummary);
        Task<bool> DeleteSaveRecipe(IRecipeSummary recipeSummary);

        Task<IRecipeDetail> GetRecipeDetails(int id);
        Task<IRecipeCollection> GetCollection(int id);
        /// <summary>
        /// Unlike the other list calls, page here is a required int.
        /// </summary>
        Task<List<IRecipeCollection>> GetCollections(string[] clientIds, int page, int pageSize = 30, string view = "");

        Task<List<IRecipeSummary>> GetGoewWellWithRecipes(List<string> recomondedRecipesIds);

        List<IInspiration> GetInspirations(List<IRecipeSummary> reciepes, List<IRecipeCollection> recipeCollections);
        
    }
}

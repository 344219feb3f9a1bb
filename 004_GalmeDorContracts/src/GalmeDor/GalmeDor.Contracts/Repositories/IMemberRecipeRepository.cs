/*
 * Member recipe access. Create, update and delete report success as a bool. Single reads return
 * details, and list reads return summaries.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IMemberRecipeRepository
    {
        Task<bool> CreateRecipe(INewMemberRecipe recipe);
        Task<bool> DeleteRecipe(int id);
        Task<IRecipeDetail> GetRecipe(int id);
        /// <summary>
        /// Page is optional and defaults to null. Page size defaults to 30.
        /// </summary>
        Task<List<IRecipeSummary>> GetRecipes(int? page = null, int pageSize = 30);
        Task<IRecipeDetail> GetUserRecipe(int id);
        Task<List<IRecipeSummary>> GetUserRecipes();
        Task<bool> UpdateRecipe(INewMemberRecipe recipe);
    }
}

/*
 * Handles member recipes by passing each call to a UgrRepository it creates itself and converting
 * models on the way in and out. Create and update report success as a non-null reply. Reads turn a
 * missing reply into null or an empty list. GetUserRecipes walks every page and keeps only the
 * signed-in user's recipes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Models;
using GalmeDor.Models.DTO;
using GalmeDor.Repositories.New;

namespace GalmeDor.Repositories
{
    // Member ("user-generated") recipes, through the UGR API.
    public class MemberRecipeRepository : IMemberRecipeRepository
    {
        public MemberRecipeRepository(ILogRepository log)
        {
            Logger = log;
            // Created here rather than injected, and given the same log.
            _ugrRepository = new UgrRepository(log);
        }

        private ILogRepository Logger { get; }
        private UgrRepository _ugrRepository { get; }

        public async Task<bool> CreateRecipe(INewMemberRecipe recipe)
        {
            var created = await _ugrRepository.CreateUserRecipe(recipe.ToUserRecipe());
            return created != null;
        }

        public async Task<bool> DeleteRecipe(int id)
        {
            return await _ugrRepository.DeleteUserRecipe(id);
        }

        public async Task<IRecipeDetail> GetRecipe(int id)
        {
            var recipe = await _ugrRepository.GetUserRecipe(id);
            return recipe?.ToRecipeDetail();
        }

        public async Task<List<IRecipeSummary>> GetRecipes(int? page = null, int pageSize = 30)
        {
            var recipes = await _ugrRepository.GetUserRecipes(null, page, pageSize);
            // A null reply or list gives an empty list; recipes whose conversion returns null are
            // dropped.
            return recipes?.UserRecipes?.Select(r => r.ToRecipeSummary()).Where(r => r != null).ToList() ?? new List<IRecipeSummary>();
        }

        public async Task<IRecipeDetail> GetUserRecipe(int id)
        {
            return await GetRecipe(id);
        }

        // The signed-in user's own recipes: every page, kept when the author is the user.
        public async Task<List<IRecipeSummary>> GetUserRecipes()
        {
            var recipes = new List<IRecipeSummary>();
            // Pages are requested from 1 upward, 30 per page, until a page comes back null or
            // empty. If pages 1 and 2 are full and page 3 is empty, that makes three requests.
            for (int page = 1; ; page++)
            {
                var result = await _ugrRepository.GetUserRecipes(null, page, 30);
                if (result?.UserRecipes == null || result.UserRecipes.Count == 0)
                {
                    return recipes;
                }

                // Filtering happens per page by UserId == Settings.UserSub, so a page holding only
                // other members' recipes still lets the loop continue.
                recipes.AddRange(result.UserRecipes.Where(r => r.UserId == Settings.UserSub).Select(r => r.ToRecipeSummary()).Where(r => r != null));
            }
        }

        public async Task<bool> UpdateRecipe(INewMemberRecipe recipe)
        {
            // The cast needs the concrete NewMemberRecipe; any other implementation throws
            // InvalidCastException.
            var updated = await _ugrRepository.UpdateUserRecipe(((NewMemberRecipe)recipe).Id, recipe.ToUserRecipe());
            return updated != null;
        }
    }
}

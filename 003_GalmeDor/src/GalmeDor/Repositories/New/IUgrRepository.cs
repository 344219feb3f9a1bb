/*
 * Contract for user recipes: a paged listing, optionally for one user id, and lookup of one recipe
 * or of a set of client ids. It also covers creating, updating by id, and deleting, which reports
 * success as a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeDor.NewModels.DTO;

namespace GalmeDor.Contracts.Repositories.New
{
    public interface IUgrRepository
    {
        Task<UserRecipesCollection> GetUserRecipes(int? userId = null, int? page = null, int limit = 30);
        Task<UserRecipe> CreateUserRecipe(UserRecipe userRecipe);
        Task<UserRecipe> GetUserRecipe(int clientId);
        Task<List<UserRecipe>> GetUserRecipes(string[] clientIds = null);
        Task<UserRecipe> UpdateUserRecipe(int id, UserRecipe userRecipe);
        Task<bool> DeleteUserRecipe(int id);
    }
}

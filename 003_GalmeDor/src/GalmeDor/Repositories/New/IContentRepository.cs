/*
 * Contract for reading editorial lists and recipes. The list calls take an optional page number
 * and a limit that defaults to 30. GetRecipe has one overload for a string client id and one for a
 * numeric id.
 */
using System.Threading.Tasks;
using GalmeDor.NewModels.DTO;

namespace GalmeDor.Contracts.Repositories.New
{
    public interface IContentRepository
    {
        Task<EditorialListCollection> GetEditorialLists(string[] clientIds = null, int? page = null, int limit = 30);
        Task<EditorialListCollection> GetEditorialList(int id, int? page = null, int limit = 30);
        Task<RecipesCollection> GetRecipes(string[] clientIds, int? page = null, int limit = 30);
        Task<Recipe> GetRecipe(string clientId, int? page = null, int limit = 30);
        Task<Recipe> GetRecipe(int id, int? page = null, int limit = 30);
    }
}

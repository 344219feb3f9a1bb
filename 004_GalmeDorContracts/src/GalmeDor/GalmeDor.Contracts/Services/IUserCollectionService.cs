/*
 * Service-level user collection calls that mirror the repository's ID-based ones. The differences
 * are that GetCollections takes no paging arguments and there is no vanity-reference recipe
 * lookup.
 */
using GalmeDor.Contracts.Models;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Services
{
    public interface IUserCollectionService
    {
        Task<bool> AddUserCollectionRecipe(int id, int recipeId);
        Task<IUserCollection> CreateUserCollection(IUserCollection coll);
        Task<bool> DeleteUserCollection(int id);
        Task<bool> DeleteUserCollectionRecipe(int id, int recipeId);
        Task<IUserCollection> GetCollection(int id);
        Task<ISearchResults<IUserCollection>> GetCollections();
        Task<bool> UpdateUserCollection(int id, IUserCollection coll);
    }
}

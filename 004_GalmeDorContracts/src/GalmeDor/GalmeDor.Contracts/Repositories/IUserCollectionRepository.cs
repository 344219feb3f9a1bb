/*
 * User collection operations: paged listing, create, read, update and delete by ID, and adding or
 * removing a recipe by collection and recipe IDs.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IUserCollectionRepository
    {
        Task<ISearchResults<IUserCollection>> GetCollections(int? page = null, int pageSize = 30);
        Task<IUserCollection> CreateUserCollection(IUserCollection coll);
        Task<IUserCollection> GetCollection(int id);
        /// <summary>
        /// Unlike the ID-based calls, this one takes the collection's vanity reference plus a list
        /// of recipe summaries.
        /// </summary>
        Task<List<IRecipeSummary>> GetCollectionRecipes(string collectionVanityRef, List<IRecipeSummary> allRecipes);
        Task<bool> UpdateUserCollection(int id, IUserCollection coll);
        Task<bool> DeleteUserCollection(int id);
        Task<bool> AddUserCollectionRecipe(int id, int recipeId);
        Task<bool> DeleteUserCollectionRecipe(int id, int recipeId);
    }
}

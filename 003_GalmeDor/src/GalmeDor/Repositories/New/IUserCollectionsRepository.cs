/*
 * Contract for a user's collections, saved items and item connections, with listing, create, read,
 * update and delete. Paged calls take an optional page and a limit that defaults to 30. The GetAll
 * calls take no paging.
 */
using System;
using System.Threading.Tasks;
using GalmeDor.NewModels.DTO;

namespace GalmeDor.Contracts.Repositories.New
{
    public interface IUserCollectionsRepository
    {
        /// <summary>
        /// A callback the caller may set to receive progress text; which calls raise it is left to
        /// the implementation.
        /// </summary>
        Action<string> SavedRecipesProgressUpdate { get; set; }

        Task<UserCollections> GetUserCollections(int? page = null, int limit = 30);
        Task<UserCollections> GetAllUserCollections();
        Task<UserCollection> GetUserCollection(int id);
        Task<UserCollection> CreateUserCollection(UserCollection userCollection);
        Task<UserCollection> UpdateUserCollection(int id, UserCollectionUpdateDto userCollection);
        Task<bool> DeleteUserCollection(int id);

        /// <summary>
        /// Saved items can be narrowed by an optional vanity ref, which is null by default.
        /// </summary>
        Task<SavedItemCollection> GetAllSavedItems(string vanityRef = null);
        Task<SavedItemCollection> GetSavedItems(int? page = null, int limit = 30, string vanityRef = null);
        Task<SavedItem> CreateSavedItem(SavedItem savedItem);
        Task<SavedItem> GetSavedItem(int id);
        Task<SavedItem> UpdateSavedItem(int id, SavedItem savedItem);
        Task<bool> DeleteSavedItem(SavedItem savedItem);

        Task<ItemConnection> CreateItemConnection(ItemConnectionCreateDto itemConnection);
        Task<ItemConnection> GetItemConnection(int id);
        Task<bool> DeleteItemConnection(int id);
    }
}

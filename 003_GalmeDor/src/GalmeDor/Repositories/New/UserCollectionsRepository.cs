/*
 * Manages the current user's recipe collections, saved items and the item connections between them
 * on the collections service. List queries are scoped by Settings.UserVanityRef and ordered by
 * created date, newest first. GetAllUserCollections and GetAllSavedItems walk the pages from 1
 * through the single-page methods, merging results until a page comes back null or empty, so the
 * final request always returns nothing. Callers can watch the saved-item walk through
 * SavedRecipesProgressUpdate, which they set before the call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories.New
{
    public class UserCollectionsRepository : ApiRepository, IUserCollectionsRepository
    {
        private ILogRepository Logger { get; }
        /// <summary>
        /// GetAllSavedItems invokes this once per fetched page with the running total, such as "60
        /// found"; if it is null, nothing is reported.
        /// </summary>
        public Action<string> SavedRecipesProgressUpdate { get; set; }
        public UserCollectionsRepository(ILogRepository log) : base("https://collections.api.foodhub.example")
        {
            Logger = log;
        }

        public async Task<UserCollections> GetUserCollections(int? page = null, int limit = 30)
        {
            string url = $"v1/collections?client=bbcsyberel";

            // Settings.UserVanityRef is read on each call, so the value current at call time is
            // used.
            url += $"&userVanityRef={Settings.UserVanityRef}" + "&order[created]=desc";

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&limit={limit}";

            return await GetAsync<UserCollections>(url);
        }

        public async Task<UserCollections> GetAllUserCollections()
        {
            var allCollections = new List<UserCollection>();
            UserCollections loopCollections;

            var i = 1;
            // Pages start at 1 with the default limit of 30; 70 collections take four requests,
            // returning 30, 30, 10 and then none, which ends the loop.
            do
            {
                loopCollections = await GetUserCollections(i);

                if (loopCollections != null && loopCollections.UserCollectionsList?.Count > 0)
                {
                    allCollections.AddRange(loopCollections.UserCollectionsList);
                }

                i++;
            }
            while (loopCollections != null && loopCollections.UserCollectionsList?.Count > 0);

            return new UserCollections { UserCollectionsList = allCollections };
        }

        public async Task<UserCollection> GetUserCollection(int id)
        {
            string url = $"v1/collections/{id}?client=bbcsyberel";

            return await GetAsync<UserCollection>(url);
        }

        public async Task<UserCollection> CreateUserCollection(UserCollection userCollection)
        {
            string url = $"v1/collections?client=bbcsyberel";

            return await PostAsync<UserCollection>(url, userCollection);
        }

        public async Task<UserCollection> UpdateUserCollection(int id, UserCollectionUpdateDto userCollection)
        {
            string url = $"v1/collections/{id}?client=bbcsyberel";

            // Updates send a separate update DTO, while the response is read back as a full
            // UserCollection.
            return await PutAsync<UserCollection>(url, userCollection);
        }

        public async Task<bool> DeleteUserCollection(int id)
        {
            string url = $"v1/collections/{id}?client=bbcsyberel";

            return await DeleteAsync(url);
        }

        public async Task<SavedItemCollection> GetAllSavedItems(string vanityRef = null)
        {
            var allSavedItems = new List<SavedItem>();
            SavedItemCollection loopSavedItems;

            var i = 1;
            do
            {
                // vanityRef is passed through, so the walk can be limited to the items of one
                // collection.
                loopSavedItems = await GetSavedItems(i, 30, vanityRef);

                if (loopSavedItems != null && loopSavedItems.SavedItems?.Count > 0)
                {
                    allSavedItems.AddRange(loopSavedItems.SavedItems);
                }

                // Progress is reported after every page, including the final empty one, so the
                // last message repeats the total.
                SavedRecipesProgressUpdate?.Invoke($"{allSavedItems.Count} found");
                i++;
            }
            while (loopSavedItems != null && loopSavedItems.SavedItems?.Count > 0);

            return new SavedItemCollection { SavedItems = allSavedItems };
        }

        public async Task<SavedItemCollection> GetSavedItems(int? page = null, int limit = 30, string vanityRef = null)
        {
            string url = $"v1/saved_items?client=bbcsyberel";

            url += $"&userVanityRef={Settings.UserVanityRef}" + "&order[created]=desc";

            if (!string.IsNullOrEmpty(vanityRef))
            {
                // Filters to items whose item connection belongs to the collection with this
                // vanityRef; without it, all of the user's saved items are listed.
                url += $"&itemConnections.collection.vanityRef={vanityRef}";
            }

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&limit={limit}";


            return await GetAsync<SavedItemCollection>(url);
        }

        public async Task<SavedItem> CreateSavedItem(SavedItem savedItem)
        {
            string url = $"v1/saved_items?client=bbcsyberel";

            return await PostAsync<SavedItem>(url, savedItem);
        }

        public async Task<SavedItem> GetSavedItem(int id)
        {
            string url = $"v1/saved_items/{id}?client=bbcsyberel";

            return await GetAsync<SavedItem>(url);
        }

        public async Task<SavedItem> UpdateSavedItem(int id, SavedItem savedItem)
        {
            string url = $"v1/saved_items/{id}?client=bbcsyberel";

            return await PutAsync<SavedItem>(url, savedItem);
        }

        public async Task<bool> DeleteSavedItem(SavedItem savedItem)
        {
            // Only the item's Id is used to build the path.
            string url = $"v1/saved_items/{savedItem.Id}?client=bbcsyberel";
            return await DeleteAsync(url);

        }

        public async Task<ItemConnection> CreateItemConnection(ItemConnectionCreateDto itemConnection)
        {
            // Connections are created from a dedicated DTO but read back as an ItemConnection.
            string url = $"v1/item_connections?client=bbcsyberel";

            return await PostAsync<ItemConnection>(url, itemConnection);
        }

        public async Task<ItemConnection> GetItemConnection(int id)
        {
            string url = $"v1/item_connections/{id}?client=bbcsyberel";

            return await GetAsync<ItemConnection>(url);
        }

        public async Task<bool> DeleteItemConnection(int id)
        {
            string url = $"v1/item_connections/{id}?client=bbcsyberel";
            return await DeleteAsync(url);
        }
    }
}

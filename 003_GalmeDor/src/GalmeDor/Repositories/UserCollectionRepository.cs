/*
 * Wraps a user collections client to list, create, read, update and delete a user's recipe
 * collections and to add or remove saved recipes, converting between app models and DTOs. Create,
 * update and delete catch any exception, log its message and stack trace through Logger, and
 * report failure as null or false; the other methods have no catch, so their exceptions reach the
 * caller. A recipe is tied to a collection by an item connection between a saved item and the path
 * /v1/collections/{id}. A recipe must therefore already be among the user's saved items before it
 * can be added.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Models;
using GalmeDor.Models.DTO;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using New = GalmeDor.Repositories.New;

namespace GalmeDor.Repositories
{
    public class UserCollectionRepository : ApiRepository, IUserCollectionRepository
    {
        New.UserCollectionsRepository _userCollectionsRepository;
        public UserCollectionRepository(ILogRepository log) : base("https://api.recipes.example")
        {
            Logger = log;
            _userCollectionsRepository = new GalmeDor.Repositories.New.UserCollectionsRepository(log);
        }
        /// <summary>
        /// Set once in the constructor; receives the messages of exceptions caught by the create,
        /// update and delete methods.
        /// </summary>
        private ILogRepository Logger { get; }

        public async Task<ISearchResults<IUserCollection>> GetCollections(int? page = null, int pageSize = 30)
        {
            ISearchResults<IUserCollection> searchResults = new SearchResults<IUserCollection>();
            UserCollections coll = null;

            // A null page fetches every collection in one call; otherwise the client is asked for
            // that page of pageSize items.
            if (page == null)
            {
                coll = await _userCollectionsRepository.GetAllUserCollections();
            }
            else
            {
                coll = await _userCollectionsRepository.GetUserCollections(page, pageSize);
            }
            searchResults.ResultsList = coll.UserCollectionsList.Select(uc => uc.ToUserCollection()).Where(x => x != null).ToList();
            // Counts the entries in the fetched list, so with paging this is the size of the
            // returned page, not a total across pages.
            searchResults.TotalResults = coll.UserCollectionsList.Count();
            // A null page is reported as page 1.
            searchResults.Page = page ?? 1;
            searchResults.PageSize = pageSize;

            return searchResults;
        }

        public async Task<IUserCollection> CreateUserCollection(IUserCollection coll)
        {
            IUserCollection result = null;

            try
            {
                // The app model is converted to the request DTO, and the DTO the service returns
                // is converted back.
                NewModels.DTO.UserCollection collection = await _userCollectionsRepository.CreateUserCollection(coll.ToUserCollection());
                result = collection.ToUserCollection();
            }
            catch (Exception e)
            {
                Logger.Log(e.Message + "["+ e.StackTrace + "]");
            }

            return result;
        }

        public async Task<IUserCollection> GetCollection(int id)
        {
            NewModels.DTO.UserCollection collection = await _userCollectionsRepository.GetUserCollection(id);

            return collection.ToUserCollection();
        }

        /// <summary>
        /// Builds one collection's recipe list from recipes the caller has already loaded, without
        /// fetching recipe details. Each saved item is matched by clientId against the string form
        /// of a recipe Id. Content-api items match only non-member recipes, and ugr-api items match
        /// only member recipes. The result keeps the saved items' order; items from other sources
        /// or with no loaded match are skipped.
        /// </summary>
        public async Task<List<IRecipeSummary>> GetCollectionRecipes(string collectionVanityRef, List<IRecipeSummary> allRecipes)
        {
            SavedItemCollection savedItemCollection = await _userCollectionsRepository.GetAllSavedItems(collectionVanityRef);

            var contentApiIds = savedItemCollection.SavedItems.Where(item => item.source.Equals("content-api") && item.entity.Equals("recipe")).Select(item => item.clientId).ToArray();

            var ugrApiIds = savedItemCollection.SavedItems.Where(item => item.source.Equals("ugr-api") && item.entity.Equals("recipe")).Select(item => item.clientId).ToArray();

            IEnumerable<IRecipeSummary> contentApiRecipes = allRecipes.Where(r => !r.IsMemberRecipe);
            IEnumerable<IRecipeSummary> ugrApiRecipes = allRecipes.Where(r => r.IsMemberRecipe);

            List<IRecipeSummary> recipes = new List<IRecipeSummary>();

            foreach (SavedItem savedItem in savedItemCollection.SavedItems)
            {
                if (savedItem.source.Equals("content-api"))
                {
                    var preloadedRecipe = contentApiRecipes.FirstOrDefault(r => savedItem.clientId.Equals(r.Id.ToString()));
                    if (preloadedRecipe != null)
                    {
                        recipes.Add(preloadedRecipe);
                    }
                }
                else if (savedItem.source.Equals("ugr-api"))
                {
                    var preloadedRecipe = ugrApiRecipes.FirstOrDefault(r => savedItem.clientId.Equals(r.Id.ToString()));
                    if (preloadedRecipe != null)
                    {
                        recipes.Add(preloadedRecipe);
                    }
                }
            }

            return recipes;
        }

        public async Task<bool> UpdateUserCollection(int id, IUserCollection coll)
        {
            bool success = false;
            try
            {
                NewModels.DTO.UserCollection collection = await _userCollectionsRepository.UpdateUserCollection(id, coll.ToUpdateUserCollection());
                // Success means the service returned an updated collection.
                success = collection != null;
            }
            catch (Exception e)
            {
                Logger.Log(e.Message + "[" + e.StackTrace + "]");
            }

            return success;
        }

        public async Task<bool> DeleteUserCollection(int id)
        {
            bool success = false;
            try
            {
                success = await _userCollectionsRepository.DeleteUserCollection(id);
            }
            catch (Exception e)
            {
                Logger.Log(e.Message + "[" + e.StackTrace + "]");
            }

            return success;
        }

        public async Task<bool> AddUserCollectionRecipe(int id, int recipeId)
        {
            // Loads all saved items, not one collection's, because the recipe is looked up across
            // everything the user has saved.
            var savedItems = await _userCollectionsRepository.GetAllSavedItems(null);
            // Matches on clientId alone, so the first saved item with that id is used whatever its
            // source. Returns false when the recipe has not been saved.
            SavedItem savedItem = savedItems.SavedItems.FirstOrDefault(item => item.clientId.Equals(recipeId.ToString()));
            if (savedItem == null)
            {
                return false;
            }

            // The collection is referenced by its API path (id 7 gives /v1/collections/7) and the
            // saved item by its PathId.
            ItemConnectionCreateDto createModel = new ItemConnectionCreateDto
            {
                collection = $"/v1/collections/{id}",
                savedItem = savedItem.PathId
            };

            ItemConnection connection = await _userCollectionsRepository.CreateItemConnection(createModel);

            return connection != null;
        }

        public async Task<bool> DeleteUserCollectionRecipe(int id, int recipeId)
        {
            var savedItems = await _userCollectionsRepository.GetAllSavedItems(null);
            SavedItem savedItem = savedItems.SavedItems.FirstOrDefault(item => item.clientId.Equals(recipeId.ToString()));
            if (savedItem == null)
            {
                return false;
            }

            // The path is built the same way as in AddUserCollectionRecipe. A recipe not connected
            // to this collection returns false without any delete call.
            ItemConnection itemConnection = savedItem.ItemConnections.FirstOrDefault(connection => connection.collection.Equals($"/v1/collections/{id}"));
            if (itemConnection == null)
            {
                return false;
            }

            // Removes only the link between the saved item and this collection, by the
            // connection's Id.
            return await _userCollectionsRepository.DeleteItemConnection(itemConnection.Id);
        }
    }
}

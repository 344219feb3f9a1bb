/*
 * Adapts content, user-recipe and saved-item sources into the app's recipe, category, collection
 * and inspiration contracts. Public methods call one of three inner repositories built in the
 * constructor, convert the returned DTOs with To... extension methods and drop conversions that
 * come back null. Queries driven by a list of ids reorder their results to follow the caller's id
 * order. Saved recipes are split by source tag, fetched from the content or user-recipe
 * repository, then merged back in saved-item order. Progress of the saved-recipe sync is pushed to
 * the SyncingStatusService singleton.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Models.DTO;
using GalmeDor.Models;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;
using GalmeDor.Repositories.New;
using GalmeDor.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeDor.Repositories
{
    public class RecipeRepository : ApiRepository, IRecipeRepository
    {

        #region Constructor
        /// <summary>
        /// All three inner repositories share the injected log instance, and the base class is
        /// given a fixed API root address.
        /// </summary>
        public RecipeRepository(ILogRepository log)
            : base("https://api.recipes.example")
        {
            Logger = log;
            _contentRepository = new ContentRepository(log);
            _ugrRepository = new UgrRepository(log);
            _userCollectionsRepository = new UserCollectionsRepository(log);
        }
        #endregion

        #region Properties
        private ILogRepository Logger { get; }
        private ContentRepository _contentRepository { get; }
        private UgrRepository _ugrRepository { get; }
        private UserCollectionsRepository _userCollectionsRepository { get; }
        #endregion

        #region public async methods
        /// <summary>
        /// Fetches editorial lists for the ids and converts them to categories, then walks
        /// clientIds in order so the result follows the caller's order. Ids with no match are
        /// skipped, and a repeated id adds the same category again. Example: clientIds {"7","3"}
        /// with fetched lists 3 and 7 returns 7 then 3.
        /// </summary>
        public async Task<ISearchResults<IRecipeCategory>> GetCategories(string[] clientIds, int? page = null, int pageSize = 30)
        {
            var searchResults = new SearchResults<IRecipeCategory>();
            var getEditorials = await _contentRepository.GetEditorialLists(clientIds, page, pageSize);
            var editorials = getEditorials.EditorialLists.Select(e => e.ToRecipeCategory()).Where(x => x != null).ToList();
            List<IRecipeCategory> items = new List<IRecipeCategory>();
            foreach (string clientId in clientIds)
            {
                // Categories are matched on their ClientId, compared as text with the requested
                // id.
                var item = editorials.Where(x =>x.ClientId.ToString() == clientId).FirstOrDefault();
                if(item != null)
                {
                    items.Add(item);
                }
            }

            searchResults.ResultsList = items;
            // TotalResults is the count left after filtering and matching, not a total reported by
            // the server.
            searchResults.TotalResults = searchResults.ResultsList.Count;
            // A null page is reported as page 1.
            searchResults.Page = page ?? 1;
            searchResults.PageSize = pageSize;
            return searchResults;
        }

        public async Task<ISearchResults<IRecipeCategory>> GetCategories(int? page = null, int pageSize = 30, string view = "")
        {
            var searchResults = new SearchResults<IRecipeCategory>();

            // Passing null ids fetches editorial lists without an id filter, and every convertible
            // list is returned in server order.
            var getEditorials = await _contentRepository.GetEditorialLists(null, page, pageSize);
            searchResults.ResultsList = getEditorials.EditorialLists.Select(e => e.ToRecipeCategory()).Where(x => x != null).ToList();
            searchResults.TotalResults = searchResults.ResultsList.Count;
            searchResults.Page = page ?? 1;
            searchResults.PageSize = pageSize;
            return searchResults;
        }
        
        public async Task<IRecipeCategory> GetCategory(int id)
        {
            var editorial = await _contentRepository.GetEditorialList(id);
            return editorial.ToRecipeCategory();
        }

        /// <summary>
        /// Uses the same reorder-by-request pattern as the id-based GetCategories, but matches
        /// recipes on Id rather than ClientId.
        /// </summary>
        public async Task<List<IRecipeSummary>> GetRecipes(string[] clientIds, int? page = null, int pageSize = 30)
        {
            var getRecipes = await _contentRepository.GetRecipes(clientIds, page, pageSize);
            var reicipes = getRecipes.Recipes.Select(r => r.ToRecipeSummary()).ToList();
            reicipes = reicipes.Where(r => r != null).ToList();
            List<IRecipeSummary> items = new List<IRecipeSummary>();
            foreach (string clientId in clientIds)
            {
                var item = reicipes.Where(x => x.Id.ToString() == clientId).FirstOrDefault();
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        private void UpdateSavedRecipesSyncStatus(string status)
        {
            SyncingStatusService.Instance.UpdateSavedRecipeStatus(status);
        }

        public async Task<ISearchResults<IRecipeSummary>> GetSavedRecipes(int? page = null, int pageSize = 30, string view = "")
        {
            // Both handlers are set before any fetch so that progress from either inner repository
            // reaches the saved-recipe status. They replace any handler set earlier on these
            // shared instances.
            _contentRepository.GetRecipesProgressUpdate = UpdateSavedRecipesSyncStatus;
            _userCollectionsRepository.SavedRecipesProgressUpdate = UpdateSavedRecipesSyncStatus;
            var searchResults = new SearchResults<IRecipeSummary>();
            SavedItemCollection savedItemsCollection;
            // A null page loads every saved item, while a page number loads only that page.
            if (page == null)
            {
                savedItemsCollection = await _userCollectionsRepository.GetAllSavedItems();
            }
            else
            {
                savedItemsCollection = await _userCollectionsRepository.GetSavedItems(page, pageSize);
            }

            List<SavedItem> savedItemsList = savedItemsCollection.SavedItems;

            // Items whose entity is not "recipe" fall into neither list, and items with any other
            // source are ignored by the merge below.
            var savedRecipes = savedItemsList.Where(item => item.source.Equals("content-api") && item.entity.Equals("recipe")).Select(item => item.clientId).ToArray();
            var userRecipesId = savedItemsList.Where(item => item.source.Equals("ugr-api") && item.entity.Equals("recipe")).Select(item => item.clientId).ToArray();

            // The page size equals the id count, so a single page covers every requested content
            // recipe. A null response becomes an empty list.
            var recipes = await _contentRepository.GetRecipes(savedRecipes, null, savedRecipes.Length);
            List<NewModels.DTO.Recipe> recipeList = recipes?.Recipes ?? new List<NewModels.DTO.Recipe>();

            SyncingStatusService.Instance.UpdateSavedRecipeStatus("", "Loading your saved recipes");

            var userRecipeList = new List<UserRecipe>();


            // User recipes are fetched only when ugr-api ids exist, and the response is reordered
            // to follow the saved-item order.
            if (userRecipesId != null && userRecipesId.Count() > 0)
            {
                var ugrRecipes = await _ugrRepository.GetUserRecipes(userRecipesId);

                userRecipeList = ugrRecipes;
                var filteredUgr = new List<UserRecipe>();
                foreach (string clientId in userRecipesId)
                {
                    var ugr = userRecipeList.Where(x => x.ClientId == clientId).FirstOrDefault();
                    if (ugr != null)
                    {
                        filteredUgr.Add(ugr);
                    }
                }
                userRecipeList = filteredUgr ?? new List<UserRecipe>();
            }


            // Each summary receives its matching SavedItem, found by ClientId. The Select is
            // deferred, so the projection runs when the merge loop below enumerates it.
            var recipeSummarys = await Task.Run(() => { return recipeList.Select(r => r.ToRecipeSummary(savedItemsList.FirstOrDefault(item => item.clientId.Equals(r.ClientId)))); });
            recipeSummarys = recipeSummarys.Where(x => x != null);


            var userRecipeSummarys = await Task.Run(() => { return userRecipeList.Select(ur => ur.ToRecipeSummary(savedItemsList.FirstOrDefault(item => item.clientId.Equals(ur.ClientId)))); });
            userRecipeSummarys = userRecipeSummarys?.Where(x => x != null) ?? new List<IRecipeSummary>();


            List<IRecipeSummary> result = new List<IRecipeSummary>();

            await Task.Run(() =>
            {
                // Builds the result in saved-item order, looking each item up among the summaries
                // for its source. Lookups that find nothing add null, which is removed at the end.
                // Example: saved items [content 12, ugr 5, content 9] give [summary 12, user
                // summary 5, summary 9].
                foreach (var savedItem in savedItemsList)
                {
                    if (savedItem.source.Equals("content-api"))
                    {
                        result.Add(recipeSummarys.FirstOrDefault(r => savedItem.clientId.Equals(r.Id.ToString())));
                    }
                    else if(savedItem.source.Equals("ugr-api"))
                    {
                        result.Add(userRecipeSummarys.FirstOrDefault(r => savedItem.clientId.Equals(r.Id.ToString())));
                    }
                }
            });

            // Counts every saved item loaded, including non-recipe and unmatched ones, so it can
            // exceed the number of entries in ResultsList.
            searchResults.TotalResults = savedItemsList.Count();
            searchResults.Page = page ?? 1;
            searchResults.PageSize = pageSize;
            searchResults.ResultsList = result.Where(r => r != null).ToList();

            return searchResults;
        }

        /// <summary>
        /// The source tag comes from IsMemberRecipe and the user identity from Settings. The method
        /// reports success whenever CreateSavedItem returns a non-null result.
        /// </summary>
        public async Task<bool> SaveRecipe(IRecipeSummary recipeSummary)
        {

            var postItem = new SavedItem();
            postItem.client = "bbcsyberel";
            postItem.clientId = recipeSummary.Id.ToString();
            postItem.entity = "recipe";
            postItem.source = recipeSummary.IsMemberRecipe ? "ugr-api" : "content-api";
            postItem.userId = Settings.UserSub;
            postItem.userVanityRef = Settings.UserVanityRef;

            var result = await _userCollectionsRepository.CreateSavedItem(postItem);

            return (result != null);
        }

        public async Task<bool> DeleteSaveRecipe(IRecipeSummary recipeSummary)
        {
            // Loads the full saved list rather than one page, so the entry can be found whichever
            // page it sits on.
            var foundedSavedItems = await _userCollectionsRepository.GetAllSavedItems();

            string source = recipeSummary.IsMemberRecipe ? "ugr-api" : "content-api";

            // Matches on the same source, entity and id-as-text fields that SaveRecipe writes.
            var savedRecipe = foundedSavedItems.SavedItems.FirstOrDefault(item => item.source.Equals(source) && item.entity.Equals("recipe") && item.clientId.Equals(recipeSummary.Id.ToString()));
            
            return await _userCollectionsRepository.DeleteSavedItem(savedRecipe);
        }



        public async Task<IRecipeDetail> GetRecipeDetails(int id)
        {
            // The numeric id is passed as text to the string overload of GetRecipe.
            var recipeDetail = await _contentRepository.GetRecipe(id.ToString());

            return recipeDetail.ToRecipeDetail();
        }

        /// <summary>
        /// Fetches one recipe per id with sequential awaits, so the output keeps the input order.
        /// Each id must be decimal integer text for int.Parse to accept it. A null or empty list
        /// returns an empty list.
        /// </summary>
        public async Task<List<IRecipeSummary>> GetGoewWellWithRecipes(List<string> recomondedRecipesIds)
        {
            var goWellWithRecipes = new List<IRecipeSummary>();
            if (recomondedRecipesIds != null && recomondedRecipesIds.Count() > 0)
            {
                foreach (string recId in recomondedRecipesIds)
                {
                    var recipe = await _contentRepository.GetRecipe(int.Parse(recId));

                    if (recipe != null && recipe.ToRecipeSummary() != null)
                    {
                        goWellWithRecipes.Add(recipe.ToRecipeSummary());
                    }
                }
            }

            return goWellWithRecipes;
        }

        public async Task<IRecipeCollection> GetCollection(int id)
        {
            // Reuses the editorial-list query with a single-id filter and returns the first list
            // as a collection, or null when none comes back.
            var getEditorials = await _contentRepository.GetEditorialLists(new string[] { id.ToString() }, null, 30);
            var editorialLists = getEditorials.EditorialLists;
            if (editorialLists != null && editorialLists.Count > 0)
            {
                return editorialLists.FirstOrDefault().ToRecipeCollection();
            }
            return null;
        }

        /// <summary>
        /// Follows the same reorder-by-request pattern as the id-based GetRecipes and also matches
        /// collections on Id.
        /// </summary>
        public async Task<List<IRecipeCollection>> GetCollections(string[] clientIds, int page, int pageSize = 30, string view = "")
        {
            var getEditorials = await _contentRepository.GetEditorialLists(clientIds, page, pageSize);
            var collections = getEditorials.EditorialLists.Select(e => e.ToRecipeCollection()).Where(x => x != null).ToList();
            List<IRecipeCollection> items = new List<IRecipeCollection>();
            foreach (string clientId in clientIds)
            {
                var item = collections.Where(x => x.Id.ToString() == clientId).FirstOrDefault();
                if (item != null)
                {
                    items.Add(item);
                }
            }
            return items;
        }
        #endregion




        /// <summary>
        /// Runs synchronously with no fetching. It places recipe inspirations first, then
        /// collection inspirations, and drops conversions that return null.
        /// </summary>
        public List<IInspiration> GetInspirations(List<IRecipeSummary> reciepes, List<IRecipeCollection> recipeCollections)
        {

            List<IInspiration> list = new List<IInspiration>();

            var inspirationsFromRecipes = reciepes.Select(x => x.ToInspiration())?.Where(x => x != null) ?? new List<IInspiration>();
            var inspirationsFromCollection = recipeCollections.Select(x => x.ToInspiration())?.Where(x => x != null) ?? new List<IInspiration>();
            list.AddRange(inspirationsFromRecipes);
            list.AddRange(inspirationsFromCollection);
            return list;
        }
    }
}

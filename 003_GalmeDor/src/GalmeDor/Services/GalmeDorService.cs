/*
 * Keeps a local database of saved recipes, user collections and collection-recipe links in step
 * with a server, and caches three configuration files (maintenance, server message, onboarding).
 * Local edits go through the Local methods, which set pending flags (SyncClientPendingAdd,
 * SyncClientPendingUpload, SyncPendingServerDelete) or delete rows outright. The Upload methods
 * later push flagged rows to the server repositories and then clear the flags or delete the rows.
 * The Download methods pull server lists, upsert local rows, and delete local rows the server list
 * lacks, which is why the full-sync methods upload first. Short pauses follow most database writes
 * in the sync loops.
 */
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Models;
using Xamarin.Essentials;
using Plugin.Settings;
using GalmeDor.Repositories.New;
using GalmeDor.Contracts.Repositories.New;

namespace GalmeDor.Services
{
    /// <summary>
    /// Besides the repositories set in the constructor, it holds three configuration objects with
    /// loaded flags; the Sync methods set those flags true even after a failure, so a true flag
    /// means a load attempt finished, not that content arrived.
    /// </summary>
    public class GalmeDorService : IGalmeDorService
    {
        public IUserCollectionRepository UserCollectionRepository { get; }

        public IRecipeRepository RecipeRepository { get; }

        public IMemberRecipeRepository MemberRecipeRepository { get; }

        /// <summary>
        /// The local database used for every table read and write in this class and for the
        /// full-text recipe search index.
        /// </summary>
        public IGalmeDorDatabaseRepository db { get; }

        /// <summary>
        /// Downloads images and configuration files and reads cached file contents back from the
        /// app data folder.
        /// </summary>
        public IFileRepository files { get; }

        /// <summary>
        /// Replaced by the deserialized cache file in RestoreMaintenanceConfig; the constructor
        /// gives it an empty default first.
        /// </summary>
        public IMaintenanceConfig MaintenanceConfig { get; private set; }

        public bool IsMaintenanceConfigLoaded { get; private set; } = false;

        /// <summary>
        /// Unlike the other two configuration objects, the constructor does not create one, so this
        /// stays null until RestoreServerMessageConfig assigns it.
        /// </summary>
        public IServerMessageConfig ServerMessageConfig { get; private set; }

        public bool IsServerMessageConfigLoaded { get; private set; } = false;

        public IOnboardingContent OnboardingContent { get; private set; }

        public bool IsOnboardingContentLoaded { get; private set; } = false;
        
        IMailgunRepository _mailgunRepository;

        /// <summary>
        /// Pause in milliseconds after most sync writes; at 100 ms, uploading 30 collections adds
        /// about 3 seconds of waiting.
        /// </summary>
        int SYNC_ACTION_SLEEP_MS = 100;

        public GalmeDorService(
            IGalmeDorDatabaseRepository galmeDorDb,
            IUserCollectionRepository userCollectionRepo,
            IRecipeRepository recipeRepo,
            IFileRepository fileRepo,
            IMemberRecipeRepository memberRecipeRepository,
            IMailgunRepository mailgunRepository)
        {
            db = galmeDorDb;
            files = fileRepo;
            UserCollectionRepository = userCollectionRepo;
            RecipeRepository = recipeRepo;
            MemberRecipeRepository = memberRecipeRepository;
            _mailgunRepository = mailgunRepository;

            // Gives callers a default object to read before any sync or restore has run.
            MaintenanceConfig = new Models.MaintenanceConfig();
            OnboardingContent = new Models.OnboardingContent();
        }

        /// <summary>
        /// Works on saved recipes not pending server delete. For each one it copies http or https
        /// images to local files, fetches recipe details when needed, and writes the row back only
        /// when something changed. A failure on one image or one recipe is logged and counted, and
        /// the loop moves on to the next recipe.
        /// </summary>
        public async Task DownloadSavedRecipesForOfflineAccess(bool downloadNewOnly = true)
        {
            // The default argument leaves out rows flagged SyncPendingServerDelete.
            var saved = await GetSavedRecipesLocal();

            int counterTotal = 0;
            int counterFailed = 0;
            int counterDownloaded = 0;
            int counterImagesDownloaded = 0;
            int counterImagesFailed = 0;
            int counterImagesDeleted = 0;

            counterTotal = saved.Count;

            Logger.Log(">>>>> Sync - Downloading Saved Recipes for offline access for " + Settings.UserName);

            foreach (var recipe in saved)
            {
                bool somethingToSave = false;

                // Only absolute http or https URLs are downloaded. Once a URL has been replaced by
                // a local load path, it no longer carries either scheme, so later runs skip the
                // image.
                if (!string.IsNullOrEmpty(recipe.ImageUrl) && Uri.TryCreate(recipe.ImageUrl, UriKind.Absolute, out Uri uri) && 
                    ( uri.Scheme == "http" || uri.Scheme == "https" ))
                {
                    try
                    {
                        var savedImageUrl = await files.DownloadImageAsync(recipe.ImageUrl);
                        // Stores the platform form of the saved path, so on iOS the row keeps only
                        // the file name.
                        recipe.ImageUrl = GetPlatformLoadUrl(savedImageUrl);
                        counterImagesDownloaded++;
                        // The flag makes the update at the end of the try block below write the
                        // row.
                        somethingToSave = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Error downloading Recipe ImageUrl for offline use " + recipe.ImageUrl + ". Exception: " + ex.ToString());
                        counterImagesFailed++;
                    }
                }

                if (!string.IsNullOrEmpty(recipe.ThumbnailImageUrl) && Uri.TryCreate(recipe.ThumbnailImageUrl, UriKind.Absolute, out Uri thumbnailUri) &&
                 (thumbnailUri.Scheme == "http" || thumbnailUri.Scheme == "https"))
                {
                    try
                    {
                        var savedImageUrl = await files.DownloadImageAsync(recipe.ThumbnailImageUrl);
                        recipe.ThumbnailImageUrl = GetPlatformLoadUrl(savedImageUrl);
                        counterImagesDownloaded++;
                        somethingToSave = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Error downloading Recipe ImageUrl for offline use " + recipe.ThumbnailImageUrl + ". Exception: " + ex.ToString());
                        counterImagesFailed++;
                    }
                }

                try
                {
                    bool needsReUpdate = false;
                    bool needsReDownload = false;

                    if (recipe.RecipeSummaryVersion < 2)
                    {
                        needsReUpdate = true;
                        
                        if (recipe.RecipeSummaryVersion < 2)
                        {
                            needsReDownload = true;
                        }
                    }

                    // Example: with downloadNewOnly true, existing JSON and version 2, no details
                    // are fetched and only image changes are saved. With version 1, or with
                    // downloadNewOnly false, the details are fetched again.
                    if ((!downloadNewOnly || string.IsNullOrEmpty(recipe.RecipeDetailJson)) || needsReDownload)
                    {
                        IRecipeDetail details = null;

                        // Member recipes and ordinary recipes come from separate repositories,
                        // keyed by the same recipe Id.
                        if (recipe.IsMemberRecipe)
                        {
                            details = await MemberRecipeRepository.GetRecipe(recipe.Id);
                        }
                        else
                        {
                            details = await RecipeRepository.GetRecipeDetails(recipe.Id);
                        }

                        if (details != null)
                        {
                            // The stored JSON then carries the same image URLs as the summary row,
                            // including any local paths set just above.
                            details.ImageUrl = recipe.ImageUrl;
                            details.ThumbnailImageUrl = recipe.ThumbnailImageUrl;

                            // RecipeToJson returns an empty string on failure. An empty JSON value
                            // makes a later run with downloadNewOnly fetch this recipe again.
                            var json = RecipeToJson(details);

                            recipe.RecipeDetailJson = json;
                            // Version 2 marks the row as holding current detail JSON, so later
                            // runs skip the fetch unless downloadNewOnly is false.
                            recipe.RecipeSummaryVersion = 2; 
                            counterDownloaded++;
                            somethingToSave = true;
                        }
                        else
                        {
                            Logger.Log("Error mapping recipe details.");
                            counterFailed++;
                        }
                    }
                    else if (needsReUpdate)
                    {
                        // Rebuilds the JSON from the stored details plus the summary's WebsiteUrl,
                        // with no server call.
                        var reloadedDetails = await GetSavedRecipeDetails(recipe);
                        if (reloadedDetails != null)
                        {
                            reloadedDetails.WebsiteUrl = recipe.WebsiteUrl;

                            var json = RecipeToJson(reloadedDetails);
                            recipe.RecipeDetailJson = json;
                            recipe.RecipeSummaryVersion = 2;
                            somethingToSave = true;
                        }
                    }

                    // The row is written only when an image was stored or the details were
                    // rebuilt.
                    if (somethingToSave)
                    {
                        await db.UpdateAsync<IRecipeSummary>(recipe);
                    }
                }
                catch (Exception e)
                {
                    // Catches any failure in the details step for this recipe, counts it and moves
                    // on to the next recipe.
                    Logger.Log($"Error downloading Recipe details for offline use { recipe.Id }. Exception: { e.ToString() }"  );
                    counterFailed++;
                }
            }

            Logger.Log($">>>>> Sync - Downloading Saved Recipes complete {Settings.UserName} (Recipes: {counterTotal}, Recipes Downloaded: {counterDownloaded}, Failed: {counterFailed}, Images Downloaded: {counterImagesDownloaded}, Images Failed: {counterImagesFailed}, Images Deleted: {counterImagesDeleted})");
        }

        /// <summary>
        /// Serializes with Newtonsoft.Json defaults. On an exception it logs and returns an empty
        /// string rather than throwing, and callers treat that string as missing details.
        /// </summary>
        public string RecipeToJson(IRecipeDetail details)
        {
            string json = "";
            try
            {
                json = Newtonsoft.Json.JsonConvert.SerializeObject(details);
            }
            catch (Exception e)
            {
                Logger.Log("Error serializing Recipe for offline use " + details.ImageUrl + ". Exception: " + e.ToString());
            }
            return json;
        }

        /// <summary>
        /// For a recent-history entry marked saved, this loads the saved row (leaving out rows
        /// pending server delete) and passes it to the summary overload. It returns null when the
        /// entry is not saved; a missing row also gives null because the overload checks for null.
        /// </summary>
        public async Task<IRecipeDetail> GetSavedRecipeDetails(IRecentRecipe recipe)
        {
            IRecipeDetail details = null;

            if (recipe.IsSaved)
            {
                var savedRecipe = await GetSavedRecipeLocal(recipe.Id);

                details = await GetSavedRecipeDetails(savedRecipe);
            }

            return details;
        }

        /// <summary>
        /// Returns the details deserialized from a saved summary's JSON, or null when the summary
        /// is null, not saved, has no JSON, or the JSON fails to parse.
        /// </summary>
        public async Task<IRecipeDetail> GetSavedRecipeDetails(IRecipeSummary recipe)
        {
            IRecipeDetail details = null;

            if (recipe != null && recipe.IsSaved)
            {   
                try
                {
                    // A passed summary without JSON or with an old version gets its JSON re-read
                    // from the database row with the same Id before parsing.
                    if (string.IsNullOrEmpty(recipe.RecipeDetailJson) || recipe.RecipeSummaryVersion < 2)
                    {
                        // We need to go back to the db as recipe id param is likely to be old since it comes from lists which save cache at start of page the user is viewing
                        var dbSaved = await db.GetTableAsync<RecipeSummary>(r => r.Id == recipe.Id);
                        var dbRecipe = dbSaved.FirstOrDefault();
                        if (dbRecipe != null)
                        {
                            recipe.RecipeDetailJson = dbRecipe.RecipeDetailJson;
                        }
                    }

                    if (!string.IsNullOrEmpty(recipe.RecipeDetailJson))
                    {
                        // The JSON is parsed into the concrete RecipeDetail type. IsSaved is then
                        // taken from the summary, not from whatever the stored JSON holds.
                        details = Newtonsoft.Json.JsonConvert.DeserializeObject<RecipeDetail>(recipe.RecipeDetailJson);
                        details.IsSaved = recipe.IsSaved;  
                    }
                }
                catch (Exception e)
                {
                    // Parse and database errors are logged, and the method returns null.
                    Logger.Log($"Could not deserialize Recipe { recipe.Name }. Exception: { e.ToString() }");
                }
            }

            return details;
        }

        /// <summary>
        /// Converts a saved image path into the form each platform loads. On iOS only the file name
        /// is kept, so "a/b/c.jpg" becomes "c.jpg"; other platforms keep the full path.
        /// </summary>
        string GetPlatformLoadUrl(string physicalPath)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                return System.IO.Path.GetFileName(physicalPath);
            }

            return physicalPath;
        }

        /// <summary>
        /// Push-only sync: saved-recipe changes first, then collections, which also sends pending
        /// collection-recipe links.
        /// </summary>
        public async Task UploadChanges()
        {
            await SyncSavedRecipesUpload();
            await SyncUserCollectionsUpload();
        }

        /// <summary>
        /// The status flag is raised during the sync and reset in finally, even when a step throws.
        /// Upload runs first so pending adds are on the server before the download pass deletes
        /// local rows that the server list lacks.
        /// </summary>
        public async Task FullSyncSavedRecipes()
        {
            try
            {
                SyncingStatusService.Instance.IsSyncingSavedRecipes = true;

                await SyncSavedRecipesUpload();
                await SyncSavedRecipesDownload();
            }
            finally
            {
                SyncingStatusService.Instance.IsSyncingSavedRecipes = false;
            }
        }

        /// <summary>
        /// Same upload-then-download order and status-flag handling as the saved-recipe sync,
        /// applied to user collections.
        /// </summary>
        public async Task FullSyncUserCollections()
        {
            try
            {
                SyncingStatusService.Instance.IsSyncingUserCollections = true;

                await SyncUserCollectionsUpload();
                await SyncUserCollectionsDownload();
            }
            finally
            {
                SyncingStatusService.Instance.IsSyncingUserCollections = false;
            }
        }

        /// <summary>
        /// Reads every local saved row, including ones pending delete. Server calls that return
        /// false leave the row flagged, so it is retried on the next run.
        /// </summary>
        public async Task SyncSavedRecipesUpload()
        {
            var local = await GetSavedRecipesLocal(true);

            var localDeletes = local.Where(r => r.SyncPendingServerDelete).ToList();
            var localAdds = local.Where(r => r.SyncClientPendingAdd).ToList();

            // Adds
            foreach (var item in localAdds)
            {
                if (await RecipeRepository.SaveRecipe(item))
                {
                    Logger.Log(">>>>> Sync - Adding Saved Recipe on server: " + item.Name);

                    item.SyncClientPendingAdd = false;
                    // The row already exists, so InsertUpdateSavedRecipe takes its update branch
                    // and stores the cleared SyncClientPendingAdd. The noUpload argument only
                    // matters on its insert branch.
                    await InsertUpdateSavedRecipe(item, true);
                    await Task.Delay(SYNC_ACTION_SLEEP_MS);
                }
            }

            // Deletes
            foreach (var item in localDeletes)
            {
                if (await RecipeRepository.DeleteSaveRecipe(item))
                {
                    Logger.Log(">>>>> Sync - Deleting Saved Recipe on server: " + item.Name);

                    // After the server accepts the delete, the local row, its collection links and
                    // its search entry are removed.
                    await PurgeSavedRecipeAndRelatedDataLocal(item);

                    await Task.Delay(SYNC_ACTION_SLEEP_MS);
                }
            }
        }

        /// <summary>
        /// Sorts local collections by server Id and flags. Example: Id null means create; Id 5 with
        /// a pending delete means delete; Id 5 with a pending upload means update.
        /// </summary>
        public async Task SyncUserCollectionsUpload()
        {
            var local = await GetUserCollectionsLocal(true);

            var localDeletes = local.Where(r => r.SyncPendingServerDelete && r.Id.HasValue).ToList();
            var localAdds = local.Where(r => !r.Id.HasValue).ToList();
            var localUpdates = local.Where(r => r.SyncClientPendingUpload && r.Id.HasValue).ToList();

            // Adds
            foreach (var item in localAdds)
            {
                var created = await UserCollectionRepository.CreateUserCollection(item);
                if (created != null)
                {
                    Logger.Log(">>>>> Sync - Adding UserCollection on server: " + item.Name);

                    // Storing the server Id makes the next run treat this collection as existing,
                    // not as a new add.
                    item.Id = created.Id;
                    item.SyncClientPendingUpload = false;
                    await db.UpdateAsync<IUserCollection>(item);
                    await Task.Delay(SYNC_ACTION_SLEEP_MS);
                }
            }

            // Deletes
            foreach (var item in localDeletes)
            {
                if (await UserCollectionRepository.DeleteUserCollection(item.Id.Value))
                {
                    Logger.Log(">>>>> Sync - Deleting UserCollection on server: " + item.Name);

                    await db.DeleteAsync<IUserCollection>(item);
                    await Task.Delay(SYNC_ACTION_SLEEP_MS);
                }
            }

            // Updates
            foreach (var item in localUpdates)
            {
                // Only the update loop catches exceptions, so a failed update is logged and the
                // remaining updates still run.
                try
                {
                    if (await UserCollectionRepository.UpdateUserCollection(item.Id.Value, item))
                    {
                        Logger.Log(">>>>> Sync - Updating UserCollection on server: " + item.Name);

                        item.SyncClientPendingUpload = false;
                        await db.UpdateAsync<IUserCollection>(item);
                        await Task.Delay(SYNC_ACTION_SLEEP_MS);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(">>>>> Sync Error updating UserCollection on server: " + item.Name + " (" + ex.ToString() + ")");
                }
            }

            // Links are pushed after the collection adds, so a collection created above already
            // has its server Id stored when its link rows look it up.
            await SyncUserCollectionRecipes();
        }

        /// <summary>
        /// Upserts every item in the server's saved list locally, then purges local saved rows
        /// whose Id that list does not contain.
        /// </summary>
        async Task SyncSavedRecipesDownload()
        {
            var remote = await RecipeRepository.GetSavedRecipes(null, 30);

            // Adds or Updates
            foreach (var item in remote.ResultsList)
            {
                // With noUpload true, newly inserted rows get SyncClientPendingAdd false and are
                // not sent back up. Existing rows take their sync flags from the server item.
                await InsertUpdateSavedRecipe(item, true); 
            }

            // The notification comes after the upserts and before the delete pass, so recipes can
            // be shown before pruning finishes.
            SyncingStatusService.Instance.NotifyRecipesReadyForDisplay();

            // NOTE: Since we only keep N many pages of API results, but want to keep all UserCollections (and sync all the pages of those collections)
            //       we will only delete a local saved recipe here if it is nolonger in the server's first 30 Saved Recipes
            var localCheck = await GetSavedRecipesLocal(true);
            var localCheckUC = await GetUserCollectionRecipesLocal(true);

            // Example: local Ids 1, 2 and 3 against server Ids 1 and 3 purge recipe 2, along with
            // its collection links and search entry. Rows pending delete are included in this
            // check.
            foreach (var item in localCheck)
            {
                if (!remote.ResultsList.Exists(r => r?.Id == item?.Id))
                {
                    Logger.Log(">>>>> Sync - Deleting Saved Recipe locally: " + item.Name);

                    await PurgeSavedRecipeAndRelatedDataLocal(item);

                    await Task.Delay(SYNC_ACTION_SLEEP_MS);
                }
            }
        }

        /// <summary>
        /// For each server collection, this updates or inserts the local row, fetches the
        /// collection's recipes, sets its images from the first recipe and links each recipe. It
        /// then deletes local collections the server list lacks, and removes links to recipes a
        /// server collection no longer lists.
        /// </summary>
        async Task SyncUserCollectionsDownload()
        {
            var local = await GetUserCollectionsLocal(true);
            var remote = await UserCollectionRepository.GetCollections(null, 30);

            // Local saved recipes (not pending delete) are passed to GetCollectionRecipes along
            // with each collection's VanityRef.
            var allRecipes = await GetSavedRecipesLocal(false);
            bool downloadedSucceded = false;

            // Adds or Updates
            foreach (var apiColl in remote.ResultsList)
            {
                downloadedSucceded = false;

                var saved = local.FirstOrDefault(c => c.Id == apiColl.Id);

                if (saved != null)
                {
                    // A changed server timestamp copies the server's name, URL, timestamp and
                    // created date. The images are set further down, from the fetched recipes.
                    if (saved.ServerLastUpdatedTimestamp != apiColl.ServerLastUpdatedTimestamp )
                    {
                        saved.Name = apiColl.Name;
                        saved.WebsiteUrl = apiColl.WebsiteUrl;
                        saved.ServerLastUpdatedTimestamp = apiColl.ServerLastUpdatedTimestamp;
                        saved.Created = apiColl.Created;

                        await db.UpdateAsync<IUserCollection>(saved);
                        await Task.Delay(SYNC_ACTION_SLEEP_MS);
                    }
                    else
                    {
                        // Prevent local from being tombstone'd because we don't currently refetch the Recipes during a collection update
                        apiColl.Recipes = saved.Recipes.ToList();

                        // With an unchanged timestamp, only a non-null server WebsiteUrl that
                        // differs from the local one is written.
                        if (apiColl.WebsiteUrl != null && saved.WebsiteUrl != apiColl.WebsiteUrl)
                        {
                            saved.WebsiteUrl = apiColl.WebsiteUrl;

                            await db.UpdateAsync<IUserCollection>(saved);
                            await Task.Delay(SYNC_ACTION_SLEEP_MS);
                        }
                    }

                    downloadedSucceded = true;
                }
                else
                {
                    var newCollection = new UserCollection()
                    {
                        Id = apiColl.Id,
                        Name = apiColl.Name,
                        WebsiteUrl = apiColl.WebsiteUrl,
                        ImageUrl = apiColl.ImageUrl,
                        ServerLastUpdatedTimestamp = apiColl.ServerLastUpdatedTimestamp,
                        Created = apiColl.Created,
                        Recipes = new List<IRecipeSummary>()
                    };

                    // From here on, saved refers to the row returned by the insert, which the
                    // image update and linking below use.
                    saved = await db.InsertAsync<UserCollection>(newCollection);
                    Logger.Log(">>>>> Sync - Adding UserCollection locally: " + saved?.Name);
                    await Task.Delay(SYNC_ACTION_SLEEP_MS);

                    downloadedSucceded = true;
                }

                // Runs once per server collection so the display can refresh while the loop
                // continues; it runs again after the loop.
                SyncingStatusService.Instance.NotifyCollectionsReadyForDisplay();

                if (downloadedSucceded)
                {
                    // Recipes are fetched for each server collection, whether or not its timestamp
                    // changed.
                    var recipes = await UserCollectionRepository.GetCollectionRecipes(apiColl.VanityRef, allRecipes);
                    // Both images come from the first fetched recipe, or fall back to the default
                    // image when the list is empty.
                    var imageUrl = GetCollectionImageUrl(recipes);
                    var thumbnailImageUrl = GetCollectionThumbnailImageUrl(recipes);

                    saved.ImageUrl = imageUrl;
                    saved.ThumbnailImageUrl = thumbnailImageUrl;


                    await db.UpdateAsync<IUserCollection>(saved);
                    await Task.Delay(SYNC_ACTION_SLEEP_MS);

                    foreach (var item in recipes)
                    {
                        // With flagForUpload left false, new links are not sent back to the
                        // server. Recipes already in the collection or already linked in the
                        // database are skipped, so repeated syncs do not add duplicates.
                        await AddRecipeToUserCollectionLocal(saved, item);
                        await Task.Delay(SYNC_ACTION_SLEEP_MS);
                    }
                }
            }

            SyncingStatusService.Instance.NotifyCollectionsReadyForDisplay();

            // Deletes
            var localCheckRecipes = await GetUserCollectionRecipesLocal(true);
            var localCollections = await GetUserCollectionsLocal(true);

            foreach (var item in localCollections)
            {
                // Collections are matched to the server list on server Id. A local collection
                // missing from that list is deleted together with its link rows.
                if (!remote.ResultsList.Exists(r => r.Id == item.Id))
                {
                    Logger.Log(">>>>> Sync - Deleting UserCollection locally: " + item.Name);

                    await db.DeleteAsync<IUserCollection>(item);
                    await Task.Delay(SYNC_ACTION_SLEEP_MS);

                    // Link rows reference the collection's local ClientId, not its server Id, so
                    // they are selected by ClientId.
                    var localRecipes = localCheckRecipes.Where(r => r.UserCollectionClientId == item.ClientId);
                    foreach (var lr in localRecipes)
                    {
                        Logger.Log($">>>>> Sync - Deleting UserCollectionRecipe locally, Collection: {item.Name}, RecipeId {lr.RecipeId}");
                        await db.DeleteAsync<UserCollectionRecipe>(lr);
                    }
                }
                else
                {
                    // NOTE: No orphan local UCR deletes here, because full Download called first for Recipes (with DeleteMissing enabled).
                    foreach (var recipe in item.Recipes)
                    {
                        var apiColl = remote.ResultsList.FirstOrDefault(c => c.Id == item.Id);
                        // For collections whose timestamp did not change, apiColl.Recipes was
                        // replaced by the local list above, so no link is pruned for them here.
                        if (apiColl != null && apiColl.Recipes != null)
                        {
                            if (!apiColl.Recipes.Exists(r => r.Id == recipe.Id))
                            {
                                // Deletes every local link between this collection and a recipe
                                // the server collection no longer lists.
                                var localRecipes = localCheckRecipes.Where(ucr=> ucr.UserCollectionClientId == item.ClientId && ucr.RecipeId == recipe.Id).ToList();

                                foreach (var lr in localRecipes)
                                {
                                    Logger.Log(">>>>> Sync - Deleting UserCollectionRecipe locally, UserCollection: " + item.Name + ", Recipe " + recipe.Name);
                                    await db.DeleteAsync<UserCollectionRecipe>(lr);
                                }
                            }
                        }
                    }
                }

                await Task.Delay(SYNC_ACTION_SLEEP_MS);
            }
        }

        /// <summary>
        /// A local-only hard delete with no server call. It removes the summary row, every
        /// collection link to that recipe Id, and its search index entry, in that order.
        /// </summary>
        async Task PurgeSavedRecipeAndRelatedDataLocal(IRecipeSummary item)
        {
            await db.DeleteAsync<IRecipeSummary>(item);

            var checkRec = await db.GetTableAsync<UserCollectionRecipe>(r => r.RecipeId == item.Id);
            foreach (var rec in checkRec)
            {
                Logger.Log($">>>>> Sync - Deleting UserCollectionRecipe locally, Recipe: {item.Name}, UserCollection.ClientId {rec.UserCollectionClientId}");
                await db.DeleteAsync<UserCollectionRecipe>(rec);
            }

            await db.RemoveRecipeFromSearchIndex(item.Id);
        }

        /// <summary>
        /// Pushes pending link adds and deletes. A link whose parent collection is missing or has
        /// no server Id yet stays flagged for a later run. The pause runs after each item,
        /// including skipped ones.
        /// </summary>
        async Task SyncUserCollectionRecipes()
        {
            var local = await GetUserCollectionRecipesLocal(true);

            var localDeletes = local.Where(r => r.SyncPendingServerDelete).ToList();
            var localAdds = local.Where(r => r.SyncClientPendingAdd).ToList();
            var collections = await GetUserCollectionsLocal(true);

            // Adds
            foreach (var item in localAdds)
            {
                var collection = collections.FirstOrDefault(c =>c.ClientId == item.UserCollectionClientId);
                if (collection != null)
                {
                    if (collection.Id.HasValue)
                    {
                        if (await UserCollectionRepository.AddUserCollectionRecipe(collection.Id.Value, item.RecipeId))
                        {
                            Logger.Log($">>>>> Sync - Adding Recipe to UserCollection {collection.Name} on server, RecipeId: {item.RecipeId}");

                            // The flag is cleared only after the server accepts the add, so a
                            // failed call is retried next sync.
                            item.SyncClientPendingAdd = false;
                            await db.UpdateAsync<UserCollectionRecipe>(item);
                        }
                    }
                }

                await Task.Delay(SYNC_ACTION_SLEEP_MS);
            }

            // Deletes
            foreach (var item in localDeletes)
            {
                var collection = collections.FirstOrDefault(c => c.ClientId == item.UserCollectionClientId);
                if (collection != null)
                {
                    if (collection.Id.HasValue)
                    {
                        if (await UserCollectionRepository.DeleteUserCollectionRecipe(collection.Id.Value, item.RecipeId))
                        {
                            Logger.Log($">>>>> Sync - Removing Recipe from UserCollection {collection.Name} on server, RecipeId: {item.RecipeId}");

                            // The local link row is removed only after the server confirms the
                            // delete.
                            await db.DeleteAsync<UserCollectionRecipe>(item);
                        }
                    }
                }

                await Task.Delay(SYNC_ACTION_SLEEP_MS);
            }
        }

        /// <summary>
        /// Adds the Recipe to the the Recent Recipes table locally. Call only when viewing a recipe.
        /// </summary>
        /// <returns>The recent recipe.</returns>
        /// <param name="recipe">Recipe.</param>
        public async Task AddRecentRecipe(IRecipeSummary recipe)
        {
            // Errors anywhere in this method are logged and swallowed, so viewing a recipe never
            // fails because of history.
            try
            {
                // NOTE: we check history for dupes here just so this list gets back to N after purge in DB. We may only want to do this N minus x to catch partial purges
                //       in history indexes which might occure on Insert failures
                var history = await GetRecentRecipes();

                // History entries are stored with IsSaved set to false.
                var model = new RecentRecipe()
                {
                    Id = recipe.Id,
                    IsMemberRecipe = recipe.IsMemberRecipe,
                    Name = recipe.Name,
                    ImageUrl = recipe.ImageUrl,
                    ThumbnailImageUrl = recipe.ThumbnailImageUrl,
                    Rating = recipe.Rating,
                    RatingCount = recipe.RatingCount,
                    CardLabel = recipe.CardLabel,

                    IsSaved = false
                };

                // Earlier entries for the same recipe are deleted, so the recipe appears once, at
                // the newest position.
                var existing = history.Where(r => r.Id == recipe.Id);
                foreach (var e in existing)
                {
                    await db.DeleteAsync<IRecentRecipe>(e);
                }

                await db.InsertAsync<RecentRecipe>(model);

                // The history is read before the insert and sorted newest first. Example: with 26
                // entries (more than 20 + 5), the RecentRecipeId at index 20, the 21st newest, is
                // handed to PurgeOldRecentRecipes. The list can therefore grow past 25 before a
                // purge runs.
                int purgeThreshold = 5;

                if (history.Count > (20 + purgeThreshold))
                {
                    int purgeHere = history[20].RecentRecipeId;
                    Logger.Log($"****** RecentRecipes reached {history.Count} items, purging from RecentRecipeId {purgeHere}");
                    await db.PurgeOldRecentRecipes(purgeHere);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error adding to RecentRecipes: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the history sorted newest first by RecentRecipeId. On error it logs and returns
        /// an empty list.
        /// </summary>
        public async Task<List<IRecentRecipe>> GetRecentRecipes()
        {
            try
            {
                var recipes = await db.GetTableAsync<RecentRecipe>();

                return recipes.Distinct().OrderByDescending(r => r.RecentRecipeId).ToList<IRecentRecipe>();
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error getting RecentRecipes: " + ex.Message);
                return new List<IRecentRecipe>();
            }
        }

        /// <summary>
        /// Should only be called from SavedRecipeDownload or Non-Member Recipe pages (much like AddRecentRecipe)
        /// </summary>
        /// <param name="recipe">Recipe Metadata to Input or Update Locally</param>
        /// <param name="noUpload">A Flag to toggle pending upload flag, to avoid synchronization cyclical instruction</param>
        /// <returns></returns>
        public async Task<bool> InsertUpdateSavedRecipe(IRecipeSummary recipe, bool noUpload = false)
        {
            // Finds the row by recipe Id. Any exception is logged and reported as false.
            try
            {
                var localSaved = await db.GetTableAsync<RecipeSummary>( r => r.Id == recipe.Id);
                var db_saved = localSaved.FirstOrDefault();

                // The update path copies only the listed fields, including both sync flags from
                // the incoming object. Image URLs, detail JSON, version and SavedRecipeAdded are
                // left alone, so offline data survives a server refresh.
                if (db_saved != null)
                {
                    db_saved.Name = recipe.Name;
                    db_saved.Description = recipe.Description;
                    db_saved.WebsiteUrl = recipe.WebsiteUrl;
                    db_saved.IsMemberRecipe = recipe.IsMemberRecipe;
                    db_saved.Rating = recipe.Rating;
                    db_saved.RatingCount = recipe.RatingCount;
                    db_saved.SyncPendingServerDelete = recipe.SyncPendingServerDelete;
                    db_saved.SyncClientPendingAdd = recipe.SyncClientPendingAdd;
                    db_saved.IsSaved = true;
                    db_saved.CardLabel = recipe.CardLabel;

                    await db.UpdateAsync<RecipeSummary>(db_saved);

                    // The search index is refreshed so a changed name or description is found by
                    // RecipeSearch.
                    await db.UpdateRecipeInSearchIndex(db_saved);
                }
                else
                {
                    recipe.IsSaved = true;
                    // Example: a user save (noUpload false) inserts with SyncClientPendingAdd
                    // true, to be uploaded next sync. A server download (noUpload true) inserts it
                    // as false.
                    recipe.SyncClientPendingAdd = !noUpload;
                    // Keeps a supplied timestamp. A default or minimum value is replaced by the
                    // current UTC time.
                    recipe.SavedRecipeAdded = (recipe.SavedRecipeAdded <= DateTime.MinValue) ? DateTime.UtcNow : recipe.SavedRecipeAdded;
                    // Version 2 is set even though no detail JSON exists yet.
                    // DownloadSavedRecipesForOfflineAccess still fetches the details, because the
                    // JSON is empty.
                    recipe.RecipeSummaryVersion = 2;

                    await db.InsertAsync<IRecipeSummary>(recipe);

                    await db.AddRecipeToSearchIndex(recipe);

                    Logger.Log(">>>>> Adding new Saved Recipe (RecipeSummary) locally: " + recipe.Name);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error adding Saved Recipe (RecipeSummary): " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads all saved rows and, unless includedDeleted is true, drops those pending server
        /// delete. Errors give an empty list.
        /// </summary>
        public async Task<List<IRecipeSummary>> GetSavedRecipesLocal(bool includedDeleted = false)
        {
            try
            {
                var recipes = await db.GetTableAsync<RecipeSummary>();

                IEnumerable<IRecipeSummary> filtered;
                if (!includedDeleted)
                {
                    filtered = recipes.Where(r => !r.SyncPendingServerDelete);
                }
                else
                {
                    filtered = recipes;
                }

                return filtered.ToList<IRecipeSummary>();
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error getting saved local recipes: " + ex.Message);
                return new List<IRecipeSummary>();
            }            
        }

        /// <summary>
        /// Returns the saved row with this Id that is not pending server delete, or null when there
        /// is none or the read fails.
        /// </summary>
        public async Task<IRecipeSummary> GetSavedRecipeLocal(int recipeId)
        {
            try
            {
                var localSaved = await db.GetTableAsync<RecipeSummary>(r => r.Id == recipeId && r.SyncPendingServerDelete == false);
                return localSaved.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error getting saved local recipe: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds each collection's Recipes list by joining link rows (on ClientId) to saved
        /// recipes (on recipe Id). Links whose recipe is not in the saved list are dropped. Results
        /// are sorted by Name, and errors give an empty list.
        /// </summary>
        public async Task<List<IUserCollection>> GetUserCollectionsLocal(bool includedDeleted = false, List<IRecipeSummary> savedRecipeCache = null)
        {
            try
            {
                var collections = await db.GetTableAsync<UserCollection>();

                IEnumerable<UserCollection> filtered;

                if (!includedDeleted)
                {
                    filtered = collections.Where(r => !r.SyncPendingServerDelete);
                }
                else
                {
                    filtered = collections;
                }

                // The same includedDeleted choice filters the links and the saved recipes as well
                // as the collections.
                var relations = await GetUserCollectionRecipesLocal(includedDeleted);

                List<IRecipeSummary> saved;
                // A supplied cache is used only when it is not empty. A null or empty cache
                // triggers a database read.
                if (savedRecipeCache != null && savedRecipeCache.Count > 0)
                {
                    saved = savedRecipeCache;
                }
                else
                {
                    saved = await GetSavedRecipesLocal(includedDeleted);
                }

                // The filter yields the same collection objects as the table list, so the Recipes
                // lists assigned here are carried into the sorted result below.
                foreach (var coll in filtered)
                {
					// NOTE: Had to do an initializer here as in the same method Sync calls after GetSavedRecipesLocal it would
					//       still get the old ones and the AddRange would dupe results
					coll.Recipes = new List<IRecipeSummary>();

                    foreach (var toAdd in relations.Where(r => r.UserCollectionClientId == coll.ClientId))
                    {
                        var found = saved.FirstOrDefault(r => r.Id == toAdd.RecipeId);
                        if (found != null)
                        {
                            coll.Recipes.Add(found);
                        }
                    }
                }

                return filtered.OrderBy(c => c.Name).ToList<IUserCollection>();
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error getting user collection local: " + ex.Message);
                return new List<IUserCollection>();
            }
        }

        /// <summary>
        /// A name that is null, empty or whitespace returns null with no write. Otherwise it sets
        /// the upload flag, recomputes both images from the first recipe, and updates when ClientId
        /// is above zero or inserts when it is not.
        /// </summary>
        public async Task<IUserCollection> SaveUserCollectionLocal(IUserCollection collection, bool flagForUpload)
        {
            IUserCollection updatedCollection = null;

            if (!string.IsNullOrWhiteSpace(collection.Name))
            {
                collection.SyncClientPendingUpload = flagForUpload;

                try
                {
                    collection.ImageUrl = GetCollectionImageUrl(collection.Recipes);
                    collection.ThumbnailImageUrl = GetCollectionThumbnailImageUrl(collection.Recipes);

                    if (collection.ClientId > 0)
                    {
                        updatedCollection = await db.UpdateAsync<IUserCollection>(collection);
                    }
                    else
                    {
                        updatedCollection = await db.InsertAsync<IUserCollection>(collection);
                    }
                }
                catch (Exception ex)
                {
                    // Database errors are logged and the method returns null.
                    Logger.Log(">>>>> Error updating UserCollection: " + ex.Message);
                }
            }

            return updatedCollection;
        }


        /// <summary>
        /// Uses the first recipe's ImageUrl, even when that value is null. A null, empty or
        /// null-first list gives the fixed default image URL.
        /// </summary>
        private string GetCollectionImageUrl(List<IRecipeSummary> recipes)
        {
            if (recipes != null && recipes.Count > 0 && recipes[0] != null)
            {
                return recipes[0].ImageUrl;
            }
            return "https://images.recipes.example/ui/collection-no-recipes.png";
        }

        /// <summary>
        /// Fallback order for a non-empty list: the first recipe's thumbnail, then its image, then
        /// the default. Example: thumbnail null and image "x" gives "x".
        /// </summary>
        private string GetCollectionThumbnailImageUrl(List<IRecipeSummary> recipes)
        {
            if (recipes != null && recipes.Count > 0 && recipes[0] != null)
            {
                string thumbnailUrl = "";
                if (recipes[0].ThumbnailImageUrl != null)
                {
                    thumbnailUrl = recipes[0].ThumbnailImageUrl;
                }
                else if (recipes[0].ImageUrl != null)
                {
                    thumbnailUrl = recipes[0].ImageUrl;
                }
                else
                {
                    thumbnailUrl = "https://images.recipes.example/ui/collection-no-recipes.png";
                }

                return thumbnailUrl;
            }
            return "https://images.recipes.example/ui/collection-no-recipes.png";
        }


        /// <summary>
        /// Returns true only when a new link row is inserted. It skips a recipe already in the
        /// in-memory list, and logs a warning when the database already holds a live link that the
        /// list lacks. A collection with no ClientId makes .Value throw; the error is logged and
        /// the method returns false.
        /// </summary>
        public async Task<bool> AddRecipeToUserCollectionLocal(IUserCollection collection, IRecipeSummary recipe, bool flagForUpload = false)
        {
            try
            {
                bool added = false;

                if (!collection.Recipes.Exists(r => r.Id == recipe.Id))
                {
                    var locals = await db.GetTableAsync<UserCollectionRecipe>(r => r.UserCollectionClientId == collection.ClientId && r.RecipeId == recipe.Id && r.SyncPendingServerDelete == false);
                    if (locals == null || locals.Count == 0)
                    {
                        collection.Recipes.Add(recipe);

                        var ucr = new UserCollectionRecipe()
                        {
                            UserCollectionClientId = collection.ClientId.Value,
                            RecipeId = recipe.Id,
                            SyncClientPendingAdd = flagForUpload
                        };

                        await db.InsertAsync<UserCollectionRecipe>(ucr);

                        // A count of 1 means this recipe is the collection's first, so its images
                        // become the collection's images.
                        if (collection.Recipes.Count == 1)
                        {
                            collection.ImageUrl = recipe.ImageUrl;
                            collection.ThumbnailImageUrl = recipe.ThumbnailImageUrl;

                            await db.UpdateAsync<IUserCollection>(collection);
                        }

                        added = true;
                    }
                    else
                    {
                        Logger.Log($"Warning: Found orphaned Recipe '{recipe.Name}' (Id: {recipe.Id}) in Collection '{collection.Name}'");
                    }
                }

                return added;
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error adding UserCollection: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A collection with a server Id, when flagForUpload is true, is soft-deleted along with
        /// its links for the upload pass. Otherwise both are deleted outright. Example: Id null
        /// makes the comparison false, so the rows are removed locally.
        /// </summary>
        public async Task<bool> FlagForDeleteUserCollectionLocal(IUserCollection collection, bool flagForUpload = false)
        {
            try
            {
                var ucrs = await db.GetTableAsync<UserCollectionRecipe>(u => u.UserCollectionClientId == collection.ClientId);

                if (collection.Id > 0 && flagForUpload)
                {
                    // Clearing the upload flag keeps the collection out of the update list, so the
                    // upload pass sends only the delete.
                    collection.SyncClientPendingUpload = false;
                    collection.SyncPendingServerDelete = true;
                    await db.UpdateAsync<IUserCollection>(collection);

                    foreach (var u in ucrs)
                    {
                        u.SyncPendingServerDelete = true;
                        await db.UpdateAsync<UserCollectionRecipe>(u);
                    }
                }
                else
                {
                    await db.DeleteAsync<IUserCollection>(collection);

                    foreach (var u in ucrs)
                    {
                        await db.DeleteAsync<UserCollectionRecipe>(u);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error removing UserCollection: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The recipe leaves the search index right away. flagForUpload chooses between flagging
        /// the row for server delete and deleting it locally.
        /// </summary>
        public async Task<bool> FlagForDeleteSavedRecipeLocal(IRecipeSummary recipe, bool flagForUpload = false)
        {
            try
            {
                await db.RemoveRecipeFromSearchIndex(recipe.Id);

                Logger.Log(">>>>> Sync - Removing Recipe from Full Text Service: " + recipe.Name);

                if (flagForUpload)
                {
                    recipe.SyncPendingServerDelete = true;
                    await db.UpdateAsync<IRecipeSummary>(recipe);
                }
                else
                {
                    await db.DeleteAsync<IRecipeSummary>(recipe);
                }

                var ucrs = await db.GetTableAsync<UserCollectionRecipe>(u => u.RecipeId == recipe.Id);
                foreach (var u in ucrs)
                {
                    // Example: a link never uploaded (pending add), or any link when flagForUpload
                    // is true, is deleted. When flagForUpload is false, a link the server knows is
                    // flagged so SyncUserCollectionRecipes removes it from the server.
                    if (u.SyncClientPendingAdd || flagForUpload)
                    {
                        await db.DeleteAsync<UserCollectionRecipe>(u);
                    }
                    else
                    {
                        u.SyncPendingServerDelete = true;
                        await db.UpdateAsync<UserCollectionRecipe>(u);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error removing Saved Recipe: " + ex.Message);
                return false;
            }
        }

        public async Task<bool> FlagForDeleteUserCollectionRecipeLocal(IUserCollection collection, IRecipeSummary recipe, bool flagForUpload = false)
        {
            try
            {
                var rels = await db.GetTableAsync<UserCollectionRecipe>(u => u.RecipeId == recipe.Id && u.UserCollectionClientId == collection.ClientId);
                var rel = rels.FirstOrDefault();
                if (rel != null)
                {
                    // A link the server never received, or any link when no upload is wanted, is
                    // deleted outright. Otherwise it is flagged for server delete, and its pending
                    // add is cleared so the upload pass does not add it again.
                    if (rel.SyncClientPendingAdd || !flagForUpload)
                    {
                        await db.DeleteAsync<UserCollectionRecipe>(rel);
                    }
                    else
                    {
                        rel.SyncPendingServerDelete = true;
                        rel.SyncClientPendingAdd = false;
                        await db.UpdateAsync<UserCollectionRecipe>(rel);
                    }
                }

                var found = collection.Recipes.FirstOrDefault(r => r.Id == recipe.Id);
                if (found != null)
                {
                    collection.Recipes.Remove(found);
                }

                // When the last recipe is removed, both collection images reset to the default
                // image and the collection is written. The method returns true even when no link
                // row was found.
                if (collection.Recipes.Count == 0)
                {
                    collection.ImageUrl = collection.ThumbnailImageUrl = "https://images.recipes.example/ui/collection-no-recipes.png";
                    await db.UpdateAsync<IUserCollection>(collection);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error removing Saved Recipe from UserCollection: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Passes the keywords straight to the database's full-text recipe search.
        /// </summary>
        public async Task<List<IRecipeSearchResult>> RecipeSearch(string keywords)
        {
            return await db.RecipeSearch(keywords);
        }

        /// <summary>
        /// Sets IsSaved on each item by checking its Id against the database's saved Ids, and
        /// returns whether any value changed. Example: A (false) and B (true) with saved Ids {A}
        /// become A true and B false, and the method returns true. Null input returns false with no
        /// database call.
        /// </summary>
        public async Task<bool> SetIsSaved(IEnumerable<ISavable> recipes)
        {
            bool changeMade = false;

            if (recipes != null)
            {
                var saved = await db.GetSavedRecipeIds();
                foreach (var recipe in recipes)
                {
                    var before = recipe.IsSaved;

                    recipe.IsSaved = saved.Exists(r => r.Id == recipe.Id);
                
                    if (before != recipe.IsSaved)
                    {
                        changeMade = true;
                    }
                }
            }

            return changeMade;
        }

        /// <summary>
        /// Wraps the single item in a list so it goes through the same path as the list overload.
        /// </summary>
        public async Task<bool> SetIsSaved(ISavable recipe)
        {
            var plural = new List<ISavable>();
            plural.Add(recipe);

            return await SetIsSaved(plural);
        }

        /// <summary>
        /// Reads all collection-recipe link rows and, unless includedDeleted is true, drops those
        /// pending server delete. Errors give an empty list.
        /// </summary>
        private async Task<List<UserCollectionRecipe>> GetUserCollectionRecipesLocal(bool includedDeleted = false)
        {
            try
            {
                var recipes = await db.GetTableAsync<UserCollectionRecipe>();
                IEnumerable<UserCollectionRecipe> filtered;
                if (!includedDeleted)
                {
                    filtered = recipes.Where(r => !r.SyncPendingServerDelete);
                }
                else
                {
                    filtered = recipes;
                }

                return filtered.ToList<UserCollectionRecipe>();
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error getting user collection recipes local: " + ex.Message);
                return new List<UserCollectionRecipe>();
            }
        }

        public async Task SyncMaintenanceConfig()
        {
            // Zero or negative when the stored expiry has passed, which triggers a fresh download
            // below.
            TimeSpan timer = Settings.MaintenanceConfigExpires - DateTime.UtcNow;

            try
            {
                // Refetch
                if (timer.TotalSeconds <= 0)
                {
                    // The download writes the cache file, and the restore that follows reads it
                    // and sets the next expiry.
                    await files.DownloadMaintenanceConfig();

                    await RestoreMaintenanceConfig(true);

                    IsMaintenanceConfigLoaded = true;
                }
                // Restore
                else
                {
                    // Before expiry, only the cached file is read, with no download and no change
                    // to the expiry.
                    await RestoreMaintenanceConfig();
                    IsMaintenanceConfigLoaded = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                IsMaintenanceConfigLoaded = true;
            }
        }

        /// <summary>
        /// Downloads on every call, with no expiry check, then reads the downloaded file. The
        /// loaded flag is set in finally, whatever the outcome.
        /// </summary>
        public async Task SyncOnboardingContent()
        {
            try
            {
                await files.DownloadOnboardingContent();

                await RestoreOnboardingContent();

                IsOnboardingContentLoaded = true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }
            finally
            {
                IsOnboardingContentLoaded = true;
            }
        }

        /// <summary>
        /// Same expiry rule as the maintenance config. A download exception jumps to the catch and
        /// skips the restore, and finally still marks the config as loaded.
        /// </summary>
        public async Task SyncServerMessageConfig()
        {
            TimeSpan timer = Settings.ServerMessageConfigExpires - DateTime.UtcNow;

            try
            {
                if (timer.TotalSeconds <= 0)
                    await files.DownloadServerMessageConfig();

                // The expiry check passed here uses the timer taken before the download, so a new
                // expiry is set only when a download was due.
                await RestoreServerMessageConfig(timer.TotalSeconds <= 0);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
            }
            finally
            {
                IsServerMessageConfigLoaded = true;
            }
        }

        /// <summary>
        /// Reads the cached maintenance file from the app data folder. With empty contents and
        /// updateExpiration true, the config resets to an empty object; with updateExpiration
        /// false, the current object stays. Either way the expiry is not moved, so the next sync
        /// tries the download again.
        /// </summary>
        public async Task RestoreMaintenanceConfig(bool updateExpiration = false)
        {
            try
            {
                string contents = await files.LoadFileContents(System.IO.Path.Combine(FileRepository.AppDataFolder, "maintenance-config-cache"));
                if (!String.IsNullOrEmpty(contents))
                {
                    var config = Newtonsoft.Json.JsonConvert.DeserializeObject<MaintenanceConfig>(contents);
                    MaintenanceConfig = config;

                    if (updateExpiration)
                    {
                        // Example: ExpiresIn of 3600 puts the next download an hour after this
                        // restore, in UTC.
                        Settings.MaintenanceConfigExpires = DateTime.UtcNow.AddSeconds(Convert.ToDouble(config.ExpiresIn));
                    }

                    IsMaintenanceConfigLoaded = true;
                }
                else if (updateExpiration)
                {
                    MaintenanceConfig = new MaintenanceConfig();
                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
                IsMaintenanceConfigLoaded = true;
            }
        }

        /// <summary>
        /// Reads the cached onboarding file. Empty contents reset the content to an empty object;
        /// parse or read errors are logged and mark it loaded.
        /// </summary>
        public async Task RestoreOnboardingContent()
        {
            try
            {
                string contents = await files.LoadFileContents(System.IO.Path.Combine(FileRepository.AppDataFolder, "onboarding-config"));
                if (!String.IsNullOrEmpty(contents))
                {
                    var config = Newtonsoft.Json.JsonConvert.DeserializeObject<OnboardingContent>(contents);
                    OnboardingContent = config;

                    IsOnboardingContentLoaded = true;
                }
                else
                {
                    OnboardingContent = new OnboardingContent();
                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
                IsOnboardingContentLoaded = true;
            }
        }

        /// <summary>
        /// Same pattern as RestoreMaintenanceConfig, applied to the server message cache file and
        /// its expiry setting.
        /// </summary>
        public async Task RestoreServerMessageConfig(bool updateExpiration = false)
        {
            try
            {
                string contents = await files.LoadFileContents(System.IO.Path.Combine(FileRepository.AppDataFolder, "server-message-config-cache"));
                if (!String.IsNullOrEmpty(contents))
                {
                    var config = Newtonsoft.Json.JsonConvert.DeserializeObject<ServerMessageConfig>(contents);
                    ServerMessageConfig = config;

                    if (updateExpiration)
                    {
                        Settings.ServerMessageConfigExpires = DateTime.UtcNow.AddSeconds(Convert.ToDouble(config.ExpiresIn));
                    }

                    IsServerMessageConfigLoaded = true;
                }
                else if (updateExpiration)
                {
                    ServerMessageConfig = new ServerMessageConfig();
                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
                IsServerMessageConfigLoaded = true;
            }
        }

        public async Task<bool> SendEmailByMailgun(int rating, string text)
        {
            // Passes the rating and text to the Mailgun repository and returns its result
            // unchanged.
            return await _mailgunRepository.SendMessage(rating, text);
        }

        public void SetInAppRatingCoolingOff()
        {
            // The cooling-off period ends three months after now in UTC. AddMonths clamps the day
            // to the length of the target month.
            Settings.InAppRatingCoolingOff = DateTime.UtcNow.AddMonths(3);
        }
    }
}

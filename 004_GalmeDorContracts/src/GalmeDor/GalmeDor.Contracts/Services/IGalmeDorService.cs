/*
 * Coordinates local app data with the server. It covers loaded flags and values for the
 * maintenance, onboarding and server message configs, full and upload-only sync of saved recipes
 * and user collections, offline recipe details, local reads and flagged writes, search,
 * saved-state marking, recent recipes and feedback email.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Services
{
    public interface IGalmeDorService
    {
        /// <summary>
        /// Each config property is paired with an Is...Loaded flag that can be checked before the
        /// value is read.
        /// </summary>
        IMaintenanceConfig MaintenanceConfig { get; }
        bool IsMaintenanceConfigLoaded { get; }

        IOnboardingContent OnboardingContent { get; }
        bool IsOnboardingContentLoaded { get; }

        IServerMessageConfig ServerMessageConfig { get; }
        bool IsServerMessageConfigLoaded { get; }

        Task FullSyncUserCollections();
        Task FullSyncSavedRecipes();
        
        Task SyncUserCollectionsUpload();
        Task SyncSavedRecipesUpload();
        /// <summary>
        /// downloadNewOnly defaults to true when no argument is given.
        /// </summary>
        Task DownloadSavedRecipesForOfflineAccess(bool downloadNewOnly = true);

        string RecipeToJson(IRecipeDetail details);
        Task<IRecipeDetail> GetSavedRecipeDetails(IRecipeSummary recipe);
        /// <summary>
        /// Overloaded to take either a saved summary or a recent recipe, and both overloads return
        /// details.
        /// </summary>
        Task<IRecipeDetail> GetSavedRecipeDetails(IRecentRecipe recipe);
        
        /// <summary>
        /// includedDeleted defaults to false here and on the collections read, where
        /// savedRecipeCache also defaults to null.
        /// </summary>
        Task<List<IRecipeSummary>> GetSavedRecipesLocal(bool includedDeleted = false);
        Task<IRecipeSummary> GetSavedRecipeLocal(int recipeId);

        Task<List<IUserCollection>> GetUserCollectionsLocal(bool includedDeleted = false, List<IRecipeSummary> savedRecipeCache = null);

        /// <summary>
        /// Local writes take a flagForUpload switch. It is required here, but it defaults to false
        /// on the delete-flagging and add-recipe calls.
        /// </summary>
        Task<IUserCollection> SaveUserCollectionLocal(IUserCollection collection, bool flagForUpload);
        Task<bool> FlagForDeleteUserCollectionLocal(IUserCollection collection, bool flagForUpload = false);
        Task<bool> FlagForDeleteSavedRecipeLocal(IRecipeSummary recipe, bool flagForUpload = false);
        Task<bool> AddRecipeToUserCollectionLocal(IUserCollection collection, IRecipeSummary recipe, bool flagForUpload = false);
        Task<bool> FlagForDeleteUserCollectionRecipeLocal(IUserCollection collection, IRecipeSummary recipe, bool flagForUpload = false);

        Task<List<IRecipeSearchResult>> RecipeSearch(string keywords);

        /// <summary>
        /// noUpload defaults to false.
        /// </summary>
        Task<bool> InsertUpdateSavedRecipe(IRecipeSummary recipe, bool noUpload = false);

        /// <summary>
        /// Overloaded for a sequence or a single item, and each overload returns a bool.
        /// </summary>
        Task<bool> SetIsSaved(IEnumerable<ISavable> recipes);
        Task<bool> SetIsSaved(ISavable recipe);

        Task AddRecentRecipe(IRecipeSummary recipe);
        Task<List<IRecentRecipe>> GetRecentRecipes();

        Task SyncMaintenanceConfig();
        /// <summary>
        /// Both config restores take updateExpiration, which defaults to false.
        /// RestoreOnboardingContent takes no argument.
        /// </summary>
        Task RestoreMaintenanceConfig(bool updateExpiration = false);

        Task SyncServerMessageConfig();
        Task RestoreServerMessageConfig(bool updateExpiration = false);

        Task SyncOnboardingContent();
        Task RestoreOnboardingContent();

        Task<bool> SendEmailByMailgun(int rating, string text);

        void SetInAppRatingCoolingOff();
    }
}

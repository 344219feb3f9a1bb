/*
 * LoadData fills AllSavedRecipes from the local database and derives the filtered lists from it
 * through ApplyFiltersToRecipes, then rebuilds the collection lists. Cookbooks load separately
 * through LoadCookbookData. Each displayed list has a twin ending in WithAdverts that gets the
 * same items; the ad-slot methods insert their placeholders into that twin. ManageSavedRecipe and
 * EditUserCollection hold the item a dialog is working on, and the save, toggle and selection
 * methods read them. Every write goes to the local service first, then updates the in-memory
 * lists, then calls UploadToGalmeDor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.Models.Collections;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.ViewModels
{
    // "My GalmeDor": the saved recipes (keyword filter and sort), the user's own collections and the cookbooks.
    // Every change is made in the local database first and then uploaded.
    public class GalmeDorViewModel : AppViewModelBase
    {
        public const string AD_UNIT_ID = "/AD_NETWORK_ID/Example_App/galmedor";
        public readonly int ADVERT_COLL_FREQUENCY_MOBILE = 6;
        public readonly int ADVERT_COLL_FREQUENCY_TABLET = 4;
        public readonly int ADVERT_COLL_STARTINDEX_MOBILE = 4;
        public readonly int ADVERT_COLL_STARTINDEX_TABLET = 2;
        /// <summary>
        /// Passed as the advert limit to both ad-slot methods. At 0, the base method removes the
        /// earlier placeholders, inserts none and returns an empty list.
        /// </summary>
        public const int MAX_INLINE_ADS = 0;

        /// <summary>
        /// Has a count of 1, so a second UploadToGalmeDor waits until the running one releases it,
        /// and the sync steps of two uploads never interleave.
        /// </summary>
        private readonly SemaphoreSlim _uploadLock = new SemaphoreSlim(1, 1);
        private bool _isDialogBusy;
        private int _selectedRecipeSortIndex;
        private string _recipeKeywords;
        private IUserCollection _editUserCollection;
        private IRecipeSummary _manageSavedRecipe;

        public IGalmeDorService GalmeDorService { get; }
        public ICookbookService CookbookService { get; }

        public GalmeDorViewModel(IGalmeDorService galmeDorService, ICookbookService cookbookService)
        {
            GalmeDorService = galmeDorService;
            CookbookService = cookbookService;
        }

        /// <summary>
        /// Every locally saved recipe, unfiltered. ApplyFiltersToRecipes filters from this list,
        /// and RemoveSavedRecipe keeps it in step with the filtered lists.
        /// </summary>
        public ExtendedObservableCollection<IRecipeSummary> AllSavedRecipes { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<IRecipeSummary> FilteredSavedRecipes { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        /// <summary>
        /// Holds the same items as FilteredSavedRecipes, plus any advert placeholders that
        /// UpdateMGFRecipeAdSlots inserts.
        /// </summary>
        public ExtendedObservableCollection<IRecipeSummary> FilteredSavedRecipesWithAdverts { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<UserCollectionDVM> UserCollections { get; } = new ExtendedObservableCollection<UserCollectionDVM>();
        /// <summary>
        /// Holds the same UserCollectionDVM objects as UserCollections, plus advert placeholders,
        /// so a flag changed on a shared wrapper shows in both lists.
        /// </summary>
        public ExtendedObservableCollection<UserCollectionDVM> UserCollectionsWithAdverts { get; } = new ExtendedObservableCollection<UserCollectionDVM>();
        public ExtendedObservableCollection<ICookbook> Cookbooks { get; } = new ExtendedObservableCollection<ICookbook>();

        // In the order of the sort rules in SortRecipes.
        public List<string> RecipeSortOptions { get; } = new List<string> { "Recently saved", "Oldest saved", "Name (A-Z)", "Name (Z-A)" };

        public bool IsDialogBusy
        {
            get => _isDialogBusy;
            set => Set(() => IsDialogBusy, ref _isDialogBusy, value);
        }

        /// <summary>
        /// An index into RecipeSortOptions. Setting it does not re-sort anything;
        /// ApplyFiltersToRecipes must be called for the new order to apply.
        /// </summary>
        public int SelectedRecipeSortIndex
        {
            get => _selectedRecipeSortIndex;
            set => Set(() => SelectedRecipeSortIndex, ref _selectedRecipeSortIndex, value);
        }

        /// <summary>
        /// Like the sort index, a new value takes effect only when ApplyFiltersToRecipes next runs.
        /// </summary>
        public string RecipeKeywords
        {
            get => _recipeKeywords;
            set => Set(() => RecipeKeywords, ref _recipeKeywords, value);
        }

        // The collection being created or renamed.
        public IUserCollection EditUserCollection
        {
            get => _editUserCollection;
            set => Set(() => EditUserCollection, ref _editUserCollection, value);
        }

        // The recipe being saved, removed, or added to or removed from collections.
        public IRecipeSummary ManageSavedRecipe
        {
            get => _manageSavedRecipe;
            set => Set(() => ManageSavedRecipe, ref _manageSavedRecipe, value);
        }

        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;

                var saved = await GalmeDorService.GetSavedRecipesLocal();
                Refill(AllSavedRecipes, saved);
                // Must follow the refill above, because it reads AllSavedRecipes.
                await ApplyFiltersToRecipes();
                // An exception from any step lands in the catch below, and IsLoaded keeps its
                // previous value.
                await ReloadCollections();

                IsBusy = false;
                IsLoaded = true;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ShowErrorMessage("Could not load data, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public void ClearCollections()
        {
            AllSavedRecipes.Clear();
            FilteredSavedRecipes.Clear();
            FilteredSavedRecipesWithAdverts.Clear();
            UserCollections.Clear();
            UserCollectionsWithAdverts.Clear();
            Cookbooks.Clear();
            // Resets to the defaults: no keywords and sort index 0, which SortRecipes treats as
            // newest saved first.
            RecipeKeywords = null;
            SelectedRecipeSortIndex = 0;
            EditUserCollection = null;
            ManageSavedRecipe = null;
            IsLoaded = false;
        }

        public override void ClearData()
        {
            ClearCollections();
        }

        // Keeps the saved recipes that the local search index finds for RecipeKeywords (all of them when
        // there are none), in the selected sort order.
        public async Task ApplyFiltersToRecipes()
        {
            // Takes a snapshot of the saved recipes before the search is awaited.
            IEnumerable<IRecipeSummary> recipes = AllSavedRecipes.ToList();
            if (!string.IsNullOrWhiteSpace(RecipeKeywords))
            {
                // Search results are matched to saved recipes by Id only. A null result counts as
                // no matches, so the lists become empty rather than full.
                var found = await GalmeDorService.RecipeSearch(RecipeKeywords.Trim()) ?? new List<IRecipeSearchResult>();
                var ids = new HashSet<int>(found.Select(r => r.Id));
                recipes = recipes.Where(r => ids.Contains(r.Id));
            }

            // Materialized once, so both lists below get the same objects in the same order.
            var filtered = SortRecipes(recipes).ToList();
            Refill(FilteredSavedRecipes, filtered);
            // Refilling drops any advert placeholders from this list until an ad-slot method runs
            // again.
            Refill(FilteredSavedRecipesWithAdverts, filtered);
        }

        private IEnumerable<IRecipeSummary> SortRecipes(IEnumerable<IRecipeSummary> recipes)
        {
            // Index 0, and any index other than 1 to 3, falls to the default of newest saved
            // first. The name sorts ignore case, so "apple" comes before "Banana".
            switch (SelectedRecipeSortIndex)
            {
                case 1: return recipes.OrderBy(r => r.SavedRecipeAdded);
                case 2: return recipes.OrderBy(r => r.Name, StringComparer.CurrentCultureIgnoreCase);
                case 3: return recipes.OrderByDescending(r => r.Name, StringComparer.CurrentCultureIgnoreCase);
                default: return recipes.OrderByDescending(r => r.SavedRecipeAdded);
            }
        }

        public async Task ReloadCollections()
        {
            var collections = await GalmeDorService.GetUserCollectionsLocal();
            // Builds new wrappers on every reload, so ContainsCurrentRecipe and IsBusy start false
            // until RefreshCollectionSelections below sets them; both lists share these wrappers.
            var items = collections.Select(c => new UserCollectionDVM(c)).ToList();
            Refill(UserCollections, items);
            Refill(UserCollectionsWithAdverts, items);
            RefreshCollectionSelections();
        }

        // Marks the collections that hold ManageSavedRecipe.
        public void RefreshCollectionSelections()
        {
            // Walks only UserCollections, but the wrappers are shared, so
            // UserCollectionsWithAdverts updates too. With ManageSavedRecipe null, Contains
            // returns false and every mark is cleared.
            foreach (var item in UserCollections)
                item.ContainsCurrentRecipe = Contains(item.Collection, ManageSavedRecipe);
        }

        public async Task LoadCookbookData()
        {
            try
            {
                var cookbooks = await CookbookService.GetCookbooks();
                // A null result from the service empties the list.
                Refill(Cookbooks, cookbooks ?? new List<ICookbook>());
            }
            catch (Exception ex)
            {
                ShowErrorMessage("Could not load cookbooks, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public async Task AddSavedRecipe(IRecipeSummary recipe)
        {
            if (recipe == null)
                return;

            await SaveRecipeLocal(recipe);
            await UploadToGalmeDor();
        }

        public async Task<bool> RemoveSavedRecipe(IRecipeSummary recipe)
        {
            // Looks up the stored copy by Id. With no stored copy, or a null recipe, the method
            // returns false and changes nothing.
            var saved = recipe == null ? null : await GalmeDorService.GetSavedRecipeLocal(recipe.Id);
            if (saved == null)
                return false;

            var removed = await GalmeDorService.FlagForDeleteSavedRecipeLocal(saved, true);
            // Only a true result clears IsSaved, removes the recipe from the lists and starts an
            // upload.
            if (removed)
            {
                recipe.IsSaved = false;
                foreach (var list in new[] { AllSavedRecipes, FilteredSavedRecipes, FilteredSavedRecipesWithAdverts })
                {
                    // Matched by Id, so an object with the same Id is removed even when it is not
                    // the instance passed in. Only the first match in each list is removed.
                    var found = list.FirstOrDefault(r => r.Id == recipe.Id);
                    if (found != null)
                        list.Remove(found);
                }

                await UploadToGalmeDor();
            }

            return removed;
        }

        // Creates EditUserCollection, or renames it when it is already stored. A collection needs a name.
        public async Task<IUserCollection> SaveUserCollection()
        {
            var collection = EditUserCollection;
            // A missing or whitespace-only name returns null, and nothing is stored.
            if (collection == null || string.IsNullOrWhiteSpace(collection.Name))
                return null;

            // Trims the name on EditUserCollection itself, before it is stored.
            collection.Name = collection.Name.Trim();
            if (collection.Recipes == null)
                collection.Recipes = new List<IRecipeSummary>();
            // Only a collection whose Created is unset gets the current UTC time; a collection
            // that already has a date keeps it.
            if (collection.Created == default(DateTime))
                collection.Created = DateTime.UtcNow;

            var saved = await GalmeDorService.SaveUserCollectionLocal(collection, true);
            // A null result means nothing was stored, so no upload runs and null is returned.
            if (saved != null)
                await UploadToGalmeDor();

            return saved;
        }

        public async Task<bool> DeleteUserCollection(IUserCollection collection)
        {
            if (collection == null)
                return false;

            var deleted = await GalmeDorService.FlagForDeleteUserCollectionLocal(collection, true);
            if (deleted)
            {
                foreach (var list in new[] { UserCollections, UserCollectionsWithAdverts })
                {
                    // Matched by ClientId, not by reference. The null check skips wrappers that
                    // have no Collection.
                    var found = list.FirstOrDefault(c => c.Collection?.ClientId == collection.ClientId);
                    if (found != null)
                        list.Remove(found);
                }

                await UploadToGalmeDor();
            }

            return deleted;
        }

        // Adds ManageSavedRecipe to the collection (saving the recipe first if it is not saved yet), or removes
        // it when the collection already holds it.
        public async Task<bool> ToggleRecipeInUserCollection(UserCollectionDVM item)
        {
            // Read once, so a change to ManageSavedRecipe during the awaits below does not switch
            // recipes partway through the toggle.
            var recipe = ManageSavedRecipe;
            var collection = item?.Collection;
            if (recipe == null || collection == null)
                return false;

            try
            {
                item.IsBusy = true;

                // Decided from the collection's in-memory Recipes list, not from the database.
                var contains = Contains(collection, recipe);
                bool changed;
                if (contains)
                {
                    changed = await GalmeDorService.FlagForDeleteUserCollectionRecipeLocal(collection, recipe, true);
                }
                else
                {
                    if (collection.Recipes == null)
                        collection.Recipes = new List<IRecipeSummary>();
                    // Stores the recipe as saved before it is added to the collection. A recipe
                    // that is already saved is not written again.
                    await SaveRecipeLocal(recipe);
                    changed = await GalmeDorService.AddRecipeToUserCollectionLocal(collection, recipe, true);
                }

                if (changed)
                {
                    // Flipped from the state read before the change, not re-read from the
                    // collection.
                    item.ContainsCurrentRecipe = !contains;
                    await UploadToGalmeDor();
                }

                return changed;
            }
            finally
            {
                // Runs in finally, so a failing service call still clears the busy flag; the
                // exception itself still reaches the caller, since there is no catch here.
                item.IsBusy = false;
            }
        }

        // Sends the changes waiting in the local database to the server, one upload at a time. A failed upload
        // leaves them waiting for the next one.
        public async Task UploadToGalmeDor()
        {
            // Waits with no timeout, so an upload that never finishes holds back every later one.
            await _uploadLock.WaitAsync();
            try
            {
                // Saved recipes are uploaded before collections, so an exception here skips the
                // collection upload for this call.
                await GalmeDorService.SyncSavedRecipesUpload();
                await GalmeDorService.SyncUserCollectionsUpload();
            }
            catch (Exception ex)
            {
                Logger.Log($"GalmeDor upload failed for {Settings.UserName}: {ex.Message}");
            }
            finally
            {
                _uploadLock.Release();
            }
        }

        public List<int> UpdateMGFRecipeAdSlots(int frequency, int startIndex)
        {
            // Each placeholder is an empty RecipeSummary that carries the advert, and each
            // placeholder gets its own empty targeting dictionary.
            return UpdateInlineAdSlotsInternal(frequency, startIndex, MAX_INLINE_ADS, FilteredSavedRecipesWithAdverts,
                () => new RecipeSummary(), AD_UNIT_ID, new Dictionary<string, string[]>(), null, null);
        }

        public List<int> UpdateMGFCollectionAdSlots(int frequency, int startIndex)
        {
            // The placeholder wraps an empty UserCollection; UserCollectionDVM implements
            // IAdvertPlaceholder, so the base method can attach the advert to it.
            return UpdateInlineAdSlotsInternal(frequency, startIndex, MAX_INLINE_ADS, UserCollectionsWithAdverts,
                () => new UserCollectionDVM(new UserCollection()), AD_UNIT_ID, new Dictionary<string, string[]>(), null, null);
        }

        public override string GetScreenName()
        {
            return "My GalmeDor";
        }

        // Stores the recipe as saved unless it is saved already, stamped with the time it is saved (a summary comes
        // with the time it was fetched, which would sort it by that).
        private async Task SaveRecipeLocal(IRecipeSummary recipe)
        {
            // A recipe counts as saved when a stored copy with its Id exists.
            var saved = await GalmeDorService.GetSavedRecipeLocal(recipe.Id) != null;
            if (!saved)
                recipe.SavedRecipeAdded = DateTime.UtcNow;
            // Short-circuits: a recipe that is already saved is not written again. If the insert
            // returns false, IsSaved is left unchanged.
            if (saved || await GalmeDorService.InsertUpdateSavedRecipe(recipe))
                recipe.IsSaved = true;
        }

        private static bool Contains(IUserCollection collection, IRecipeSummary recipe)
        {
            // Compares recipes by Id. A null recipe, a null collection or a null Recipes list
            // gives false.
            return recipe != null && collection?.Recipes != null && collection.Recipes.Any(r => r.Id == recipe.Id);
        }

        private static void Refill<T>(ExtendedObservableCollection<T> target, IEnumerable<T> items) where T : class
        {
            // Replaces all the contents. When a caller passes the same list to two targets, both
            // hold the same objects.
            target.Clear();
            target.AddRange(items);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.Services;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    // One recipe: loaded from the servers, or the copy saved for offline use when they cannot be reached; its
    // goes-well-with recipes, the user's star rating, the comments, questions and tips with their likes and replies,
    // and the cook mode state the screen keeps here (its 30-minute reminder runs in the screen).
    public class RecipeDetailsViewModel : AppViewModelBase
    {
        public const string ENTITY_TYPE = "recipe";
        public const int REACTIONS_PAGE_SIZE = 30;
        // The reactions preview holds at most this many reactions and replies together.
        public const int PREVIEW_ITEM_LIMIT = 5;

        private IRecipeDetail _recipe;
        private bool _cookModeEnabled;
        private bool _cookModeWarningShowing;
        private TimeSpan? _cookModeWarningCountdown;
        private float _userRatingValue;
        private IRating _userRating;

        public IRecipeService RecipeService { get; }
        public IGalmeDorService GalmeDorService { get; }

        public RecipeDetailsViewModel(IRecipeService recipeService, IGalmeDorService galmeDorService)
        {
            RecipeService = recipeService;
            GalmeDorService = galmeDorService;
        }

        public int RecipeId { get; private set; }

        public bool IsMemberRecipe { get; private set; }

        public IRecipeDetail Recipe
        {
            get => _recipe;
            set => Set(() => Recipe, ref _recipe, value);
        }

        public bool HasDietType => Recipe != null && (Recipe.IsVegetarian || Recipe.IsHealthy || Recipe.IsGlutenFree || Recipe.IsVegan);

        public bool CookModeEnabled
        {
            get => _cookModeEnabled;
            set => Set(() => CookModeEnabled, ref _cookModeEnabled, value);
        }

        public bool CookModeWarningShowing
        {
            get => _cookModeWarningShowing;
            set => Set(() => CookModeWarningShowing, ref _cookModeWarningShowing, value);
        }

        // How long the running reminder timer had been going when the screen was saved; null when none runs.
        public TimeSpan? CookModeWarningCountdown
        {
            get => _cookModeWarningCountdown;
            set => Set(() => CookModeWarningCountdown, ref _cookModeWarningCountdown, value);
        }

        // The user's own rating in stars, 1 to 5 (0: not rated).
        public float UserRatingValue
        {
            get => _userRatingValue;
            set => Set(() => UserRatingValue, ref _userRatingValue, value);
        }

        // Where the recipe comes from, as the reactions and ratings APIs name it.
        private string Source => IsMemberRecipe ? "ugr-api" : "content-api";

        public void SetRecipeId(int recipeId, bool isMemberRecipe)
        {
            // A different id drops the recipe held, so that LoadData's already-held check fails
            // and the old recipe is not shown under the new id.
            if (recipeId != RecipeId)
                Recipe = null;
            RecipeId = recipeId;
            IsMemberRecipe = isMemberRecipe;
        }

        public void SetOfflineRecipe(IRecipeDetail recipe)
        {
            Recipe = recipe;
            if (recipe != null)
            {
                RecipeId = recipe.Id;
                IsMemberRecipe = recipe.IsMemberRecipe;
            }
        }

        // The copy of a saved recipe kept in the local database, if there is one.
        public async Task LoadOfflineRecipe(int recipeId)
        {
            // A failure of either lookup leaves the current recipe as it is.
            var saved = await TryGet(() => GalmeDorService.GetSavedRecipeLocal(recipeId));
            var details = saved == null ? null : await TryGet(() => GalmeDorService.GetSavedRecipeDetails(saved));
            if (details != null)
                SetOfflineRecipe(details);
        }

        public override Task LoadData(bool isBackNavigation = false)
        {
            // Loads only when the recipe is not held already.
            return LoadData(isBackNavigation, false);
        }

        // Loads RecipeId from the servers, with its reactions and the user's rating, unless this recipe is held
        // already (forceReloadCache and newRecipe load it anyway). When the servers cannot be reached, the
        // offline copy stays.
        public async Task LoadData(bool forceReloadCache, bool newRecipe)
        {
            // RecipeId 0 means no recipe is set, as after ClearData.
            if (RecipeId == 0 || (!forceReloadCache && !newRecipe && Recipe?.Id == RecipeId))
                return;

            IsBusy = true;
            if (newRecipe)
            {
                _userRating = null;
                // So that the previous recipe's stars are not shown while this one loads.
                UserRatingValue = 0;
            }

            var recipe = await TryGet(LoadRecipeDetails);
            if (recipe != null)
            {
                await TryGet(() => GalmeDorService.SetIsSaved(recipe));
                await GalmeDorService.AddRecentRecipe(recipe);
                // The preview is attached before Recipe is set, so the screen sees the recipe
                // complete in one change; a failed fetch leaves the preview null.
                recipe.ReactionsPreview = await TryGet(() => RecipeService.GetReactions(RecipeId, 1, REACTIONS_PAGE_SIZE));
                // Only a successful load replaces Recipe; otherwise the offline copy, or null,
                // stays.
                Recipe = recipe;
            }

            _userRating = await TryGet(() => RecipeService.GetRating(RecipeId));
            // A failed fetch or a rating of another type counts as 0, not rated.
            UserRatingValue = (_userRating as Models.Rating)?.Value ?? 0;

            IsBusy = false;
            // True with an offline copy too.
            IsLoaded = Recipe != null;
        }

        public async Task LoadGoesWellWithData(List<string> ids, bool isBackNavigation)
        {
            var recipe = Recipe;
            // On back navigation a list already loaded is kept.
            if (recipe == null || (isBackNavigation && recipe.GoesWithRecipes?.Count > 0))
                return;

            var recipes = ids?.Count > 0 ? await TryGet(() => RecipeService.GetRecomondedRecipes(ids)) : null;
            // The recipe is taken out of its own list. No ids or a failed request give an empty
            // list, never null.
            recipes = recipes?.Where(r => r != null && r.Id != recipe.Id).ToList() ?? new List<IRecipeSummary>();
            await TryGet(() => GalmeDorService.SetIsSaved(recipes));
            recipe.GoesWithRecipes = recipes;
        }

        // Sends UserRatingValue as the user's rating and then refreshes the recipe's average and count.
        public async Task<bool> SaveUsersRating()
        {
            // Math.Round rounds halves to even by default: 2.5 gives 2, 3.5 gives 4. Anything
            // under 0.5 gives 0 and is refused.
            var stars = (int)Math.Round(UserRatingValue);
            if (Recipe == null || stars < 1 || stars > 5)
                return false;

            // The first rating builds a new one for this recipe; later saves update the one
            // fetched.
            var current = _userRating ?? new Models.Rating { entityId = RecipeId, entityType = ENTITY_TYPE, source = Source };
            var result = await TryGet(() => RecipeService.UpdateRating(current, stars));
            if (result == null || !result.IsValid)
                return false;

            // If the fetch fails the sent rating is kept, so after a successful save this is never
            // null.
            _userRating = await TryGet(() => RecipeService.GetRating(RecipeId)) ?? current;
            var updated = await TryGet(LoadRecipeDetails);
            if (updated != null)
            {
                // Only average and count are taken; the preview, goes-with list and saved state of
                // the held recipe stay. A failed refresh still returns true.
                Recipe.Rating = updated.Rating;
                Recipe.RatingCount = updated.RatingCount;
            }

            return true;
        }

        // type: Comment, Question or Tip.
        public async Task CreateReaction(string type, string body)
        {
            // Failures here are not caught; they reach the caller.
            var reaction = await RecipeService.CreateReaction(type, RecipeId, ENTITY_TYPE, Source, body);
            if (reaction != null && Recipe != null)
                Recipe.ReactionsPreview = await RecipeService.GetReactions(RecipeId, 1, REACTIONS_PAGE_SIZE);
        }

        // The screen counts the like itself; this keeps the reaction's list of likes.
        public async Task CreateLike(IReactionBase reaction)
        {
            var like = await RecipeService.CreateLike(reaction);
            if (like != null)
                reaction.Likes?.Add(like);
        }

        public async Task DeleteLike(IReactionBase reaction, string likeInternalId)
        {
            if (await RecipeService.DeleteLike(likeInternalId))
                reaction.Likes?.RemoveAll(l => l.InternalId == likeInternalId);
        }

        public async Task CreateReply(IReaction reaction, string body)
        {
            var reply = await RecipeService.CreateReply(reaction, body);
            if (reply != null)
                reaction.Replies?.Add(reply);
        }

        // Takes reactions in order while they fit, with their replies, in PREVIEW_ITEM_LIMIT items (the first always
        // fits). Gives those reactions and (items shown, reactions shown, whether some given reactions were left out).
        public Tuple<List<IReaction>, Tuple<int, int, bool>> LoadPreviewReactionsData(List<IReaction> reactions)
        {
            var shown = new List<IReaction>();
            var items = 0;
            foreach (var reaction in reactions ?? new List<IReaction>())
            {
                // A reaction takes one item plus one per reply. With 0, 2 and 1 replies the sizes
                // are 1, 3 and 2: the first two fill 4, the third would make 6 and stops the loop,
                // giving (4, 2, true). Later reactions are not tried, even ones that would fit.
                var size = 1 + (reaction.Replies?.Count ?? 0);
                if (shown.Count > 0 && items + size > PREVIEW_ITEM_LIMIT)
                    break;
                shown.Add(reaction);
                items += size;
            }

            // Null reactions give an empty list and (0, 0, false).
            return Tuple.Create(shown, Tuple.Create(items, shown.Count, shown.Count < (reactions?.Count ?? 0)));
        }

        // Tells the screen the recipe changed (its saved state, after a dialog).
        public void NotifyChanged()
        {
            RaisePropertyChanged(() => Recipe);
        }

        public override void ClearData()
        {
            Recipe = null;
            RecipeId = 0;
            IsMemberRecipe = false;
            _userRating = null;
            UserRatingValue = 0;
            IsLoaded = false;
        }

        public override string GetScreenName()
        {
            return "Recipe Details";
        }

        private Task<IRecipeDetail> LoadRecipeDetails()
        {
            return IsMemberRecipe ? RecipeService.GetMemberRecipeDetails(RecipeId) : RecipeService.GetRecipeDetails(RecipeId);
        }

        // The request's result, or the default when it fails.
        private static async Task<T> TryGet<T>(Func<Task<T>> request)
        {
            try
            {
                // Awaited inside the try, so failures of the running task are caught too, not only
                // ones thrown while starting it.
                return await request();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Null for reference types, which is what callers test for.
                return default(T);
            }
        }
    }
}

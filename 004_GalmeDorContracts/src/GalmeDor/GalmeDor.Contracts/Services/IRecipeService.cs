/*
 * Recipe-facing service that gathers the app's content calls: categories, collections, details for
 * regular and member recipes, saving, ratings, reactions with replies and likes, recommended
 * recipes, inspirations, video playlists, and home lists sized by a count.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.NewModels.JWPlayer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Services
{
    public interface IRecipeService
    {
        Task<List<IRecipeCategory>> GetCategories();
        Task<IRecipeCollection> GetCollection(int id);
        Task<IRecipeDetail> GetRecipeDetails(int id);
        Task<IRecipeDetail> GetMemberRecipeDetails(int id);
        Task<IRecipeCategory> GetCategory(int id);
        /// <summary>
        /// Takes no paging arguments, unlike the repository's GetSavedRecipes.
        /// </summary>
        Task<ISearchResults<IRecipeSummary>> GetSavedRecipes();
        Task<bool> SaveRecipe(IRecipeSummary recipeSummary);
        Task<bool> DeleteSaveRecipe(IRecipeSummary recipeSummary);
        Task<List<IRecipeSummary>> GetRecipes(string[] clientIds);
        Task<IValidatedResult<bool>> UpdateRating(IRating current, int ratingValue);
        Task<IRating> GetRating(int recipeId);
        /// <summary>
        /// Unlike the repository, page and limit are required ints here. A single CreateReaction
        /// takes the reaction type as a string instead of offering separate calls for each kind.
        /// </summary>
        Task<IReactionCollection> GetReactions(int entityId, int page, int limit);
        Task<IReaction> CreateReaction(string type, int entityId, string entityType, string source, string body);
        Task<IReply> CreateReply(IReaction reaction, string body);
        Task<ILike> CreateLike(IReactionBase reaction);
        Task<bool> DeleteLike(string internalId);
        Task<List<IRecipeSummary>> GetRecomondedRecipes(List<string> recomondedIds);
        List<IInspiration> GetInspirations(List<IRecipeSummary> reciepes, List<IRecipeCollection> recipeCollections);

        Task<List<IPlaylist>> GetAllPlaylists();
        Task<List<IPlaylist>> GetSpecialPlaylists();
        Task<IPlaylist> GetPlaylist(string playlistId);
        /// <summary>
        /// Each home list call takes an integer homeListMax.
        /// </summary>
        Task<List<IRecipeCollection>> CollectionOfTheMonth(int homeListMax);
        Task<List<IRecipeSummary>> LatestRecipes(int homeListMax);
        Task<List<IRecipeSummary>> PopularMemberRecipes(int homeListMax);
        Task<List<IRecipeCategory>> GetPopularCategories(int homeListMax);
        Task<List<IRecipeSummary>> PopularRecipes(int homeListMax);

        /// <summary>
        /// Returns only a task, with no result value.
        /// </summary>
        Task GetCarouselIfNecessary();
    }
}

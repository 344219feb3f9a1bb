/*
 * Serves the app's recipe screens by combining the recipe, member recipe, reactions and playlist
 * repositories with a remote carousel document. Most methods pass straight through to one
 * repository. The home lists go through GetCarouselIfNecessary, which downloads carousel.json to a
 * fixed cache file only when one of four static caches has expired, then refetches only the
 * expired lists by client id. Each home method then takes the first homeListMax items from its
 * cache. The playlist lists reread the cached carousel file and fetch each named playlist one at a
 * time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.Models.DTO;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories;
using GalmeDor.Repositories.New;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalmeDor.Services
{
    public class RecipeService : IRecipeService
    {
        // The home page's lists (carousel.json): client ids of collections, categories, popular and latest recipes,
        // and the JW Player playlist ids ("playlists": how-to videos, "specialPlaylists": masterclasses).
        public const string CarouselUrl = FileRepository.ConfigUrl + "/carousel.json";
        /// <summary>
        /// GetCarouselIfNecessary writes under this name and GetPlaylists reads it back, so both
        /// must use the same name in the app data folder.
        /// </summary>
        private const string CarouselFileName = "carousel-cache";

        private IRecipeRepository _recipeRepository { get; }
        private IMemberRecipeRepository _memberRecipeRepository { get; }
        private ReactionsRepository _reactionsRepository { get; }
        private IJWPlayerRepository _jwPlayerRepository { get; }
        private IFileRepository _fileRepository { get; }

        public RecipeService(
            IRecipeRepository recipeRepository,
            IMemberRecipeRepository memberRecipeRepository,
            ReactionsRepository reactionsRepository,
            IJWPlayerRepository jwPlayerRepository,
            IFileRepository fileRepository)
        {
            _recipeRepository = recipeRepository;
            _memberRecipeRepository = memberRecipeRepository;
            _reactionsRepository = reactionsRepository;
            _jwPlayerRepository = jwPlayerRepository;
            _fileRepository = fileRepository;
        }

        public async Task<List<IRecipeCategory>> GetCategories()
        {
            var categories = await _recipeRepository.GetCategories();
            // Only the list is returned; any other data on the repository's result is dropped.
            return categories.ResultsList;
        }

        public async Task<IRecipeCollection> GetCollection(int id)
        {
            return await _recipeRepository.GetCollection(id);
        }

        public async Task<IRecipeDetail> GetRecipeDetails(int id)
        {
            return await _recipeRepository.GetRecipeDetails(id);
        }

        public async Task<IRecipeDetail> GetMemberRecipeDetails(int id)
        {
            return await _memberRecipeRepository.GetRecipe(id);
        }

        public async Task<IRecipeCategory> GetCategory(int id)
        {
            return await _recipeRepository.GetCategory(id);
        }

        public async Task<ISearchResults<IRecipeSummary>> GetSavedRecipes()
        {
            return await _recipeRepository.GetSavedRecipes();
        }

        public async Task<bool> SaveRecipe(IRecipeSummary recipeSummary)
        {
            return await _recipeRepository.SaveRecipe(recipeSummary);
        }

        public async Task<bool> DeleteSaveRecipe(IRecipeSummary recipeSummary)
        {
            return await _recipeRepository.DeleteSaveRecipe(recipeSummary);
        }

        public async Task<List<IRecipeSummary>> GetRecipes(string[] clientIds)
        {
            return await _recipeRepository.GetRecipes(clientIds);
        }

        // Ratings are stars (1-5) here; the reactions repository converts them to and from the API's 0-100.
        // current is the user's rating (Id > 0: updated) or a new Models.Rating naming the recipe (created).
        public async Task<IValidatedResult<bool>> UpdateRating(IRating current, int ratingValue)
        {
            var rating = (Models.Rating)current;
            // The entity fields are copied from the current rating; siteId is a fixed value sent
            // with every rating.
            var dto = new RatingPostPutDto
            {
                siteId = "bbcsyberel",
                entityId = rating.entityId,
                entityType = rating.entityType,
                source = rating.source,
                rating = ratingValue
            };

            // Creates or updates depending on whether the rating already has a server Id.
            var saved = rating.Id > 0
                ? await _reactionsRepository.UpdateRating(rating.Id, dto)
                : await _reactionsRepository.CreateRating(dto);

            if (saved != null)
            {
                // current is updated in place, so calling again with the same object sends an
                // update instead of creating a second rating.
                rating.Id = saved.Id;
                rating.Value = ratingValue;
            }

            // Result and IsValid always match: true only when the repository returned the saved
            // rating.
            return new ValidatedResult<bool> { Result = saved != null, IsValid = saved != null };
        }

        // The signed-in user's rating of the recipe (stars), or null when there is none yet.
        public async Task<IRating> GetRating(int recipeId)
        {
            // The recipe id is sent as text together with the stored UserSub, which identifies
            // whose rating to read.
            var rating = await _reactionsRepository.GetRating(recipeId.ToString(), Settings.UserSub);
            return rating?.ToRating();
        }

        public async Task<IReactionCollection> GetReactions(int entityId, int page, int limit)
        {
            return await _reactionsRepository.GetReactions(entityId, page, limit);
        }

        public async Task<IReaction> CreateReaction(string type, int entityId, string entityType, string source, string body)
        {
            // The match is exact and case-sensitive; any other value, including null, creates a
            // comment.
            switch (type)
            {
                case "Question":
                    return await _reactionsRepository.CreateQuestion(entityId, entityType, source, body);
                case "Tip":
                    return await _reactionsRepository.CreateTip(entityId, entityType, source, body);
                default:
                    return await _reactionsRepository.CreateComment(entityId, entityType, source, body);
            }
        }

        public async Task<IReply> CreateReply(IReaction reaction, string body)
        {
            return await _reactionsRepository.CreateReply(reaction, body);
        }

        public async Task<ILike> CreateLike(IReactionBase reaction)
        {
            return await _reactionsRepository.CreateLike(reaction);
        }

        // internalId is the like's IRI, "/api/likes/{id}".
        public async Task<bool> DeleteLike(string internalId)
        {
            // The last path segment is parsed as the id: "/api/likes/42" gives 42. A non-numeric
            // segment throws FormatException.
            return await _reactionsRepository.DeleteLike(int.Parse(internalId.Split('/').Last()));
        }

        public async Task<List<IRecipeSummary>> GetRecomondedRecipes(List<string> recomondedIds)
        {
            return await _recipeRepository.GetGoewWellWithRecipes(recomondedIds);
        }

        public List<IInspiration> GetInspirations(List<IRecipeSummary> reciepes, List<IRecipeCollection> recipeCollections)
        {
            return _recipeRepository.GetInspirations(reciepes, recipeCollections);
        }

        public async Task<List<IPlaylist>> GetAllPlaylists()
        {
            // The key names the carousel property holding the playlist ids.
            return await GetPlaylists("playlists");
        }

        public async Task<List<IPlaylist>> GetSpecialPlaylists()
        {
            return await GetPlaylists("specialPlaylists");
        }

        public async Task<IPlaylist> GetPlaylist(string playlistId)
        {
            return await _jwPlayerRepository.GetPlaylist(playlistId);
        }

        public async Task<List<IRecipeCollection>> CollectionOfTheMonth(int homeListMax)
        {
            await GetCarouselIfNecessary();
            // Take returns the whole list when it is shorter than homeListMax, and nothing when
            // homeListMax is 0.
            return Caches.CollectionOfTheMonth.Take(homeListMax).ToList();
        }

        public async Task<List<IRecipeSummary>> LatestRecipes(int homeListMax)
        {
            await GetCarouselIfNecessary();
            return Caches.LatestRecipes.Take(homeListMax).ToList();
        }

        public async Task<List<IRecipeSummary>> PopularMemberRecipes(int homeListMax)
        {
            // Not cached: page 1 is requested with homeListMax as the page size on each call.
            return await _memberRecipeRepository.GetRecipes(1, homeListMax);
        }

        public async Task<List<IRecipeCategory>> GetPopularCategories(int homeListMax)
        {
            await GetCarouselIfNecessary();
            return Caches.PopularCatergories.Take(homeListMax).ToList();
        }

        public async Task<List<IRecipeSummary>> PopularRecipes(int homeListMax)
        {
            await GetCarouselIfNecessary();
            return Caches.PopularRecipes.Take(homeListMax).ToList();
        }

        // Refetches the carousel and the lists it names when any of the cached home lists has expired.
        public async Task GetCarouselIfNecessary()
        {
            // When all four caches are fresh, nothing is downloaded. If only LatestRecipes has
            // expired, the carousel is downloaded once and only GetRecipes runs.
            if (!Caches.CollectionOfTheMonthExpired && !Caches.LatestRecipesExpired && !Caches.PopularCatergoriesExpired && !Caches.PopularRecipesExpired)
            {
                return;
            }

            // A failed download throws here, before the cached file is replaced, and the exception
            // reaches the home-list caller.
            var path = await _fileRepository.DownloadFileAsync(CarouselUrl, FileRepository.AppDataFolder, CarouselFileName);
            // The carousel is read back from the saved file rather than from the response.
            var carousel = JsonConvert.DeserializeObject<Carousel>(await _fileRepository.LoadFileContents(path));

            if (Caches.CollectionOfTheMonthExpired)
            {
                Caches.CollectionOfTheMonth = await _recipeRepository.GetCollections(ClientIds(carousel.RecipeCollections), 1);
            }

            if (Caches.LatestRecipesExpired)
            {
                Caches.LatestRecipes = await _recipeRepository.GetRecipes(ClientIds(carousel.LatestRecipes));
            }

            if (Caches.PopularCatergoriesExpired)
            {
                Caches.PopularCatergories = (await _recipeRepository.GetCategories(ClientIds(carousel.Categories))).ResultsList;
            }

            if (Caches.PopularRecipesExpired)
            {
                Caches.PopularRecipes = await _recipeRepository.GetRecipes(ClientIds(carousel.MostPopularRecipes));
            }
        }

        private static string[] ClientIds(List<CarouselItem> items)
        {
            // A missing carousel section gives an empty id array, so no ids are requested for it.
            return items?.Select(i => i.ClientId.ToString()).ToArray() ?? new string[0];
        }

        private async Task<List<IPlaylist>> GetPlaylists(string key)
        {
            // Runs first so an expired carousel is downloaded before the file is read. When the
            // caches are fresh, the copy from the last download is read instead.
            await GetCarouselIfNecessary();

            var json = await _fileRepository.LoadFileContents(Path.Combine(FileRepository.AppDataFolder, CarouselFileName));
            // A missing or empty file, or a carousel without the key, gives no ids and so an empty
            // list.
            var ids = string.IsNullOrEmpty(json) ? null : JObject.Parse(json)[key]?.ToObject<List<string>>();

            var playlists = new List<IPlaylist>();
            foreach (var id in ids ?? new List<string>())
            {
                // Playlists are fetched one after another in carousel order; ones that come back
                // null are skipped.
                var playlist = await GetPlaylist(id);
                if (playlist != null)
                {
                    playlists.Add(playlist);
                }
            }

            return playlists;
        }
    }
}

/*
 * Reads editorial lists and recipes from the content service. Each method builds a relative query
 * string and passes it to the inherited GetAsync helper, together with the result type to
 * deserialize. Every query carries the same fixed client parameter. An optional page is appended
 * only when given, while limit is always appended. GetRecipes splits large id sets into batches of
 * 30 and merges the results, reporting progress through GetRecipesProgressUpdate, which callers
 * set before the call.
 */
using System;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories.New
{
    public class ContentRepository : ApiRepository, IContentRepository
    {
        private ILogRepository Logger { get; }
        /// <summary>
        /// Optional callback that GetRecipes invokes after each batch with text such as "30 of 65";
        /// if it is left null, no progress is reported.
        /// </summary>
        public Action<string> GetRecipesProgressUpdate;
        public ContentRepository(ILogRepository log) : base("https://content.api.foodhub.example")
        {
            Logger = log;
        }

        //Editorial list
        public async Task<EditorialListCollection> GetEditorialLists(string[] clientIds = null, int? page = null, int limit = 30)
        {
            // A null clientIds leaves the list unfiltered, while an empty array returns an empty
            // collection without making any request; each id adds its own clientId[] parameter.
            string url = "v1/editorial_lists?client=bbcsyberel";

            if (clientIds != null)
            {
                if (clientIds.Length == 0)
                {
                    return new EditorialListCollection { EditorialLists = new System.Collections.Generic.List<EditorialList>() };
                }

                foreach (string id in clientIds)
                {
                    url += $"&clientId[]={id}";
                }
            }

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&limit={limit}";

            return await GetAsync<EditorialListCollection>(url);
        }

        public async Task<EditorialListCollection> GetEditorialList(int id, int? page = null, int limit = 30)
        {
            string url = $"v1/editorial_lists?id={id}&client=bbcsyberel";

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&limit={limit}";


            return await GetAsync<EditorialListCollection>(url);
        }

        // Recipes
        public async Task<RecipesCollection> GetRecipes(string[] clientIds, int? page = null, int limit = 30)
        {
            string url = "v1/recipes?client=bbcsyberel";

            // clientIds must not be null here; an empty array returns an empty collection at once,
            // with no request.
            if (clientIds.Length == 0)
            {
                return new RecipesCollection { Recipes = new System.Collections.Generic.List<Recipe>() };
            }

            // if getting too many ids and exceeds header max
            int maxPerRequest = 30;
            // Batching is used when limit exceeds 30 or there are 30 or more ids: the ids are
            // split into groups of 30, each requested with limit 30, so 65 ids give three requests
            // of 30, 30 and 5 ids, reporting "30 of 65", "60 of 65" and "65 of 65".
            if (limit > maxPerRequest || clientIds.Length >= maxPerRequest)
            {
                var allRecipes = new System.Collections.Generic.List<Recipe>();

                int i = 0;
                while (i < clientIds.Length)
                {
                    var loopUrl = url;
                    for (int j = 0; j < maxPerRequest && i < clientIds.Length; ++j)
                    {
                        loopUrl += $"&clientId[]={clientIds[i++]}";
                    }

                    loopUrl += $"&limit={maxPerRequest}";

                    var loopRecipes = await GetAsync<RecipesCollection>(loopUrl);

                    allRecipes.AddRange(loopRecipes.Recipes);
                    GetRecipesProgressUpdate?.Invoke($"{i} of {clientIds.Length}");
                }

                return new RecipesCollection { Recipes = allRecipes };
            }

            foreach (string id in clientIds)
            {
                url += $"&clientId[]={id}";
            }

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&limit={limit}";

            return await GetAsync<RecipesCollection>(url);
        }

        public async Task<Recipe> GetRecipe(string clientId, int? page = null, int limit = 30)
        {
            // The .json endpoint returns a plain list, so only its first recipe is returned, or
            // null when the list is null or empty.
            string url = $"v1/recipes.json?client=bbcsyberel&clientId[]={clientId}";

            var recipes = await GetAsync<System.Collections.Generic.List<Recipe>>(url);
            if (recipes != null && recipes.Count > 0)
            {
                return recipes[0];
            }

            return null;
        }

        public async Task<Recipe> GetRecipe(int id, int? page = null, int limit = 30)
        {
            string url = $"v1/recipes/{id}?client=bbcsyberel";

            return await GetAsync<Recipe>(url);
        }
    }
}

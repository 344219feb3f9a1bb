/*
 * Lists, reads, creates, updates and deletes user-submitted recipes on their own service. Each
 * method builds a relative path and passes it, with any body, to the inherited GetAsync,
 * PostAsync, PutAsync or DeleteAsync helper. There are two list methods: a paged one filtered by
 * user, and one filtered by client ids that uses the .json endpoint, which returns a bare list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories.New
{
    public class UgrRepository : ApiRepository, IUgrRepository
    {
        private ILogRepository Logger { get; }
        public UgrRepository(ILogRepository log) : base("https://ugr.api.foodhub.example")
        {
            Logger = log;
        }

        public async Task<UserRecipesCollection> GetUserRecipes(int? userId = null, int? page = null, int limit = 30)
        {
            // userId and page are appended only when given; limit is always appended.
            string url = $"v1/recipes?client=bbcsyberel";

            if (userId != null)
            {
                url += $"&userId={userId}";
            }

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&limit={limit}";

            return await GetAsync<UserRecipesCollection>(url);
        }

        public async Task<UserRecipe> CreateUserRecipe(UserRecipe userRecipe)
        {
            string url = "v1/recipes?client=bbcsyberel";

            return await PostAsync<UserRecipe>(url, userRecipe);
        }

        public async Task<UserRecipe> GetUserRecipe(int clientId)
        {
            // Unlike the list query, the single clientId is sent without brackets; the first
            // result is returned, or null if there is none.
            string url = $"v1/recipes.json?client=bbcsyberel&clientId={clientId}";

            var recipes = await GetAsync<List<UserRecipe>>(url);
            if (recipes != null && recipes.Count > 0)
            {
                return recipes[0];
            }

            return null;
        }

        public async Task<List<UserRecipe>> GetUserRecipes(string[] clientIds = null)
        {
            string url = "v1/recipes.json?client=bbcsyberel";

            // Null ids mean no client filter and no limit parameter. An empty array returns an
            // empty list without a request, and a null response also becomes an empty list, so
            // this method never returns null.
            if (clientIds != null)
            {
                if (clientIds.Length == 0)
                {
                    return new List<UserRecipe>();
                }

                foreach (string id in clientIds)
                {
                    url += $"&clientId[]={id}";
                }

                url += "&limit=30";
            }

            return await GetAsync<List<UserRecipe>>(url) ?? new List<UserRecipe>();
        }

        public async Task<UserRecipe> UpdateUserRecipe(int id, UserRecipe userRecipe)
        {
            string url = $"v1/recipes/{id}?client=bbcsyberel";

            return await PutAsync<UserRecipe>(url, userRecipe);
        }

        public async Task<bool> DeleteUserRecipe(int id)
        {
            string url = $"v1/recipes/{id}?client=bbcsyberel";

            return await DeleteAsync(url);
        }
    }
}

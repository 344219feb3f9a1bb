/*
 * Fetches cookbooks from the remote recipes API and maps the transfer objects to contract models.
 * Both public methods call GetResponseAsync from the base repository with a relative URL. On a
 * failed response they log the URL, error description and stack, then throw with only the status
 * code. GetCookbook fetches one requested page, or without paging arguments walks pages of 50
 * until the last one, collecting all the recipes.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Models;
using GalmeDor.Models.DTO;
using GalmeDor.Models.DTO.Response;
using GalmeDor.Repositories.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeDor.Repositories
{
    public class CookbookRepository : ApiRepository, ICookbookRepository
    {
        private ILogRepository Logger { get; }

        /// <summary>
        /// Hands the API base address to ApiRepository; the URLs built below are relative paths.
        /// </summary>
        public CookbookRepository(ILogRepository log) : base("https://api.recipes.example")
        {
            Logger = log;
        }

        public async Task<List<ICookbook>> GetCookbooks()
        {
            var url = $"/v1/cookbooks";

            Cookbooks data;
            var response = await GetResponseAsync<Cookbooks>(url);

            if (response.Success)
            {
                data = response.Data;
            }
            else
            {
                // Logging comes before the throw so that the description and stack are recorded,
                // while the exception carries only the status.
                var message = $"The remote server returned the status code: {response.Error.status}";
                Logger.Log(url + " -> " + response.Error.description + "[" + response.Error.stack + "]");
                throw new Exception(message);
            }

            return data.results.Select(c => c.ToCookbook()).ToList();
        }


        /// <summary>
        /// Shared by both branches of GetCookbook; it returns the raw response so each caller
        /// handles failure itself.
        /// </summary>
        private async Task<ApiResponse<Models.DTO.CookbookCollection>> GetCookbookPaged(int id, int page, int pageSize)
        {
            var url = $"/v1/cookbooks/{id}?page={page}&pageSize={pageSize}";
            return await GetResponseAsync<Models.DTO.CookbookCollection>(url);
        }

        public async Task<ICookbookCollection> GetCookbook(int id, int? page = null, int? pageSize = null)
        {
            var collection = new Models.CookbookCollection();

            Models.DTO.CookbookCollection data;
            ApiResponse<Models.DTO.CookbookCollection> response;

            // Paging applies only when both values are given; passing just one falls through to
            // fetching every page.
            if (page != null && pageSize != null)
            {
                response = await GetCookbookPaged(id, (int)page, (int)pageSize);

                if (response.Success)
                {
                    data = response.Data;
                    // A null data array yields an empty recipe list instead of failing.
                    collection.Recipes = data.data?.Select(recipe => recipe.ToRecipeSummary()).ToList() ?? new List<IRecipeSummary>();

                    // Totals and paging values are copied from the server's meta, not from the
                    // arguments.
                    collection.TotalResults = data.meta.resultCount;
                    collection.Page = data.meta.page;
                    collection.PageSize = data.meta.pageSize;
                }
                else
                {
                    var message = $"The remote server returned the status code: {response.Error.status}";
                    Logger.Log(response.url + " -> " + response.Error.description + "[" + response.Error.stack + "]");
                    throw new Exception(message);
                }
            }
            else
            {
                // Fetch-all mode starts at page 1 with 50 per page; 120 recipes over a pageCount
                // of 3 take three requests.
                page = 1;
                pageSize = 50;
                var isComplete = false;

                while (!isComplete)
                {
                    response = await GetCookbookPaged(id, (int) page, (int) pageSize);

                    if (response.Success)
                    {
                        data = response.Data;

                        if (data.data != null)
                        {
                            // Recipes from each page are appended in page order to the same list.
                            collection.Recipes.AddRange(data.data.Select(recipe => recipe.ToRecipeSummary()).ToList());
                        }

                        // Stops on an empty result set or when the returned page equals pageCount;
                        // the reported totals and paging come from this last response.
                        if (data.meta.resultCount == 0 || (data.meta.page == data.meta.pageCount))
                        {
                            collection.TotalResults = data.meta.resultCount;
                            collection.Page = data.meta.page;
                            collection.PageSize = data.meta.pageSize;

                            isComplete = true;
                        }
                    }
                    else
                    {
                        var message = $"The remote server returned the status code: {response.Error.status}";
                        Logger.Log(response.url + " -> " + response.Error.description + "[" + response.Error.stack + "]");
                        throw new Exception(message);
                    }

                    // Also increments after the final page, but the loop then exits because
                    // isComplete is set.
                    page++;
                }
            }

            return collection;
        }
    }
}

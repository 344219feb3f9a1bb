/*
 * Fetches search tabs and runs paged searches against the search service, with each query carrying
 * the fixed sitekey parameter.
 */
using System;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories.New
{
    public class SearchRepository : ApiRepository
    {
        private ILogRepository Logger { get; }
        public SearchRepository(ILogRepository log) : base("https://search.api.foodhub.example")
        {
            Logger = log;
        }

        public async Task<Tabs> Tabs()
        {
            string url = "v4/tabs?sitekey=bbcsyberel";

            return await GetAsync<Tabs>(url);
        }

        public async Task<SearchResult> Search(string search, string tab, string type = null, string[] filters = null, int limit = 30, int? offset = null)
        {
            // Only the search term is escaped; tab, type and each filter are appended as given, so
            // every filter must already be a complete key=value pair.
            string url = "v4/search?sitekey=bbcsyberel&search=" + Uri.EscapeDataString(search) + "&tab=" + tab;

            if (!string.IsNullOrEmpty(type))
            {
                url += $"&type={type}";
            }

            if (filters != null && filters.Length > 0)
            {
                foreach (string filter in filters)
                {
                    url += $"&{filter}";
                }
            }

            // limit and offset are always appended, even when offset is null.
            url += $"&limit={limit}&offset={offset}";

            return await GetAsync<SearchResult>(url);
        }
    }
}

/*
 * Passes cookbook requests through to the repository and enriches a single cookbook with the title
 * and image taken from the full cookbook list.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeDor.Services
{
    public class CookbookService : ICookbookService
    {
        private ICookbookRepository _cookbookRepository { get; }

        public CookbookService(ICookbookRepository cookbookRepository)
        {
            _cookbookRepository = cookbookRepository;
        }

        public async Task<List<ICookbook>> GetCookbooks()
        {
            return await _cookbookRepository.GetCookbooks();
        }

        public async Task<ICookbookCollection> GetCookbook(int id, int? page = null, int? pageSize = null)
        {
            var cookbook = await _cookbookRepository.GetCookbook(id, page, pageSize);

            // Fetches the whole list to find the entry; if no cookbook matches the id, Name and
            // ImageUrl are set to null.
            var matching = (await GetCookbooks()).FirstOrDefault(x => x.Id == id);

            cookbook.Name = matching?.Title;
            cookbook.ImageUrl = matching?.Image;

            return cookbook;
        }
    }
}

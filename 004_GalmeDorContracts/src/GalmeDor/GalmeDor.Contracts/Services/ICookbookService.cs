/*
 * Offers the same two calls as ICookbookRepository; page and pageSize default to null.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Services
{
    public interface ICookbookService
    {
        Task<List<ICookbook>> GetCookbooks();
        Task<ICookbookCollection> GetCookbook(int id, int? page = null, int? pageSize = null);
    }
}

/*
 * Loads every cookbook, or one cookbook by id; page and pageSize default to null.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface ICookbookRepository
    {
        Task<List<ICookbook>> GetCookbooks();
        Task<ICookbookCollection> GetCookbook(int id, int? page = null, int? pageSize = null);
    }
}

using GalmeDor.Contracts.Models;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IRatingsRepository
    {
        Task<IRating> GetRating(int recipeId);
        /// <summary>
        /// Takes the current rating and a new value; the outcome comes back as IValidatedResult.
        /// </summary>
        Task<IValidatedResult<bool>> UpdateRating(IRating current, int ratingValue);
    }
}

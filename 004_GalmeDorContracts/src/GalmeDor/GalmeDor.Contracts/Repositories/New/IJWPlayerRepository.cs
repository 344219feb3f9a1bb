/*
 * Fetches one video playlist asynchronously by its string ID.
 */
using GalmeDor.Contracts.NewModels.JWPlayer;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    namespace New
    {
        public interface IJWPlayerRepository
        {
            Task<IPlaylist> GetPlaylist(string playlistId);
        }
    }
}

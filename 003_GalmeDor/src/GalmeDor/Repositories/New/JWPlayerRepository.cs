/*
 * Fetches one JW Player playlist by id from the CDN API and maps the JSON through
 * PlaylistDetail.ToPlaylist into an IPlaylist. A failed status is logged and returns null.
 */
using System.Net.Http;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.Models.DTO;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;
using Newtonsoft.Json;

namespace GalmeDor.Repositories.New
{
    // JW Player delivery API. Plain HttpClient: the user's access token is not sent to JW Player.
    public class JWPlayerRepository : IJWPlayerRepository
    {
        private const string BaseUrl = "https://cdn.jwplayer.com/v2";

        /// <summary>
        /// One static client is shared by all instances, so connections are reused rather than
        /// opened for each request.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        private ILogRepository Logger { get; }
        public JWPlayerRepository(ILogRepository log)
        {
            Logger = log;
        }

        public async Task<IPlaylist> GetPlaylist(string playlistId)
        {
            var url = $"{BaseUrl}/playlists/{playlistId}";

            using (var response = await Client.SendAsync(ApiRepository.Redirect(new HttpRequestMessage(HttpMethod.Get, url))))
            {
                var text = await response.Content.ReadAsStringAsync();
                // The body is read before the status check so that a failure can be logged with
                // it. Any non-success status, an unknown id included, returns null.
                if (!response.IsSuccessStatusCode)
                {
                    Logger.Log(url + " -> " + (int)response.StatusCode + " " + text);
                    return null;
                }

                return JsonConvert.DeserializeObject<PlaylistDetail>(text).ToPlaylist();
            }
        }
    }
}

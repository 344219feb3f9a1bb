using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Models.Collections;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // The how-to videos screen's six lists, and the masterclasses playlist screen.
    public class VideoViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        private string[] MediaIds(string playlistId) => _api.Store.Playlists.Single(p => p.Id == playlistId).Media.Select(m => m.Id).ToArray();

        [Fact]
        public async Task ThePlaylists_FillTheSixListsInOrder_AndTheListsWithoutOneAreEmptied()
        {
            _api.Store.Documents["carousel"]["playlists"] = new JsonArray("HOWTO002", "MASTER01", "HOWTO001");
            var videos = new VideosViewModel(_api.NewRecipeService());
            await videos.LoadData();

            var lists = new[] { videos.VideoCollection1, videos.VideoCollection2, videos.VideoCollection3,
                videos.VideoCollection4, videos.VideoCollection5, videos.VideoCollection6 };
            Assert.Equal(MediaIds("HOWTO002"), lists[0].Select(m => m.MediaId));
            Assert.Equal(MediaIds("MASTER01"), lists[1].Select(m => m.MediaId));
            Assert.Equal(MediaIds("HOWTO001"), lists[2].Select(m => m.MediaId));
            Assert.All(lists.Skip(3), Assert.Empty);

            // The screen opened with the home page's playlists.
            videos.Playlists.UpdateCollection(videos.Playlists.Skip(2).ToList());
            videos.DistributeMediaFromPlayList(videos.Playlists);
            Assert.Equal(MediaIds("HOWTO001"), lists[0].Select(m => m.MediaId));
            Assert.All(lists.Skip(1), Assert.Empty);
        }

        [Fact]
        public async Task ThePlaylistScreen_ShowsTheMasterclasses_UnlessGivenAPlaylist()
        {
            var playlist = new PlaylistViewModel(_api.NewRecipeService());
            await playlist.LoadData();
            Assert.Equal("Masterclasses", playlist.Playlist.Name);
            Assert.Equal(MediaIds("MASTER01"), playlist.Medias.Select(m => m.MediaId));

            var given = new PlaylistViewModel(_api.NewRecipeService()) { Playlist = (await _api.NewRecipeService().GetAllPlaylists())[0] };
            await given.LoadData();
            Assert.Equal(MediaIds("HOWTO001"), given.Medias.Select(m => m.MediaId));
        }
    }
}

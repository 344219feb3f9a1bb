/*
 * Holds one playlist and a flat list of its media for the screen. When none has been set, LoadData
 * fetches the special playlists and shows the first non-null one, which is also kept as
 * WebinarPlaylist. Setting Playlist always rebuilds Medias from it.
 */
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Contracts.Services;
using GalmeDor.Models.Collections;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    // One playlist of videos; without one given, the masterclasses (the first special playlist).
    public class PlaylistViewModel : AppViewModelBase
    {
        private IPlaylist _playlist;
        private IPlaylist _webinarPlaylist;

        public IRecipeService RecipeService { get; }

        public PlaylistViewModel(IRecipeService recipeService)
        {
            RecipeService = recipeService;
        }

        public ExtendedObservableCollection<IMedia> Medias { get; } = new ExtendedObservableCollection<IMedia>();

        public IPlaylist Playlist
        {
            get => _playlist;
            set
            {
                Set(() => Playlist, ref _playlist, value);
                // Null media entries are dropped before the collection is updated; a null playlist
                // or null media list hands null to UpdateCollection.
                Medias.UpdateCollection(value?.Medias?.Where(m => m != null).ToList());
            }
        }

        public IPlaylist WebinarPlaylist
        {
            get => _webinarPlaylist;
            set => Set(() => WebinarPlaylist, ref _webinarPlaylist, value);
        }

        // A failure is left to the screen, which shows its error view and a retry.
        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;
                // A playlist set before loading is kept and nothing is fetched. Exceptions are not
                // caught here: finally resets IsBusy, but IsLoaded stays false and the loading
                // dialog is not hidden.
                if (Playlist == null)
                    await GetWebinarsAsync();

                IsLoaded = true;
                HideLoadingDialog();
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task GetWebinarsAsync()
        {
            var playlists = await RecipeService.GetSpecialPlaylists();
            WebinarPlaylist = playlists?.FirstOrDefault(p => p != null);
            Playlist = WebinarPlaylist;
        }

        public override void ClearData()
        {
            // Only Playlist is cleared, so the next LoadData fetches the special playlists again.
            Playlist = null;
            IsLoaded = false;
        }

        public override string GetScreenName()
        {
            return "Masterclasses";
        }
    }
}

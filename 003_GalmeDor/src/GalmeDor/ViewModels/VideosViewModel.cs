/*
 * Loads every playlist from IRecipeService into Playlists. It then spreads the media of the first
 * six playlists over the fixed properties VideoCollection1 to VideoCollection6, one list per
 * playlist, so a view can bind to each one separately. LoadData fetches only when Playlists is
 * empty. A caller that fills Playlists itself must therefore also call
 * DistributeMediaFromPlayList, or the six lists stay as they were. ClearData empties Playlists
 * and, by redistributing the empty list, empties every video list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Contracts.Services;
using GalmeDor.Models.Collections;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    // The how-to videos: one list on the screen for each of the first six playlists.
    public class VideosViewModel : AppViewModelBase
    {
        public IRecipeService RecipeService { get; }

        public VideosViewModel(IRecipeService recipeService)
        {
            RecipeService = recipeService;
        }

        public ExtendedObservableCollection<IPlaylist> Playlists { get; } = new ExtendedObservableCollection<IPlaylist>();
        public ExtendedObservableCollection<IMedia> VideoCollection1 { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> VideoCollection2 { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> VideoCollection3 { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> VideoCollection4 { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> VideoCollection5 { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> VideoCollection6 { get; } = new ExtendedObservableCollection<IMedia>();

        // Loads the playlists unless the screen was given them.
        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;
                // Any non-empty Playlists skips the fetch, whether or not this is a back
                // navigation, because the isBackNavigation argument is not looked at.
                if (Playlists.Count == 0)
                    await GetVideosAsync();

                IsBusy = false;
                IsLoaded = true;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ShowErrorMessage("Could not load data, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public async Task GetVideosAsync()
        {
            var playlists = await RecipeService.GetAllPlaylists();
            // Null playlists are dropped. If the service returns null, UpdateCollection receives
            // null.
            Playlists.UpdateCollection(playlists?.Where(p => p != null).ToList());
            DistributeMediaFromPlayList(Playlists);
        }

        // Playlist i fills VideoCollection(i+1); lists without a playlist are emptied.
        public void DistributeMediaFromPlayList(ExtendedObservableCollection<IPlaylist> playlists)
        {
            var lists = new[] { VideoCollection1, VideoCollection2, VideoCollection3, VideoCollection4, VideoCollection5, VideoCollection6 };
            for (var i = 0; i < lists.Length; i++)
            {
                // With four playlists, i = 0 to 3 take the Medias of playlists[0] to playlists[3],
                // while i = 4 and 5 get null. A slot whose playlist is null also gets null. A
                // seventh playlist or any later one is never shown.
                var medias = playlists != null && i < playlists.Count ? playlists[i]?.Medias : null;
                // Null media entries are filtered out. A null medias stays null and is passed on
                // to UpdateCollection unchanged.
                lists[i].UpdateCollection(medias?.Where(m => m != null).ToList());
            }
        }

        public override void ClearData()
        {
            Playlists.Clear();
            // Redistributing the now-empty Playlists sends null to each of the six lists.
            DistributeMediaFromPlayList(Playlists);
            IsLoaded = false;
        }

        public override string GetScreenName()
        {
            return "How-to videos";
        }
    }
}

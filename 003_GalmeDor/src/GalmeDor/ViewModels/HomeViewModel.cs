/*
 * LoadData first refreshes the local sections and signals them, makes sure the carousel is
 * fetched, and then loads four server sections side by side, each calling its own Reload action
 * once its lists are filled. Server requests go through Fetch, which turns a failed or null
 * request into an empty list, so one failing section leaves the others filled. Only when all the
 * server lists it checks are empty does the take-over error view show. Categories load separately
 * through LoadCatagories. A sync notification reloads only the local sections and then calls
 * ReloadData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Contracts.Services;
using GalmeDor.Models.Collections;
using GalmeDor.Models.DTO;
using GalmeDor.Services;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.ViewModels
{
    // The home page: the inspirations carousel, the user's saved recipes, recent recipes and collections (from the
    // local database), the editorial lists, the popular categories and the videos. Each section tells the screen
    // through its Reload… action when it is ready; AllLoadFinishedAction follows when every section is.
    public class HomeViewModel : AppViewModelBase
    {
        /// <summary>
        /// Used as the count for every server request and as the limit when trimming the local
        /// lists.
        /// </summary>
        public const int HOME_LIST_MAX = 10;

        private bool _inspirationErrorViewVisible;
        private bool _isTakeOverErrorViewVisible;
        private IInspiration _selectedInspiration;
        private IPlaylist _webinarPlaylist;

        public IRecipeService RecipeService { get; }
        public IGalmeDorService GalmeDorService { get; }

        public HomeViewModel(IRecipeService recipeService, IGalmeDorService galmeDorService)
        {
            RecipeService = recipeService;
            GalmeDorService = galmeDorService;

            // A finished sync of the saved recipes or of the collections refreshes those sections.
            SyncingStatusService.Instance.SubscribeRecipesDisplayHandler(OnSyncedDataReady);
            SyncingStatusService.Instance.SubscribeCollectionsDisplayHandler(OnSyncedDataReady);
        }

        /// <summary>
        /// Invoked after a sync-triggered refresh of the local sections. The other actions fire as
        /// their own sections finish loading.
        /// </summary>
        public Action ReloadData { get; set; }
        public Action ReloadSavedLocalData { get; set; }
        public Action ReloadCollectionOfTheMonth { get; set; }
        public Action ReloadLatestRecipes { get; set; }
        public Action ReloadPopularMemberRecipes { get; set; }
        public Action ReloadPopularRecipes { get; set; }
        public Action ReloadVideos { get; set; }

        /// <summary>
        /// Raised at the end of every LoadData call, whether it succeeded or failed.
        /// </summary>
        public event Action AllLoadFinishedAction;

        public ExtendedObservableCollection<IInspiration> Inspirations { get; } = new ExtendedObservableCollection<IInspiration>();
        public ExtendedObservableCollection<IRecipeSummary> SavedRecipes { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<UserCollectionDVM> UserCollections { get; } = new ExtendedObservableCollection<UserCollectionDVM>();
        public ExtendedObservableCollection<IRecentRecipe> RecentRecipes { get; } = new ExtendedObservableCollection<IRecentRecipe>();
        public ExtendedObservableCollection<IRecipeCollection> CollectionsOfMonth { get; } = new ExtendedObservableCollection<IRecipeCollection>();
        public ExtendedObservableCollection<IRecipeCategory> RecipeCategories { get; } = new ExtendedObservableCollection<IRecipeCategory>();
        public ExtendedObservableCollection<IRecipeSummary> NewRecipes { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<IRecipeSummary> PopularRecipes { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<IRecipeSummary> MemberRecipes { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<IPlaylist> Playlists { get; } = new ExtendedObservableCollection<IPlaylist>();
        public ExtendedObservableCollection<IMedia> RecipeVideos { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> FeatureMedias { get; } = new ExtendedObservableCollection<IMedia>();
        public ExtendedObservableCollection<IMedia> Webinars { get; } = new ExtendedObservableCollection<IMedia>();

        public bool InspirationErrorViewVisible
        {
            get => _inspirationErrorViewVisible;
            set => Set(() => InspirationErrorViewVisible, ref _inspirationErrorViewVisible, value);
        }

        // Nothing could be loaded from the servers.
        public bool IsTakeOverErrorViewVisible
        {
            get => _isTakeOverErrorViewVisible;
            set => Set(() => IsTakeOverErrorViewVisible, ref _isTakeOverErrorViewVisible, value);
        }

        public IInspiration SelectedInspiration
        {
            get => _selectedInspiration;
            set => Set(() => SelectedInspiration, ref _selectedInspiration, value);
        }

        // The masterclasses playlist.
        public IPlaylist WebinarPlaylist
        {
            get => _webinarPlaylist;
            set => Set(() => WebinarPlaylist, ref _webinarPlaylist, value);
        }

        // The selected inspiration as the item its type opens.
        public IRecipeSummary ToReciepeSummary => SelectedInspiration?.ToRecipeSummary();
        public IRecipeCollection ToReciepeCollection => SelectedInspiration?.ToCollection();
        public IMedia ToMedia => SelectedInspiration?.ToMedia();

        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;

                // Loads the local sections first and signals them at once, so they can show before
                // any server request finishes.
                await LoadSavedLocalData();
                ReloadSavedLocalData?.Invoke();

                await LoadCarousel();
                // Request errors are caught inside Fetch, so a failed request does not fault
                // WhenAll, and the other sections still fill.
                await Task.WhenAll(LoadCollectionsAndLatestRecipes(), LoadPopularRecipes(), LoadMemberRecipes(), LoadVideos());

                // The categories, the inspirations and the local sections are not part of this
                // check.
                IsTakeOverErrorViewVisible = CollectionsOfMonth.Count == 0 && NewRecipes.Count == 0 && PopularRecipes.Count == 0
                    && MemberRecipes.Count == 0 && Playlists.Count == 0 && Webinars.Count == 0;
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

            // Sits outside the try, so the event fires after a failure too.
            AllLoadFinishedAction?.Invoke();
        }

        public async Task LoadCatagories(bool isBackNavigation)
        {
            // On back navigation, categories that are already loaded are kept; an empty list is
            // fetched again.
            if (isBackNavigation && RecipeCategories.Count > 0)
                return;

            RecipeCategories.UpdateCollection(await Fetch(() => RecipeService.GetPopularCategories(HOME_LIST_MAX)));
        }

        // Marks the inspiration at index as the selected one.
        public void UpdateInspiration(int index)
        {
            // An out-of-range index does nothing, so an empty Inspirations list is left as it is.
            if (index < 0 || index >= Inspirations.Count)
                return;

            // Leaves exactly one item with Selected set, the one at index, before
            // SelectedInspiration is set to match.
            for (var i = 0; i < Inspirations.Count; i++)
                Inspirations[i].Selected = i == index;
            SelectedInspiration = Inspirations[index];
            Inspirations.NotifyChanged();
        }

        public override void ClearData()
        {
            Inspirations.Clear();
            SavedRecipes.Clear();
            UserCollections.Clear();
            RecentRecipes.Clear();
            CollectionsOfMonth.Clear();
            RecipeCategories.Clear();
            NewRecipes.Clear();
            PopularRecipes.Clear();
            MemberRecipes.Clear();
            Playlists.Clear();
            RecipeVideos.Clear();
            FeatureMedias.Clear();
            Webinars.Clear();
            // With no selection, the next load starts the carousel at its first item.
            SelectedInspiration = null;
            WebinarPlaylist = null;
            InspirationErrorViewVisible = false;
            IsTakeOverErrorViewVisible = false;
            IsLoaded = false;
        }

        public override string GetScreenName()
        {
            return "Home";
        }

        /// <summary>
        /// LoadSavedLocalData logs its own errors, so that awaited step does not throw out of this
        /// async void handler.
        /// </summary>
        private async void OnSyncedDataReady()
        {
            await LoadSavedLocalData();
            ReloadData?.Invoke();
        }

        // The most recently saved recipes, the user's collections and the recently viewed recipes.
        private async Task LoadSavedLocalData()
        {
            try
            {
                var saved = await GalmeDorService.GetSavedRecipesLocal() ?? new List<IRecipeSummary>();
                // Keeps the ten newest by save time: with 15 saved recipes, the 5 oldest are left
                // out.
                SavedRecipes.UpdateCollection(saved.OrderByDescending(r => r.SavedRecipeAdded).Take(HOME_LIST_MAX).ToList());

                // Passes the full saved list, not the ten trimmed above, along with false.
                var collections = await GalmeDorService.GetUserCollectionsLocal(false, saved) ?? new List<IUserCollection>();
                UserCollections.UpdateCollection(collections.Select(c => new UserCollectionDVM(c)).ToList());

                var recent = await GalmeDorService.GetRecentRecipes() ?? new List<IRecentRecipe>();
                // Marks the saved state on every recent recipe before the list is trimmed to ten.
                await GalmeDorService.SetIsSaved(recent);
                RecentRecipes.UpdateCollection(recent.Take(HOME_LIST_MAX).ToList());
            }
            catch (Exception ex)
            {
                // A failure at any step leaves that step and the later local sections unchanged;
                // for example, a failed collections call also skips the recent recipes.
                Logger.Log(ex);
            }
        }

        // The home lists' carousel, fetched once before the sections that read it are loaded side by side.
        private async Task LoadCarousel()
        {
            try
            {
                // A failure is only logged, and the sections below still run.
                await RecipeService.GetCarouselIfNecessary();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        // The inspirations are made from the latest recipes and the collections of the month.
        private async Task LoadCollectionsAndLatestRecipes()
        {
            var collections = await Fetch(() => RecipeService.CollectionOfTheMonth(HOME_LIST_MAX));
            CollectionsOfMonth.UpdateCollection(collections);
            // Signaled before the latest recipes are fetched, so the collections can show first.
            ReloadCollectionOfTheMonth?.Invoke();

            var latest = await Fetch(() => RecipeService.LatestRecipes(HOME_LIST_MAX));
            await MarkSaved(latest);
            NewRecipes.UpdateCollection(latest);

            // The synchronous GetInspirations call is wrapped in a task so that it gets Fetch's
            // null filtering and exception handling.
            var inspirations = await Fetch(() => Task.FromResult(RecipeService.GetInspirations(latest, collections)));
            Inspirations.UpdateCollection(inspirations);
            // Keeps the earlier selection when an item with the same Id and type is still present.
            // Otherwise FindIndex gives -1, which Math.Max turns into 0, the first item.
            var selected = inspirations.FindIndex(i => i.Id == SelectedInspiration?.Id && i.InspirationType == SelectedInspiration?.InspirationType);
            if (inspirations.Count > 0)
                UpdateInspiration(Math.Max(0, selected));
            else
                SelectedInspiration = null;
            InspirationErrorViewVisible = inspirations.Count == 0;
            ReloadLatestRecipes?.Invoke();
        }

        private async Task LoadPopularRecipes()
        {
            var popular = await Fetch(() => RecipeService.PopularRecipes(HOME_LIST_MAX));
            // The saved state is marked before the list is filled, so the first display already
            // shows it.
            await MarkSaved(popular);
            PopularRecipes.UpdateCollection(popular);
            ReloadPopularRecipes?.Invoke();
        }

        private async Task LoadMemberRecipes()
        {
            var members = await Fetch(() => RecipeService.PopularMemberRecipes(HOME_LIST_MAX));
            await MarkSaved(members);
            MemberRecipes.UpdateCollection(members);
            ReloadPopularMemberRecipes?.Invoke();
        }

        // The how-to playlists give the how-to videos and the featured video (the newest one); the first
        // special playlist is the masterclasses.
        private async Task LoadVideos()
        {
            var playlists = await Fetch(() => RecipeService.GetAllPlaylists());
            Playlists.UpdateCollection(playlists);
            // Flattens every playlist's videos in playlist order, skipping playlists without
            // Medias and null entries. RecipeVideos takes the first ten of these.
            var videos = playlists.Where(p => p.Medias != null).SelectMany(p => p.Medias).Where(m => m != null).ToList();
            RecipeVideos.UpdateCollection(videos.Take(HOME_LIST_MAX).ToList());
            // Holds the single video with the latest Pubdate, or nothing when there are no videos.
            FeatureMedias.UpdateCollection(videos.OrderByDescending(m => m.Pubdate).Take(1).ToList());

            var specials = await Fetch(() => RecipeService.GetSpecialPlaylists());
            WebinarPlaylist = specials.FirstOrDefault();
            Webinars.UpdateCollection(WebinarPlaylist?.Medias?.Where(m => m != null).ToList());
            ReloadVideos?.Invoke();
        }

        // The non-null items the request gives, or none when it fails.
        private async Task<List<T>> Fetch<T>(Func<Task<List<T>>> request) where T : class
        {
            try
            {
                // Drops null items, so [a, null, b] gives [a, b]. A null list gives an empty one.
                return (await request())?.Where(i => i != null).ToList() ?? new List<T>();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return new List<T>();
            }
        }

        private async Task MarkSaved(List<IRecipeSummary> recipes)
        {
            try
            {
                // A failure is only logged, and the recipes keep whatever IsSaved values they
                // already had.
                await GalmeDorService.SetIsSaved(recipes);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}

/*
 * Shows a playlist of videos as a header plus a list. The Playlist arrives as JSON under
 * PLAYLIST_KEY and is stored on a PlaylistViewModel taken from the service locator. OnViewCreated
 * loads data when there is no saved state. If the fragment check passes, it sets the toolbar
 * title, builds the header (first media image, name, video count) and binds the RecyclerView to
 * ViewModel.Medias. Three visibility properties switch between the loader, the content and the
 * error layout, and ShowErrorView sets all three together. Try Again reloads through
 * GetWebinarsAsync and populates again. Tapping a row navigates to that media after correcting the
 * position for the header row.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommonServiceLocator;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Driod.Helpers;
using GalmeDor.NewModels;
using GalmeDor.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace GalmeDor.Droid.Views
{
    public class PlaylistView : FragmentBase
    {
        /// <summary>
        /// The list has a header row at adapter position 0. Click positions are therefore shifted
        /// down by one, and the span lookup is told the header exists.
        /// </summary>
        private readonly bool AddHeaderViewToRecycler = true;

        public const String PLAYLIST_KEY = "Playlist";

        private View _view;

        public override string DefaultPageTitle => "";

        public override string Key => "PlaylistView";

        public override string SelectedTabKey => "home";

        private PlaylistViewModel ViewModel { get; set; }

        public bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HasOptionsMenu = true;
            ViewModel = ServiceLocator.Current.GetInstance<PlaylistViewModel>();
            UserDialogsHelper.Instance.Bind(ViewModel);
            var args = Arguments;
            // The Playlist is assigned only when the key exists, so a bare NewInstance leaves
            // ViewModel.Playlist as the view model has it.
            if (args != null && args.ContainsKey(PLAYLIST_KEY))
                ViewModel.Playlist = JsonConvert.DeserializeObject<Playlist>(args.GetString(PLAYLIST_KEY));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.FragmentUserCollection, container, false);
            return _view;
        }

        /// <summary>
        /// Because the method is async void, the lifecycle call returns at the first await and the
        /// rest runs later. Exceptions thrown after the try block are not caught here.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            try
            {
                // Data loads only on first creation. When the fragment is recreated with saved
                // state, the view model's current data is used as it is.
                if (savedInstanceState == null)
                    await ViewModel.LoadData(IsBackNavigation);

                // Returning here also skips wiring Try Again and sending the analytics view.
                if (!CheckFragmentSafe())
                    return;

                if (ViewModel.Playlist != null)
                {
                    SetToolbarTitle(ViewModel.Playlist.Name);
                    PopulateCollectionDetails(view, ViewModel.Playlist);
                    if (ViewModel.Playlist.Url != null)
                        ShareLinkReadyUpdateMenu();
                }
                else
                    ShowErrorView(true); // no playlist came (as the retry's PopulateCollectionDetails shows it)
            }
            catch (Exception)
            {
                // Any exception from loading or populating shows the error view. Execution then
                // goes on to wire Try Again, so the user can retry.
                ShowErrorView(true);
            }

            // set TryAgain textview
            var tryAgainButton = view.FindViewById<Button>(Resource.Id.tryAgainButtonHome);
            // Offline taps do nothing. The error view is hidden and the loader shown before the
            // await, so progress is visible. On success, ShowErrorView(false) shows the content
            // and hides the loader, and then the list is rebuilt. Any exception returns to the
            // error view.
            tryAgainButton.Click += async (s, e) =>
            {
                if (IsConnected)
                {
                    try
                    {
                        HomeTakeOverErrorViewVisible = false;
                        LoaderBlockVisible = true;
                        await ViewModel.GetWebinarsAsync();
                        ShowErrorView(false);
                        PopulateCollectionDetails(_view,ViewModel.Playlist);
                    }
                    catch
                    {
                        ShowErrorView(true);
                    }
                }
            };

            // Sent on every view creation that passes the fragment check, including recreations
            // with saved state.
            AnalyticsHelper.SendView(ViewModel.GetScreenName());
        }

        public override void ShareMenuItemSelected()
        {
            if (ViewModel.Playlist?.Url != null)
                Sharing.ShowShareSheet(this, ViewModel.Playlist);
        }

        /// <summary>
        /// Inflates a new header and rebinds the RecyclerView on each call, so it can run again
        /// after a retry. A null view returns at once. An exception anywhere, including a header
        /// that failed to inflate, ends in the error view.
        /// </summary>
        private void PopulateCollectionDetails(View view, IPlaylist playlist)
        {
            if (view == null)
                return;

            try
            {
                var headerView = Inflater?.Inflate(Resource.Layout.HeaderViewUserCollection, null);
                var headerImage = headerView.FindViewById<ImageView>(Resource.Id.RecipeImageUserCollection);
                // The header image is the first media's image. An empty playlist passes a null
                // URL.
                UIHelper.LoadImage(headerImage, playlist.Medias.FirstOrDefault()?.ImageUrl, 400);
                var headerName = headerView.FindViewById<TextView>(Resource.Id.CollectionNameUserCollection);
                if (headerName != null)
                    headerName.Text = playlist.Name;

                var headerTotalRecipe = headerView.FindViewById<TextView>(Resource.Id.TotalRecipeUserCollection);
                if (headerTotalRecipe != null)
                {
                    // For example, 3 gives "3 VIDEOS", 1 gives "1 VIDEO" and 0 gives "NO VIDEO".
                    // This count comes from playlist.Medias, while the list and the empty check
                    // use ViewModel.Medias.
                    var totalRecipe = playlist.Medias.Count;
                    if (totalRecipe > 1)
                        headerTotalRecipe.Text = totalRecipe + " VIDEOS";
                    else if (totalRecipe == 1)
                        headerTotalRecipe.Text = totalRecipe + " VIDEO";
                    else
                        headerTotalRecipe.Text = "NO VIDEO";
                }

                // These are the same views that LoaderBlockVisible and MainContentViewVisible
                // switch, set here directly.
                var centerBlockLoader = view.FindViewById<LinearLayout>(Resource.Id.UserCollectionCenterBlockLoader);
                if (centerBlockLoader != null)
                    centerBlockLoader.Visibility = ViewStates.Gone;
                var blueLine = view.FindViewById<LinearLayout>(Resource.Id.UserCollectionBlueLine);
                if (blueLine != null)
                    blueLine.Visibility = ViewStates.Visible;

                var rvMedias = view.FindViewById<RecyclerView>(Resource.Id.recipeListUserCollection);
                // A width above 480 gives two columns, otherwise one; for example, 600 gives 2 and
                // 400 gives 1. The empty list tells the span lookup there are no full-span advert
                // positions.
                var isTablet = DeviceHelper.DeviceWidth > 480;
                var isSmallTablet = DeviceHelper.DeviceWidth > 480 &&
                                    DeviceHelper.DeviceWidth <= 620;
                var spanCount = isTablet ? 2 : 1;
                var layoutManager = new GridLayoutManager(Activity, spanCount, LinearLayoutManager.Vertical, false);
                layoutManager.SetSpanSizeLookup(
                    new AdvertSpanSizeLookup(new List<int>(), spanCount, AddHeaderViewToRecycler));
                rvMedias.SetLayoutManager(layoutManager);

                var bindingHelper = new BindingHelper();
                // The same 480 threshold adds a left margin offset of 10.
                if (DeviceHelper.DeviceWidth > 480)
                    bindingHelper.LeftMarginOffsetDp = 10;
                bindingHelper.BindCompactListCollectionWithAds(ViewModel.Medias, rvMedias,
                    Resource.Layout.CellCompactListItemPlaylistView, new List<int>(),
                    OnCollectionRecipeItemClick, headerView);
                // Runs after binding, so the empty state reflects the ViewModel.Medias now bound.
                ShowMessageNoContent(view);
            }
            catch (Exception)
            {
                ShowErrorView(true);
            }
        }

        public static PlaylistView NewInstance()
        {
            return new PlaylistView {Arguments = new Bundle()};
        }

        /// <summary>
        /// The two conditions are complementary. No media shows the no-items layout, and one or
        /// more shows the main content.
        /// </summary>
        private void ShowMessageNoContent(View view)
        {
            var listNoItems = view.FindViewById<LinearLayout>(Resource.Id.noRecipeViewUserCollection);
            var contentMainView = view.FindViewById<LinearLayout>(Resource.Id.MainContentUserCollection);
            listNoItems.Visibility =
                ViewModel.Medias.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            contentMainView.Visibility =
                ViewModel.Medias.Count >= 1 ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OnCollectionRecipeItemClick(object sender, int index)
        {
            // The header occupies adapter position 0. For example, tapping position 3 gives index
            // 2, the third media, and analytics receives 3 as a one-based position.
            if (AddHeaderViewToRecycler) index = index - 1;
            if (index < ViewModel.Medias.Count)
            {
                var media = ViewModel.Medias[index];
                NavigationHelper.Navigate(media);
                AnalyticsHelper.SendWebinarScreenEvents("Watch Now", media.Name,
                    index + 1, ViewModel.GetScreenName());
            }
        }

        #region Show views visibility

        /// <summary>
        /// The loader is always hidden here, while content and error are set to opposite states.
        /// </summary>
        private void ShowErrorView(bool show)
        {
            MainContentViewVisible = !show;
            LoaderBlockVisible = false;
            HomeTakeOverErrorViewVisible = show;
        }

        /// <summary>
        /// Visibility of the main content is tracked through the UserCollectionBlueLine layout, the
        /// same view that PopulateCollectionDetails shows.
        /// </summary>
        private bool MainContentViewVisible
        {
            get
            {
                if (_view == null)
                    return false;
                var mainView = _view.FindViewById<LinearLayout>(Resource.Id.UserCollectionBlueLine);
                return mainView.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    var mainView = _view.FindViewById<LinearLayout>(Resource.Id.UserCollectionBlueLine);
                    mainView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Maps the center loader block's visibility to a bool. Try Again sets it true before the
        /// await, and ShowErrorView always clears it.
        /// </summary>
        private bool LoaderBlockVisible
        {
            get
            {
                if (_view == null)
                    return false;
                var loaderBlock = _view.FindViewById<LinearLayout>(Resource.Id.UserCollectionCenterBlockLoader);
                return loaderBlock.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    var loaderBlock = _view.FindViewById<LinearLayout>(Resource.Id.UserCollectionCenterBlockLoader);
                    loaderBlock.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Maps the take-over error layout's visibility to a bool. It returns false, and the setter
        /// does nothing, until _view is inflated.
        /// </summary>
        private bool HomeTakeOverErrorViewVisible
        {
            get
            {
                if (_view == null)
                    return false;

                return _view.FindViewById<LinearLayout>(Resource.Id.HomeTakeOverErrorView).Visibility ==
                       ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                    _view.FindViewById<LinearLayout>(Resource.Id.HomeTakeOverErrorView).Visibility = value
                        ? ViewStates.Visible
                        : ViewStates.Gone;
            }
        }

        #endregion
    }
}

/*
 * An Android fragment that shows video playlists as a header card plus up to six grid sections.
 * OnCreate resolves the view model and can seed its playlists from JSON passed in the fragment
 * arguments; OnViewCreated then loads data and calls PopulateCollectionDetails, which fills the
 * header, binds six RecyclerViews to VideoCollection1 through VideoCollection6, and sets section
 * visibility and labels. Section N is paired with Playlists[N-1] for its label and for the
 * analytics sent from its click handler. The loader, content and error panels are toggled through
 * three properties that look up views under the cached root _view, and a retry button reloads and
 * repopulates the screen.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using GalmeDor.Contracts.Models;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Models.Collections;
using GalmeDor.ViewModels;
using Xamarin.Essentials;
using GalmeDor.Contracts.NewModels.JWPlayer;
using System.Linq;
using Newtonsoft.Json;
using GalmeDor.Driod.Helpers;
using GalmeDor.NewModels;
using CommonServiceLocator;

namespace GalmeDor.Droid.Views
{
    public class VideosView : FragmentBase
    {
        /// <summary>
        /// Argument key whose value is a JSON array of Playlist objects, read in OnCreate.
        /// </summary>
        public const string PLAYLISTS_KEY = "Playlists";
        /// <summary>
        /// Root view from OnCreateView, kept so the retry handler and the visibility properties can
        /// reach child views; null before inflation.
        /// </summary>
        private View _view;
        /// <summary>
        /// Read by the span lookup and by OnCollectionRecipeItemClick; when true, list positions
        /// are shifted by one to account for a header row.
        /// </summary>
        private readonly bool AddHeaderViewToRecycler;

        /// <inheritdoc />
        public override string DefaultPageTitle => "";

        /// <inheritdoc />
        public override string Key => "VideosView";

        /// <inheritdoc />
        public override string SelectedTabKey => "home";

        /// <summary>
        /// Is connected to.
        /// </summary>
        public bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        private VideosViewModel ViewModel { get; set; }

        /// <inheritdoc />
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HasOptionsMenu = true;
            // The view model must exist before Bind and before OnViewCreated reads it, so it is
            // resolved here rather than lazily.
            ViewModel = ServiceLocator.Current.GetInstance<VideosViewModel>();
            UserDialogsHelper.Instance.Bind(ViewModel);

            // NewInstance supplies an empty bundle, so this branch runs only when a caller has
            // added PLAYLISTS_KEY before the fragment is created.
            if (Arguments is Bundle b && b.ContainsKey(PLAYLISTS_KEY))
            {
                // Deserialized as the concrete Playlist type because Newtonsoft cannot instantiate
                // an interface without a converter; the Select then upcasts each item to IPlaylist
                // to match the collection's element type.
                ExtendedObservableCollection<Playlist> playlists = JsonConvert.DeserializeObject<ExtendedObservableCollection<Playlist>>(b.GetString(PLAYLISTS_KEY));
                ViewModel.Playlists.UpdateCollection(playlists.Select<Playlist, IPlaylist>(p=>p).ToList());
                // Runs after UpdateCollection so that it works from the playlists just stored.
                ViewModel.DistributeMediaFromPlayList(ViewModel.Playlists);
            }
            AnalyticsHelper.SendView(ViewModel.GetScreenName());
        }

        /// <summary>
        /// Returns the input list when it has at least one item, otherwise a fresh empty list, so a
        /// null input yields an empty list rather than null.
        /// </summary>
        private List<IMedia> GetMedias(List<IMedia> medias)
        {
            if (medias != null && medias.Any())
            {
                return medias;
            }
            return new List<IMedia>();
        }

        /// <inheritdoc />
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment host attaches the returned view itself.
            _view = inflater.Inflate(Resource.Layout.VideosView, container, false);
            return _view;
        }

        /// <inheritdoc />
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Data is loaded only on first creation; when state is being restored the view model's
            // existing data is used as is.
            if (savedInstanceState == null)
            {
                await ViewModel.LoadData(IsBackNavigation);
            }

            // Checked after the await because loading can finish after the fragment has left its
            // host, and the UI must not be touched then.
            if (!CheckFragmentSafe())
            {
                return;
            }

            if (ViewModel.Playlists != null)
            {
                SetToolbarTitle("How-to videos");
                PopulateCollectionDetails(view, ViewModel.Playlists);
            }

            Button retryButton = view.FindViewById<Button>(Resource.Id.btnErrorRetry);
            // When offline a tap does nothing. Otherwise the error panel is hidden and the loader
            // shown; on success ShowErrorView(false) hides the loader and shows content before
            // repopulating, and any exception brings the error panel back.
            retryButton.Click += async (s, e) =>
            {
                if (IsConnected)
                {
                    try
                    {
                        HomeTakeOverErrorViewVisible = false;
                        LoaderBlockVisible = true;
                        await ViewModel.GetVideosAsync();
                        ShowErrorView(false);
                        PopulateCollectionDetails(_view, ViewModel.Playlists);
                    }
                    catch (Exception)
                    {
                        ShowErrorView(true);
                    }
                }
            };
        }

        /// <summary>
        /// Any exception thrown while filling the views, including a null collection or a missing
        /// view, is caught at the end and turns into the error panel.
        /// </summary>
        private void PopulateCollectionDetails(View view, ExtendedObservableCollection<IPlaylist> playlists)
        {
            if (view == null)
            {
                return;
            }

            try
            {
                // The header thumbnail is the first media of the first playlist; the
                // null-conditionals give a null URL when there are no playlists or the first has
                // no media.
                UIHelper.LoadImage(view.FindViewById<ImageView>(Resource.Id.ivVideoThumbnail), playlists.FirstOrDefault()?.Medias.FirstOrDefault()?.ImageUrl, 400);

                TextView titleTextView = view.FindViewById<TextView>(Resource.Id.tvVideoTitle);
                if (titleTextView != null)
                {
                    titleTextView.Text = "How-to videos";
                }

                TextView countTextView = view.FindViewById<TextView>(Resource.Id.tvVideoCount);
                if (countTextView != null)
                {
                    // Counts media across every playlist, e.g. playlists holding 3 and 2 items
                    // give "5 Videos", a single item gives "1 Video", and none gives "NO Videos".
                    int count = playlists.SelectMany(x => x.Medias).ToList().Count;
                    if (count > 1)
                    {
                        countTextView.Text = count.ToString() + " Videos";
                    }
                    else
                    if (count == 1)
                    {
                        countTextView.Text = count.ToString() + " Video";
                    }
                    else
                    {
                        countTextView.Text = "NO Videos";
                    }
                }

                LinearLayout progressLayout = view.FindViewById<LinearLayout>(Resource.Id.llLoader);
                if (progressLayout != null)
                {
                    progressLayout.Visibility = ViewStates.Gone;
                }
                LinearLayout videoListLayout = view.FindViewById<LinearLayout>(Resource.Id.llVideoList);
                if (videoListLayout != null)
                {
                    videoListLayout.Visibility = ViewStates.Visible;
                }

                // A width above 480 selects a three-column grid, anything else two columns.
                bool isTablet = DeviceHelper.DeviceWidth > 480;
                GridLayoutManager layoutManager = new GridLayoutManager(Activity, isTablet ? 3 : 2, GridLayoutManager.Vertical, false);
                // Only the first grid gets this span lookup, with an empty list of ad positions.
                layoutManager.SetSpanSizeLookup(new AdvertSpanSizeLookup(new List<int>(), isTablet ? 3 : 2, AddHeaderViewToRecycler));

                BindingHelper adapterBindings = new BindingHelper();
                // Wider devices get a 10dp left margin offset on bound items.
                if (DeviceHelper.DeviceWidth > 480)
                {
                    adapterBindings.LeftMarginOffsetDp = 10;
                }

                // Each RecyclerView gets its own GridLayoutManager because a layout manager can be
                // attached to only one RecyclerView at a time.
                RecyclerView recyclerView1 = view.FindViewById<RecyclerView>(Resource.Id.rvVideoList1);
                recyclerView1.SetLayoutManager(layoutManager);
                // Every section binds with an empty ad-position list; the click handler passed
                // here decides which playlist is reported for analytics.
                adapterBindings.BindCompactListCollectionWithAds(ViewModel.VideoCollection1, recyclerView1, Resource.Layout.VideoRecipeListItem, new List<int>(), OnCollection1ItemClick);

                RecyclerView recyclerView2 = view.FindViewById<RecyclerView>(Resource.Id.rvVideoList2);
                recyclerView2.SetLayoutManager(new GridLayoutManager(Activity, isTablet ? 3 : 2, GridLayoutManager.Vertical, false));
                adapterBindings.BindCompactListCollectionWithAds(ViewModel.VideoCollection2, recyclerView2, Resource.Layout.VideoRecipeListItem, new List<int>(), OnCollection2ItemClick);

                RecyclerView recyclerView3 = view.FindViewById<RecyclerView>(Resource.Id.rvVideoList3);
                recyclerView3.SetLayoutManager(new GridLayoutManager(Activity, isTablet ? 3 : 2, GridLayoutManager.Vertical, false));
                adapterBindings.BindCompactListCollectionWithAds(ViewModel.VideoCollection3, recyclerView3, Resource.Layout.VideoRecipeListItem, new List<int>(), OnCollection3ItemClick);

                RecyclerView recyclerView4 = view.FindViewById<RecyclerView>(Resource.Id.rvVideoList4);
                recyclerView4.SetLayoutManager(new GridLayoutManager(Activity, isTablet ? 3 : 2, GridLayoutManager.Vertical, false));
                adapterBindings.BindCompactListCollectionWithAds(ViewModel.VideoCollection4, recyclerView4, Resource.Layout.VideoRecipeListItem, new List<int>(), OnCollection4ItemClick);

                RecyclerView recyclerView5 = view.FindViewById<RecyclerView>(Resource.Id.rvVideoList5);
                recyclerView5.SetLayoutManager(new GridLayoutManager(Activity, isTablet ? 3 : 2, GridLayoutManager.Vertical, false));
                adapterBindings.BindCompactListCollectionWithAds(ViewModel.VideoCollection5, recyclerView5, Resource.Layout.VideoRecipeListItem, new List<int>(), OnCollection5ItemClick);

                RecyclerView recyclerView6 = view.FindViewById<RecyclerView>(Resource.Id.rvVideoList6);
                recyclerView6.SetLayoutManager(new GridLayoutManager(Activity, isTablet ? 3 : 2, GridLayoutManager.Vertical, false));
                adapterBindings.BindCompactListCollectionWithAds(ViewModel.VideoCollection6, recyclerView6, Resource.Layout.VideoRecipeListItem, new List<int>(), OnCollection6ItemClick);

                // ShowMessageNoContent runs first so the whole content area is set before
                // CheckCollectionsVisibility hides empty sections and UpdateLabel names the rest.
                ShowMessageNoContent(view);

                CheckCollectionsVisibility(view);

                UpdateLabel(view);

            }
            catch (Exception)
            {
                ShowErrorView(true);
            }
        }

        /// <summary>
        /// Playlist at position n labels section n+1. A null entry leaves its label untouched but
        /// still advances the counter, so later playlists keep their positions; entries past the
        /// sixth are ignored, and a null or empty name shows "Videos".
        /// </summary>
        private void UpdateLabel(View view)
        {
            int number = 0;
            if (ViewModel.Playlists != null && ViewModel.Playlists.Any())
            {
                foreach (var plalist in ViewModel.Playlists)
                {
                    if (plalist != null)
                    {
                        switch (number)
                        {
                            case 0:
                                view.FindViewById<TextView>(Resource.Id.collection1_tag).Text = string.IsNullOrEmpty(plalist?.Name) ? "Videos" : plalist?.Name;
                                break;
                            case 1:
                                view.FindViewById<TextView>(Resource.Id.collection2_tag).Text = string.IsNullOrEmpty(plalist?.Name) ? "Videos" : plalist?.Name;
                                break;
                            case 2:
                                view.FindViewById<TextView>(Resource.Id.collection3_tag).Text = string.IsNullOrEmpty(plalist?.Name) ? "Videos" : plalist?.Name;
                                break;
                            case 3:
                                view.FindViewById<TextView>(Resource.Id.collection4_tag).Text = string.IsNullOrEmpty(plalist?.Name) ? "Videos" : plalist?.Name;
                                break;
                            case 4:
                                view.FindViewById<TextView>(Resource.Id.collection5_tag).Text = string.IsNullOrEmpty(plalist?.Name) ? "Videos" : plalist?.Name;
                                break;
                            case 5:
                                view.FindViewById<TextView>(Resource.Id.collection6_tag).Text = string.IsNullOrEmpty(plalist?.Name) ? "Videos" : plalist?.Name;
                                break;
                            default:
                                break;
                        }
                    }
                    number++;
                }
            }
        }

        /// <summary>
        /// index is the position within VideoCollection1; analytics receives the first playlist's
        /// name and a 1-based position, e.g. index 0 is reported as 1. Playlists must hold at least
        /// one entry or the lookup throws.
        /// </summary>
        private void OnCollection1ItemClick(object sender, int index)
        {
            IMedia media = ViewModel.VideoCollection1[index];

            NavigationHelper.Navigate(media);
            AnalyticsHelper.SendVideoScreenEvents(ViewModel.Playlists[0].Name, media.Name, index + 1, ViewModel.GetScreenName());
        }

        /// <summary>
        /// Same as the first handler, paired with VideoCollection2 and Playlists[1].
        /// </summary>
        private void OnCollection2ItemClick(object sender, int index)
        {
            IMedia media = ViewModel.VideoCollection2[index];

            NavigationHelper.Navigate(media);
            AnalyticsHelper.SendVideoScreenEvents(ViewModel.Playlists[1].Name, media.Name, index + 1, ViewModel.GetScreenName());
        }

        /// <summary>
        /// Paired with VideoCollection3 and Playlists[2].
        /// </summary>
        private void OnCollection3ItemClick(object sender, int index)
        {
            IMedia media = ViewModel.VideoCollection3[index];

            NavigationHelper.Navigate(media);
            AnalyticsHelper.SendVideoScreenEvents(ViewModel.Playlists[2].Name, media.Name, index + 1, ViewModel.GetScreenName());
        }

        /// <summary>
        /// Paired with VideoCollection4 and Playlists[3].
        /// </summary>
        private void OnCollection4ItemClick(object sender, int index)
        {
            IMedia media = ViewModel.VideoCollection4[index];

            NavigationHelper.Navigate(media);
            AnalyticsHelper.SendVideoScreenEvents(ViewModel.Playlists[3].Name, media.Name, index + 1, ViewModel.GetScreenName());
        }
        /// <summary>
        /// Paired with VideoCollection5 and Playlists[4].
        /// </summary>
        private void OnCollection5ItemClick(object sender, int index)
        {
            IMedia media = ViewModel.VideoCollection5[index];

            NavigationHelper.Navigate(media);
            AnalyticsHelper.SendVideoScreenEvents(ViewModel.Playlists[4].Name, media.Name, index + 1, ViewModel.GetScreenName());
        }
        /// <summary>
        /// Paired with VideoCollection6 and Playlists[5].
        /// </summary>
        private void OnCollection6ItemClick(object sender, int index)
        {
            IMedia media = ViewModel.VideoCollection6[index];

            NavigationHelper.Navigate(media);
            AnalyticsHelper.SendVideoScreenEvents(ViewModel.Playlists[5].Name, media.Name, index + 1, ViewModel.GetScreenName());
        }

        /// <summary>
        /// A section is hidden when its collection is null or empty and shown otherwise; the six
        /// layout ids must exist or the lookup throws.
        /// </summary>
        private void CheckCollectionsVisibility(View view)
        {
            view.FindViewById<LinearLayout>(Resource.Id.collection1).Visibility = (ViewModel.VideoCollection1 == null || ViewModel.VideoCollection1.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.collection2).Visibility = (ViewModel.VideoCollection2 == null || ViewModel.VideoCollection2.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.collection3).Visibility = (ViewModel.VideoCollection3 == null || ViewModel.VideoCollection3.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.collection4).Visibility = (ViewModel.VideoCollection4 == null || ViewModel.VideoCollection4.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.collection5).Visibility = (ViewModel.VideoCollection5 == null || ViewModel.VideoCollection5.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.collection6).Visibility = (ViewModel.VideoCollection6 == null || ViewModel.VideoCollection6.Count == 0) ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Gives the fragment an empty argument bundle so callers can add PLAYLISTS_KEY before it
        /// is shown.
        /// </summary>
        public static VideosView NewInstance()
        {
            return new VideosView()
            {
                Arguments = new Bundle()
            };
        }

        /// <summary>
        /// Exactly one of the two panels is visible: no playlists shows the empty message, one or
        /// more shows the content.
        /// </summary>
        private void ShowMessageNoContent(View view)
        {
            LinearLayout noVideosView = view.FindViewById<LinearLayout>(Resource.Id.llNoVideosView);
            LinearLayout mainContentView = view.FindViewById<LinearLayout>(Resource.Id.llContents);
            noVideosView.Visibility = ViewModel.Playlists.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            mainContentView.Visibility = ViewModel.Playlists.Count >= 1 ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Navigates to the playlist at the tapped position, first subtracting one when a header
        /// row is present; positions at or past the playlist count are ignored.
        /// </summary>
        private void OnCollectionRecipeItemClick(object sender, int index)
        {
            if (AddHeaderViewToRecycler)
            {
                index -= 1;
            }

            if (index < ViewModel.Playlists.Count)
            {
                NavigationHelper.Navigate(ViewModel.Playlists[index]);
            }
        }

        /// <summary>
        /// The loader is hidden in both cases, while content and error panels are set to opposite
        /// states.
        /// </summary>
        private void ShowErrorView(bool show)
        {
            MainContentViewVisible = !show;
            LoaderBlockVisible = false;
            HomeTakeOverErrorViewVisible = show;
        }

        /// <summary>
        /// Getter returns false when _view is null, because the null-conditional result never
        /// equals Visible; the setter does nothing then.
        /// </summary>
        private bool MainContentViewVisible
        {
            get => _view?.FindViewById<LinearLayout>(Resource.Id.llContents).Visibility == ViewStates.Visible;
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.llContents).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Same pattern as MainContentViewVisible, applied to the loader layout.
        /// </summary>
        private bool LoaderBlockVisible
        {
            get => _view?.FindViewById<LinearLayout>(Resource.Id.llLoader).Visibility == ViewStates.Visible;
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.llLoader).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Same pattern, applied to the generic error panel that holds the retry button.
        /// </summary>
        private bool HomeTakeOverErrorViewVisible
        {
            get => _view?.FindViewById<LinearLayout>(Resource.Id.llNoGenericErrorView).Visibility == ViewStates.Visible;
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.llNoGenericErrorView).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
    }
}

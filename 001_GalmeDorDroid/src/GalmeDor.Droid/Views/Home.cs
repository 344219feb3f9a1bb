/*
 * Builds and runs the home tab fragment. It inflates one layout, fills many horizontal card lists
 * from a HomeViewModel resolved through the service locator, and switches each section between its
 * content box and an error view. OnCreate installs the reload callbacks that the view model calls
 * as data arrives. OnViewCreated then wires clicks, awaits the first load, fills every list, and
 * fetches a maintenance notice or a server notice. Reloads and the AllLoadFinishedAction event
 * redraw sections through the shared _view field, and item taps navigate and send analytics.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using IMedia = GalmeDor.Contracts.NewModels.JWPlayer.IMedia;

namespace GalmeDor.Droid.Views
{

    /// <summary>
    /// Fragment for the home tab. Every view lookup goes through _view, so the populate and
    /// visibility helpers only work after OnCreateView has stored the inflated layout. Each
    /// Show*ErrorView helper pairs a content box with its error view, so when _view is set one of
    /// the two is Visible and the other is Gone.
    /// </summary>
    public class Home : FragmentBase
    {
        /// <summary>
        /// Created in PopulateCollections together with _inspirationSmoothScroller.
        /// OnInspirationsItemClick checks it for null before scrolling, so a tap before the lists
        /// are filled does not scroll.
        /// </summary>
        private GridLayoutManager _inspirationLayoutManager;
        /// <summary>
        /// Reused on each inspiration tap. Its target position is set to the tapped index before it
        /// is handed to the layout manager.
        /// </summary>
        private InspirationSmoothScroller _inspirationSmoothScroller;
        /// <summary>
        /// Root of the inflated home layout, assigned in OnCreateView and again in OnViewCreated.
        /// The visibility property setters do nothing while it is null. The populate methods and
        /// the reload callbacks use it directly.
        /// </summary>
        View _view = null;
        /// <summary>
        /// Adapters returned by the binding helper. Each populate call overwrites its field with
        /// the adapter for the list it just bound.
        /// </summary>
        private ObservableRecyclerAdapter<ViewModels.Data.UserCollectionDVM, CachingViewHolder> _myCollectionAdapter = null;
        private AdvertObservableRecyclerAdapter<IRecipeSummary, CachingViewHolder> _savedRecipesAdapter = null;
        private AdvertObservableRecyclerAdapter<IRecipeCollection, CachingViewHolder> _collectionsOfMonthAdapter = null;
        private AdvertObservableRecyclerAdapter<IRecipeSummary, CachingViewHolder> _newRecipesAdapter = null;
        private AdvertObservableRecyclerAdapter<IRecipeSummary, CachingViewHolder> _popularRecipesAdapter = null;
        private AdvertObservableRecyclerAdapter<IRecipeSummary, CachingViewHolder> _memberRecipesAdapter = null;
        /// <summary>
        /// Channel, Key and SelectedTabKey all return "home". The default page title is empty, and
        /// OnViewCreated turns on the toolbar logo.
        /// </summary>
        protected override string Channel => "home";
        public override string DefaultPageTitle => "";
        public override string Key => "home";
        public override string SelectedTabKey => "home";

        /// <summary>
        /// Resolved once in OnCreate. Every callback, click handler and error-view decision reads
        /// its lists and flags from this instance.
        /// </summary>
        private HomeViewModel ViewModel { get; set; }

        /// <summary>
        /// Resolves the service from SimpleIoc on every access, so a read made after a sync gets
        /// whatever config the service holds at that moment.
        /// </summary>
        private IMaintenanceConfig MaintenanceConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig;

        private IServerMessageConfig ServerMessageConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().ServerMessageConfig;

        /// <summary>
        /// True only when the device width is strictly above 600, so a width of exactly 600 does
        /// not count as a tablet.
        /// </summary>
        public static bool IsTabletView => DeviceHelper.DeviceWidth > 600;

        /// <summary>
        /// Runs before the view exists. It hides the back button, resolves the view model, binds
        /// dialogs to it, and assigns the reload callbacks. The callbacks are plain assignments,
        /// not event subscriptions, so the Home instance whose OnCreate ran last owns them. Each
        /// callback that draws goes to the UI thread through Activity and is dropped when the
        /// fragment has no activity.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HideToolbarBackButton();
            ViewModel = ServiceLocator.Current.GetInstance<HomeViewModel>();
            UserDialogsHelper.Instance.Bind(ViewModel);
            // Removing the handler before adding it keeps SavedRecipeStatusUpdated registered only
            // once if OnCreate runs again on this instance. The handler also removes itself after
            // its first call.
            SyncingStatusService.Instance.UnsubscribeRecipesHandler(SavedRecipeStatusUpdated);
            SyncingStatusService.Instance.SubscribeRecipesHandler(SavedRecipeStatusUpdated);

            // Runs after a load: it hides the saved-recipes spinner. The saved-recipes and
            // collections sections stay visible only when their lists hold at least one item. For
            // example, 0 saved recipes and 2 collections leaves only the My Collections section
            // showing.
            ViewModel.ReloadData = () =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    _view.FindViewById<ProgressBar>(Resource.Id.UserSavedRecipesProgressBar).Visibility = ViewStates.Gone;
                    _view.FindViewById<LinearLayout>(Resource.Id.YourSavedRecipesLayout).Visibility = ViewModel.SavedRecipes.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
                    _view.FindViewById<LinearLayout>(Resource.Id.MyCollectionsLayout).Visibility = ViewModel.UserCollections.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
                });
            };
            // Applies the same spinner and section rules as ReloadData.
            ViewModel.ReloadSavedLocalData = () =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    _view.FindViewById<ProgressBar>(Resource.Id.UserSavedRecipesProgressBar).Visibility = ViewStates.Gone;
                    _view.FindViewById<LinearLayout>(Resource.Id.YourSavedRecipesLayout).Visibility = ViewModel.SavedRecipes.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
                    _view.FindViewById<LinearLayout>(Resource.Id.MyCollectionsLayout).Visibility = ViewModel.UserCollections.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
                });
            };
            // Rebinds the collection-of-the-month list with hideProgressBar set to true. That
            // setting also hides its spinner and chooses between the list and the error view.
            ViewModel.ReloadCollectionOfTheMonth = () =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    PopulateCollectionsOfMonth(true);
                });
            };

            // Rebinds the latest-recipes list, then redraws the inspiration header so it matches
            // SelectedInspiration after the reload.
            ViewModel.ReloadLatestRecipes = () =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    PopulateNewRecipes(true);
                    UpdateSelectedInspiration();
                });
            };

            ViewModel.ReloadPopularMemberRecipes = () =>
            {
            };


            // Rebinds popular recipes with hideProgressBar set to true, which then chooses between
            // their list and the error view.
            ViewModel.ReloadPopularRecipes = () =>
            {
                Activity?.RunOnUiThread(() =>
                {
                    PopulatePopularRecipes(true);
                });
            };

            // Calls RefreshVideoLists directly on the thread that raises the callback rather than
            // through RunOnUiThread. RefreshVideoLists returns at once when _view is null.
            ViewModel.ReloadVideos = () =>
            {
                RefreshVideoLists();
            };
        }

        /// <summary>
        /// Recomputes the error state of the inspiration, collection-of-the-month, popular-category
        /// and popular-recipe sections, treating a null list like an empty one. The take-over flag
        /// is applied last, so a full-page error hides the main content whatever the section
        /// results were. Video sections are decided separately in RefreshVideoLists.
        /// </summary>
        private void ViewModel_AllLoadFinishedAction()
        {
            Activity?.RunOnUiThread(() =>
            {
                bool inspirationVisible= ViewModel.InspirationErrorViewVisible;
                ShowInpirationErrorView(inspirationVisible);

                bool isShowCollectionErrorView = ViewModel.CollectionsOfMonth == null || ViewModel.CollectionsOfMonth.Count == 0;
                ShowCollectionOFTheMonthErrorView(isShowCollectionErrorView);

                bool isShowPopularCategoriesErrorView = ViewModel.RecipeCategories == null || ViewModel.RecipeCategories.Count == 0;
                ShowPopularCategoriesErrorView(isShowPopularCategoriesErrorView);

                bool isShowPopularRecipesErrorView = ViewModel.PopularRecipes == null || ViewModel.PopularRecipes.Count == 0;
                ShowPopularRecipesErrorView(isShowPopularRecipesErrorView);

                ShowTakeOverErrorView();
            });
        }

        /// <summary>
        /// Reacts only to the first sync status report. It unsubscribes itself, then makes the
        /// saved-recipes section visible; both arguments are ignored, so every status has the same
        /// effect.
        /// </summary>
        void SavedRecipeStatusUpdated(string status, string customMessage)
        {
            SyncingStatusService.Instance.UnsubscribeRecipesHandler(SavedRecipeStatusUpdated);
            _view.FindViewById<LinearLayout>(Resource.Id.YourSavedRecipesLayout).Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Factory that attaches an empty argument Bundle, so Arguments is non-null for a fragment
        /// built here.
        /// </summary>
        public static Home NewInstance()
        {
            return new Home { Arguments = new Bundle() };
        }

        /// <summary>
        /// Inflates with attachToRoot false, which leaves attaching to the fragment framework, and
        /// keeps the root in _view for the helpers.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.UserHomePage, container, false);
           
            return _view;
        }

        /// <summary>
        /// Wires the page in a fixed order. It resets the error views, hooks up search and
        /// navigation, and moves focus off the search box. It awaits the first load (fresh creation
        /// only) and stops if the fragment is gone. It then fills every list and binds the
        /// inspiration, refresh and retry handlers. Finally it subscribes to load completion, sends
        /// analytics, shows a notice, and starts category loading and subscription checks.
        /// </summary>
        public async override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The framework passes in the view that OnCreateView returned, so this keeps _view on
            // that same root.
            _view = view;
            MainActivity.Instance.ShowToolbarTitleLogo(true);
            // The take-over error view starts hidden. ShowTakeOverErrorView decides it again when
            // loading reports back.
            HomeTakeOverErrorViewVisible = false;
            // Every section starts with its content box showing and its error view hidden before
            // any data arrives.
            ShowDefaultViews();
            var homeSearchField = view.FindViewById<EditText>(Resource.Id.home_search_field);


            if (homeSearchField != null)
            {
                // Search runs on the keyboard's Search action or on an Enter key. The query text
                // is read for navigation and analytics before the field is cleared, so the
                // clearing has to stay last.
                homeSearchField.EditorAction += (sender, e) =>
                {
                    try
                    {
                        // KeyCode is read through ?. because the event is null when an IME action
                        // triggers the callback; in that case only the ImeAction comparison can
                        // match.
                        if (e.ActionId == Android.Views.InputMethods.ImeAction.Search || e.Event?.KeyCode == Keycode.Enter)
                        {
                            NavigationHelper.NavigateSearchResultsPage(homeSearchField.Text);
                            UIHelper.HideKeyboard(null);
                            AnalyticsHelper.SendHomeScreenEvents("Search", homeSearchField.Text, 0, ViewModel.GetScreenName());
                            homeSearchField.Text = "";
                        }
                        else
                            e.Handled = false;
                    }
                    catch (NullReferenceException)
                    {
                    }
                };
            }
            homeSearchField.Focusable = true;
            homeSearchField.FocusableInTouchMode = true;

            //Clear Searchfield focus, and move focus to LinearLayout
            var takeOverNextBtn = view.FindViewById<LinearLayout>(Resource.Id.take_over_next);
            // Opens the Collections tab of the GalmeDor page and logs a My collections "View all"
            // tap.
            takeOverNextBtn.Click += (s, e) =>
            {
                NavigationHelper.NavigateGalmeDorPage(GalmeDorPage.TabIndex.Collections);
                AnalyticsHelper.SendHomeScreenEvents("My collections", "View all", 0, ViewModel.GetScreenName());
            };

            // Each header tap below opens a full listing and logs a "View all" event under that
            // section's label.
            view.FindViewById<LinearLayout>(Resource.Id.saved_recipes_headerLayout).Click += (s, e) =>
            {
                NavigationHelper.NavigateGalmeDorPage(GalmeDorPage.TabIndex.Recipes);
                AnalyticsHelper.SendHomeScreenEvents("My saved recipes", "View all", 0, ViewModel.GetScreenName());
            };

            view.FindViewById<LinearLayout>(Resource.Id.shop_all_categoriesLayout).Click += (s, e) =>
            {
                NavigationHelper.NavigateAllCategoriesPage();
                AnalyticsHelper.SendHomeScreenEvents("Categories", "View all", 0, ViewModel.GetScreenName());
            };

            view.FindViewById<LinearLayout>(Resource.Id.shop_videos_GoToHowtoVideoLayout).Click += (s, e) =>
            {
                NavigationHelper.Navigate(ViewModel.Playlists);
                AnalyticsHelper.SendHomeScreenEvents("Recipe Video", "View all", 0, ViewModel.GetScreenName());
            };

            view.FindViewById<LinearLayout>(Resource.Id.shop_videos_GoToMasterClassesLayout).Click += (s, e) =>
            {
                NavigationHelper.Navigate(ViewModel.WebinarPlaylist);
                AnalyticsHelper.SendHomeScreenEvents("Masterclass Video", "View all", 0, ViewModel.GetScreenName());
            };

            // Does nothing until FeatureMedias holds at least one entry. Only the first media is
            // opened and logged.
            view.FindViewById<RelativeLayout>(Resource.Id.shop_embedFeatured_videoLayout).Click += (s, e) =>
            {
                if (ViewModel.FeatureMedias != null && ViewModel.FeatureMedias.Any())
                {
                    NavigationHelper.Navigate(ViewModel.FeatureMedias[0]);
                    AnalyticsHelper.SendHomeScreenEvents("Featured Video Click", ViewModel.FeatureMedias[0].Name, 0, ViewModel.GetScreenName());
                }
            };

            // Lifting a finger anywhere on the main content hides the keyboard, clears the search
            // field's focus and gives focus to the root view.
            view.FindViewById<LinearLayout>(Resource.Id.HomeMainContentView).Touch += (s, e) =>
            {
                if (e.Event.Action == MotionEventActions.Up)
                {
                    UIHelper.HideKeyboard(null);
                    homeSearchField.ClearFocus();
                    view.FocusableInTouchMode = true;
                    view.Focusable = true;
                    view.RequestFocus();
                }
            };


            homeSearchField.ClearFocus();
            takeOverNextBtn.FocusableInTouchMode = true;
            takeOverNextBtn.Focusable = true;
            takeOverNextBtn.RequestFocus();

            // Loads only on a fresh creation. A restored fragment shows whatever the view model
            // already holds.
            if (savedInstanceState == null)
                await ViewModel.LoadData(ViewModel.IsLoaded);

            // The await above can outlive the fragment. When the base-class check fails, nothing
            // below runs, so no view is touched afterwards.
            if (!CheckFragmentSafe())
                return;

            // PopulateCollections creates _inspirationLayoutManager and
            // _inspirationSmoothScroller, which inspiration item taps use to scroll.
            PopulateCollections(_view);
            UpdateSelectedInspiration();

            //Bind Buttons
            var inspirationChevronBtn = view.FindViewById<ImageButton>(Resource.Id.shop_inspiration_chevronBtn);
            var selectedInspirationImageView = view.FindViewById<ImageView>(Resource.Id.shop_selectedInspiration_imageView);
            var selectedInspirationTextView = view.FindViewById<TextView>(Resource.Id.shop_selectedInspiration_textView);
            var selectedInspirationLayout = view.FindViewById<LinearLayout>(Resource.Id.shop_InspirationBlock);
            // Each target is detached before it is attached, so repeated runs on the same widget
            // keep one handler. All four targets open the selected inspiration the same way.
            inspirationChevronBtn.Click -= InspirationChevronBtn_Click;
            inspirationChevronBtn.Click += InspirationChevronBtn_Click;
            selectedInspirationImageView.Click -= InspirationChevronBtn_Click;
            selectedInspirationImageView.Click += InspirationChevronBtn_Click;
            selectedInspirationTextView.Click -= InspirationChevronBtn_Click;
            selectedInspirationTextView.Click += InspirationChevronBtn_Click;
            selectedInspirationLayout.Click -= InspirationChevronBtn_Click;
            selectedInspirationLayout.Click += InspirationChevronBtn_Click;

            // A refresh starts category loading on a worker thread without awaiting it. It then
            // awaits the main load, starts a full sync, and only then stops the spinner. The
            // spinner therefore covers the main load but not the categories.
            var refresher = view.FindViewById<SwipeRefreshLayout>(Resource.Id.search_results_refreshLayout);
            refresher.SetColorSchemeResources(Resource.Color.dark_blue_title,
                 Resource.Color.dark_grey,
                 Resource.Color.dark_blue_title);

            refresher.Refresh += async (s, e) =>
            {
                Task.Run(PopulateCategories);
                await ViewModel.LoadData(ViewModel.IsLoaded);

                MainActivity.AppShell.FireOffFullSyncGalmeDor();
                
                refresher.Refreshing = false;
            };

            // The error button repeats the refresh steps but has no spinner to stop.
            view.FindViewById<Button>(Resource.Id.ErrorButton).Click += async (s, e) => 
            {
               Task.Run(PopulateCategories); // as pull to refresh: the categories are a source of the page too
               await ViewModel.LoadData(ViewModel.IsLoaded);
               MainActivity.AppShell.FireOffFullSyncGalmeDor();
            };

            // Detaching before attaching keeps one AllLoadFinishedAction subscription per Home
            // instance when the view is created again.
            ViewModel.AllLoadFinishedAction -= ViewModel_AllLoadFinishedAction;
            ViewModel.AllLoadFinishedAction += ViewModel_AllLoadFinishedAction;
            // Hides the loading-error block and shows the main content. Both lookups tolerate a
            // missing view.
            ShowMainContentBlock(view);
            ViewModel_AllLoadFinishedAction(); // the first load's error views: it finished before the subscription above

            //Send View event only when not restoring state.
            if (savedInstanceState == null)
            {
                // Both custom dimensions tag this screen view as home, one for the screen group
                // and one for the tab.
                var dimensions = new[]
                {
                    (CustomDimension.ScreenGroup, "home"),
                    (CustomDimension.TabScreen, "home")
                };

                AnalyticsHelper.SendViewWithCustomDimension(ViewModel.GetScreenName(), dimensions);
                AnalyticsHelper.SendAppSessionId(ViewModel.GetScreenName());
            }

            // The maintenance bar takes precedence: the server message is fetched only when
            // SyncMaintenanceConfig reports that its bar is not shown. Both notices write to the
            // same notification block, so when both run, the server message's text and visibility
            // replace the maintenance values.
            if (!await SyncMaintenanceConfig(view))
            {
                await SyncServerMessageConfig(view);
            }

            if (savedInstanceState == null)
            {
                // Categories load in the background on fresh creation only. PopulateCategories
                // switches back to the UI thread itself before binding.
                Task.Run(PopulateCategories);
            }

            // Unbinding before binding leaves the subscription helper holding this page's expiry
            // handler once. OnDestroy unbinds it again.
            SubscriptionHelper.Instance.UnbindActions();
            SubscriptionHelper.Instance.BindActions(null, SubscriptionExpiryHandler);


            // Sends to the data warehouse only while the setting says the data has not been sent
            // yet.
            if(!Settings.DataWarehouseInfoSent)
            {
                SubscriptionHelper.Instance.SendToDataWarehouse();
            }

           

            // The receipt check and the user-data upload run on every view creation, including
            // restores.
            SubscriptionHelper.Instance.CheckForExpiredReceipt();
            SubscriptionHelper.Instance.SendUserDataToServer();

        }

      

        /// <summary>
        /// State before loading: every section shows its box and hides its error view. The
        /// take-over view is set separately in OnViewCreated.
        /// </summary>
        private void ShowDefaultViews()
        {
            ShowInpirationErrorView(false);
            ShowPopularCategoriesErrorView(false);
            ShowCollectionOFTheMonthErrorView(false);
            ShowHowToVideosErrorView(false);
            ShowMasterClassesVideosErrorView(false);
            ShowFeatureVideoErrorView(false);
            ShowPopularRecipesErrorView(false);
        }

        /// <summary>
        /// Undoes this fragment's two global registrations: the subscription actions, and the
        /// sync-status handler, which is still attached if no status was ever reported.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            SubscriptionHelper.Instance.UnbindActions();
            SyncingStatusService.Instance.UnsubscribeRecipesHandler(SavedRecipeStatusUpdated);
        }
        /// <summary>
        /// Called by the subscription helper when the subscription expires. It clears both
        /// subscription flags first, then navigates on the UI thread. The navigation is skipped
        /// when the fragment has no activity.
        /// </summary>
        private void SubscriptionExpiryHandler()
        {
            Settings.IsSubscribed = false;
            Settings.IsFirstTimeSubscriber =false;
            Activity?.RunOnUiThread(() =>
            {
                NavigationHelper.NavigatePaygate();
            });
        }

        /// <summary>
        /// Awaits the category load (passing false), then binds on the UI thread, since this method
        /// is started with Task.Run and Android views may only be changed on the UI thread. A null
        /// or empty result switches the section to its error view.
        /// </summary>
        async Task PopulateCategories()
        {
            await ViewModel.LoadCatagories(false);

            Activity?.RunOnUiThread(() =>
           {
               var popularCuisinesRecyclerView = _view.FindViewById<RecyclerView>(Resource.Id.popularCuisinesAllCategoriesOnHomePageRecyclerView);
               // A one-row grid laid out horizontally, the same setup that every list on this page
               // uses.
               popularCuisinesRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
               BindingHelper.NewInstance.BindCompactListCollection(ViewModel.RecipeCategories, popularCuisinesRecyclerView, Resource.Layout.CatCategoryCell, (s, index) => { OnCategoryItemClick(s, index); });

               var isShowPopularCategoriesErrorView = ViewModel.RecipeCategories == null || ViewModel.RecipeCategories.Count == 0;
               ShowPopularCategoriesErrorView(isShowPopularCategoriesErrorView);
           });

        }

        /// <summary>
        /// Binds every horizontal list from the view model's current contents, then applies section
        /// visibility. UpdateHomeSectionVisibility runs last, so its settings override the populate
        /// methods. For example, CollectionOfTheMonthLayout is forced visible even when
        /// PopulateCollectionsOfMonth hid it for an empty list.
        /// </summary>
        private void PopulateCollections(View view)
        {
            //Inspiration Collection
            var inspirationsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.shop_inspiration_recyclerView);
            // Kept in fields because OnInspirationsItemClick later scrolls this list to the tapped
            // card with them.
            _inspirationLayoutManager = new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false);
            inspirationsRecyclerView.SetLayoutManager(_inspirationLayoutManager);
            _inspirationSmoothScroller = new InspirationSmoothScroller(this.Context);

            BindingHelper.NewInstance.BindCompactListCollection(ViewModel.Inspirations, inspirationsRecyclerView, Resource.Layout.ShopInspirationCell, (s, index) =>
            {
                OnInspirationsItemClick(s, index);
            });

            var recentRecipesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.popularCuisinesOnHomePageRecyclerView);
            recentRecipesRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
            BindingHelper.NewInstance.BindCompactListCollection(ViewModel.RecentRecipes, recentRecipesRecyclerView, Resource.Layout.RecipeCardCell, (s, index) =>
            {
                OnRecentRecipesItemClick(s, index);
            });

            //User Collections
            PopulateUserCollections();
            PopulateSavedRecipes();

            //My Collection Of Month
            PopulateCollectionsOfMonth();

            
            var howToVideoRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.shop_videos_howTo_videoRecyclerView);
            var howToTextView = view.FindViewById<TextView>(Resource.Id.shop_videos_howTo_videotitle);
            howToTextView.Text = "How-to videos";
            howToVideoRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
            BindingHelper.NewInstance.BindCompactListCollection(ViewModel.RecipeVideos, howToVideoRecyclerView, Resource.Layout.VideosRecipeVideoCell, (s, index) => { OnRecipeVideosClick(s, index); });

            //New Recipes
            PopulateNewRecipes();

            //Popular Recipes
            PopulatePopularRecipes();

            //Popular member recipes
            var memberRecipesRecycleView = view.FindViewById<RecyclerView>(Resource.Id.shop_latest_member_recipes_recyclerView);
            memberRecipesRecycleView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
            _memberRecipesAdapter = BindingHelper.NewInstance.BindCompactListCollection(ViewModel.MemberRecipes, memberRecipesRecycleView, Resource.Layout.RecipeCardCell, (s, index) =>
            {
                OnMemberRecipesItemClick(s, index);
            });

            // Loads the featured image only when at least one featured media exists.
            // RefreshVideoLists loads it again after video reloads.
            if (ViewModel.FeatureMedias != null && ViewModel.FeatureMedias.Any())
            {
                UIHelper.LoadImage(view.FindViewById<ImageView>(Resource.Id.shop_embedFeatured_videoImageView), ViewModel.FeatureMedias[0].ImageUrl, 200);
            }

            
            var masterClassRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.shop_videos_masterClasses_videoRecyclerView);
           
            masterClassRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
            BindingHelper.NewInstance.BindCompactListCollection(ViewModel.Webinars, masterClassRecyclerView, Resource.Layout.VideosWebinarVideoCell, (s, index) => { OnWebinarsVideosClick(s, index); });

            UpdateHomeSectionVisibility(view);
        }

        /// <summary>
        /// Binds saved recipes. The spinner is hidden here only when items already exist; with
        /// none, or with a null list, it stays up until ReloadData or ReloadSavedLocalData hides
        /// it.
        /// </summary>
        private void PopulateSavedRecipes()
        {
            var savedRecipeRecyclerView = _view.FindViewById<RecyclerView>(Resource.Id.shop_YouSavedRecipesRecyclerView);

            savedRecipeRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));

            if (ViewModel.SavedRecipes?.Count > 0)
            {
                _view.FindViewById<ProgressBar>(Resource.Id.UserSavedRecipesProgressBar).Visibility = ViewStates.Gone;
            }

            _savedRecipesAdapter = BindingHelper.NewInstance.BindCompactListCollection(ViewModel.SavedRecipes, savedRecipeRecyclerView, Resource.Layout.RecipeCardCell, (s, index) =>
            {
                OnSavedRecipesItemClick(s, index);
            });
        }

        private void PopulateUserCollections()
        {
            var userCollectionRecyclerView = _view.FindViewById<RecyclerView>(Resource.Id.shop_userCollectionRecyclerView);

            userCollectionRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
            // User collections use a separate binding helper for their collection view-model type.
            // The returned adapter replaces any earlier one.
            _myCollectionAdapter = BindingHelper.NewInstance.BindUserCollectionList(ViewModel.UserCollections, userCollectionRecyclerView, Resource.Layout.ShopUserCollectionCell, (s, index) => { OnUserCollectionItemClick(s, index); });
        }

        /// <summary>
        /// Used by the first fill (hideProgressBar false) and by the reload callback (true). An
        /// empty list shows the spinner; a null list throws inside the try, which logs it and hides
        /// the section. With true, the finally block hides the spinner and then picks the list or
        /// the error view. For example, a reload with 0 items leaves the section hidden and the
        /// error view showing, while 3 items show the list.
        /// </summary>
        private void PopulateCollectionsOfMonth(bool hideProgressBar = false)
        {
            var collectionOfMonth = _view.FindViewById<LinearLayout>(Resource.Id.CollectionOfTheMonthLayout);
            var collectionOfMonthProgressBar = _view.FindViewById<ProgressBar>(Resource.Id.CollectionOfTheMonthProgressBarLayout);
            try
            {
                collectionOfMonthProgressBar.Visibility = ViewModel.CollectionsOfMonth.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

                var recipeCollectionRecyclerView = _view.FindViewById<RecyclerView>(Resource.Id.shop_collectionOfMonthRecyclerView);
                recipeCollectionRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
                _collectionsOfMonthAdapter = BindingHelper.NewInstance.BindCompactListCollection(ViewModel.CollectionsOfMonth, recipeCollectionRecyclerView, Resource.Layout.ShopUserCollectionCell, (s, index) => { OnCollectionItemClick(s, index); });
                collectionOfMonth.Visibility = ViewModel.CollectionsOfMonth.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                collectionOfMonth.Visibility = ViewStates.Gone;
            }
            finally
            {
                if (hideProgressBar)
                {
                    collectionOfMonthProgressBar.Visibility = ViewStates.Gone;

                    bool isShowCollectionErrorView = ViewModel.CollectionsOfMonth == null || ViewModel.CollectionsOfMonth.Count == 0;
                    ShowCollectionOFTheMonthErrorView(isShowCollectionErrorView);
                }
            }
        }

        /// <summary>
        /// Has the same spinner and try/catch shape as PopulateCollectionsOfMonth. With
        /// hideProgressBar true, though, the finally block only hides the spinner and sets no error
        /// view.
        /// </summary>
        private void PopulateNewRecipes(bool hideProgressBar =false)
        {
            var newRecipeLayout = _view.FindViewById<LinearLayout>(Resource.Id.shop_recentRecipeLayout);
            var newRecipePB = _view.FindViewById<ProgressBar>(Resource.Id.shop_LatestRecipePB);
            try
            {
                newRecipePB.Visibility = ViewModel.NewRecipes.Count == 0? ViewStates.Visible : ViewStates.Gone;

                var latestRecipesRecyclerView = _view.FindViewById<RecyclerView>(Resource.Id.shop_latestRecipesRecyclerView);
                latestRecipesRecyclerView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
                _newRecipesAdapter = BindingHelper.NewInstance.BindCompactListCollection(ViewModel.NewRecipes, latestRecipesRecyclerView, Resource.Layout.RecipeCardCell, (s, index) =>
                {
                    OnNewRecipesItemClick(s, index);
                });

                newRecipeLayout.Visibility = ViewModel.NewRecipes?.Count == 0 ? ViewStates.Gone : ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                newRecipeLayout.Visibility = ViewStates.Gone;
            }
            finally
            {
                if (hideProgressBar)
                {
                    newRecipePB.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Unlike the two similar methods, the try block leaves the section's visibility alone. On
        /// the reload path, the finally block sets it through ShowPopularRecipesErrorView, whose
        /// box is this same PopularRecipeLayout.
        /// </summary>
        private void PopulatePopularRecipes(bool hideProgressBar = false)
        {
            var popularRecipeLayout = _view.FindViewById<LinearLayout>(Resource.Id.PopularRecipeLayout);
            var popularRecipePB = _view.FindViewById<ProgressBar>(Resource.Id.PopularRecipePB);
            try
            {
                popularRecipePB.Visibility = ViewModel.PopularRecipes.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

                var popularRecipesRecycleView = _view.FindViewById<RecyclerView>(Resource.Id.shop_popularCuisine_recyclerView);
                popularRecipesRecycleView.SetLayoutManager(new GridLayoutManager(Activity, 1, GridLayoutManager.Horizontal, false));
                _popularRecipesAdapter = BindingHelper.NewInstance.BindCompactListCollection(ViewModel.PopularRecipes, popularRecipesRecycleView, Resource.Layout.RecipeCardCell, (s, index) =>
                {
                    OnPopularRecipesItemClick(s, index);
                });
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message);
                popularRecipeLayout.Visibility = ViewStates.Gone;
            }
            finally
            {
                if (hideProgressBar)
                {
                    popularRecipePB.Visibility = ViewStates.Gone;
                    bool isShowPopularRecipesErrorView= ViewModel.PopularRecipes == null || ViewModel.PopularRecipes.Count == 0;
                    ShowPopularRecipesErrorView(isShowPopularRecipesErrorView);
                }
            }
        }

        private void ShowMainContentBlock(View view)
        {
            var loadingErrorView = view.FindViewById<LinearLayout>(Resource.Id.loading_error_block);
            if (loadingErrorView != null)
                loadingErrorView.Visibility = ViewStates.Gone;

            var mainContentView = view.FindViewById<LinearLayout>(Resource.Id.HomeMainContentView);
            if (mainContentView != null)
                mainContentView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Sets the video sections from the current lists. The how-to error depends on Playlists,
        /// the featured error on FeatureMedias, and the master-class error on Webinars, each
        /// treating null like empty. The featured image loads only when FeatureMedias is non-empty,
        /// so index 0 exists.
        /// </summary>
        private void RefreshVideoLists()
        {
            if (_view != null)
            {
                bool isShowHowToVideoErrorView = ViewModel.Playlists == null || ViewModel.Playlists.Count == 0;
                ShowHowToVideosErrorView(isShowHowToVideoErrorView);

                bool isShowFeatureVideoErrorView= ViewModel.FeatureMedias == null || ViewModel.FeatureMedias.Count == 0;
                ShowFeatureVideoErrorView(isShowFeatureVideoErrorView);
                if (!isShowFeatureVideoErrorView)
                {
                    UIHelper.LoadImage(_view.FindViewById<ImageView>(Resource.Id.shop_embedFeatured_videoImageView), ViewModel.FeatureMedias[0].ImageUrl, 200);
                }

                bool isShowMasterClassesVideosErrorView= ViewModel.Webinars == null || ViewModel.Webinars.Count == 0;
                ShowMasterClassesVideosErrorView(isShowMasterClassesVideosErrorView);
            }

        }

        /// <summary>
        /// With the null-conditional Count, a null list compares as null == 0, which is false. A
        /// null list therefore leaves its section visible, while an empty list hides it.
        /// </summary>
        private void UpdateHomeSectionVisibility(View view)
        {
           

            view.FindViewById<LinearLayout>(Resource.Id.YourSavedRecipesLayout).Visibility = ViewModel.SavedRecipes?.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
            // These two sections are always shown here and the last two always hidden, whatever
            // the data holds.
            view.FindViewById<LinearLayout>(Resource.Id.CollectionOfTheMonthLayout).Visibility = ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.PopularCategoryLayout).Visibility = ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.RecentRecipeLayout).Visibility = ViewModel.RecentRecipes?.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.MyCollectionsLayout).Visibility = ViewModel.UserCollections?.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<LinearLayout>(Resource.Id.shop_recentRecipeLayout).Visibility = ViewStates.Gone;
            view.FindViewById<LinearLayout>(Resource.Id.NewRecipeLayout).Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Selects the tapped inspiration, redraws the header and reports the index to the view
        /// model. It then smooth scrolls the strip so the tapped card lines up with the start edge.
        /// </summary>
        private void OnInspirationsItemClick(object sender, int index)
        {
            var item = ViewModel.Inspirations[index];
            ViewModel.SelectedInspiration = item;
            UpdateSelectedInspiration();
            ViewModel.UpdateInspiration(index);

            if (_inspirationLayoutManager != null)
            {
                _inspirationSmoothScroller.TargetPosition = index;
                _inspirationLayoutManager.StartSmoothScroll(_inspirationSmoothScroller);
            }
        }

        /// <summary>
        /// Redraws the header from SelectedInspiration. The ?. accesses pass null for the image and
        /// the text when nothing is selected. The fade-out and fade-in pair leaves both views
        /// Visible, with a fade-in started. A view that was Gone stays Gone, because neither helper
        /// acts on it.
        /// </summary>
        private void UpdateSelectedInspiration()
        {
            var selectedInspirationImageView = _view.FindViewById<ImageView>(Resource.Id.shop_selectedInspiration_imageView);
            var selectedInspirationTextView = _view.FindViewById<TextView>(Resource.Id.shop_selectedInspiration_textView);

            FadeOut(selectedInspirationImageView);
            FadeOut(selectedInspirationTextView);

            UIHelper.LoadImage(selectedInspirationImageView, ViewModel.SelectedInspiration?.ImageUrl, 200);
            selectedInspirationTextView.Text = ViewModel.SelectedInspiration?.Name;

            FadeIn(selectedInspirationImageView);
            FadeIn(selectedInspirationTextView);

            // The play icon shows only for video inspirations; a null selection hides it.
            var playInspirationVideo = _view.FindViewById<ImageView>(Resource.Id.shop_selectedInspirationPlayVideo_imageView);
            if (playInspirationVideo != null)
            {
                playInspirationVideo.Visibility = ViewModel.SelectedInspiration?.InspirationType == InspirationType.Video
                   ? ViewStates.Visible
                  : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Acts only on Invisible views, so it reverses FadeOut but never reveals a view that is
        /// Gone.
        /// </summary>
        private void FadeIn(View view)
        {
            if (view.Visibility == ViewStates.Invisible)
            {
                view.Visibility = ViewStates.Visible;
                view.StartAnimation(AnimationUtils.LoadAnimation(Activity, Resource.Animation.fade_in));
            }
        }

        /// <summary>
        /// Marks the view Invisible, which keeps its space in the layout, rather than Gone.
        /// </summary>
        private void FadeOut(View view)
        {
            if (view.Visibility == ViewStates.Visible)
            {
                view.StartAnimation(AnimationUtils.LoadAnimation(Activity, Resource.Animation.fade_out));
                view.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Scroller for inspiration taps. CalculateSpeedPerPixel returns milliseconds per pixel, so
        /// doubling it halves the scroll speed. The value -1 is LinearSmoothScroller's
        /// snap-to-start setting.
        /// </summary>
        class InspirationSmoothScroller : LinearSmoothScroller
        {
            public InspirationSmoothScroller(Context context) : base(context) { }

            protected override float CalculateSpeedPerPixel(DisplayMetrics displayMetrics) => base.CalculateSpeedPerPixel(displayMetrics) * 2; //Used to change scroll speed

            protected override int VerticalSnapPreference => -1;  //The scroller snaps to the very top or bottom of container where new item will be positioned once the animation finishes.
            protected override int HorizontalSnapPreference => -1;  //The scroller snaps to the very left or right of container where new item will be positioned once the animation finishes.
        }

        /// <summary>
        /// Opens the selected inspiration by its type, using the view model's converted recipe,
        /// collection or media. It does nothing in three cases: the selection is null, the type is
        /// none of these three, or a collection inspiration has no converted collection.
        /// </summary>
        private void InspirationChevronBtn_Click(object sender, EventArgs e)
        {
            if (ViewModel.SelectedInspiration!=null)
            {
                switch (ViewModel.SelectedInspiration.InspirationType)
                {
                    case InspirationType.Recipe:
                        NavigationHelper.NavigateRecipeDetails(ViewModel.ToReciepeSummary);
                        AnalyticsHelper.SendHomeScreenEvents("Inspiration Recipe", ViewModel.ToReciepeSummary?.Name, 0, ViewModel.GetScreenName());
                        break;

                    case InspirationType.Collection:
                        if (ViewModel.ToReciepeCollection != null)
                        {
                            NavigationHelper.NavigateRecipeCollection(ViewModel.ToReciepeCollection.Id);
                            AnalyticsHelper.SendHomeScreenEvents("Inspiration Collections", ViewModel.ToReciepeCollection.Name, 0, ViewModel.GetScreenName());
                        }
                        break;

                    case InspirationType.Video:
                        NavigationHelper.Navigate(ViewModel.ToMedia);
                        AnalyticsHelper.SendHomeScreenEvents("Inspiration Video", ViewModel.ToMedia.Name, 0, ViewModel.GetScreenName());
                        break;
                }
            }

        }

        /// <summary>
        /// Item taps share one shape: read the item at the tapped index, navigate, then log the
        /// section label, the item name and its 1-based position. The third card (index 2) is
        /// logged as position 3.
        /// </summary>
        private void OnNewRecipesItemClick(object sender, int index)
        {
            var item = ViewModel.NewRecipes[index];
            NavigationHelper.NavigateRecipeDetails(item);
            AnalyticsHelper.SendHomeScreenEvents("New recipes", item.Name, index + 1, ViewModel.GetScreenName());
        }

        /// <summary>
        /// Recent and member recipes navigate by id with their saved and member flags, rather than
        /// by passing the summary object.
        /// </summary>
        private void OnRecentRecipesItemClick(object sender, int index)
        {
            var item = ViewModel.RecentRecipes[index];
            NavigationHelper.NavigateRecipeDetails(item.Id, item.IsSaved, item.IsMemberRecipe);
            AnalyticsHelper.SendHomeScreenEvents("Latest recipes", item.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnSavedRecipesItemClick(object sender, int index)
        {
            var item = ViewModel.SavedRecipes[index];
            NavigationHelper.NavigateRecipeDetails(item);
            AnalyticsHelper.SendHomeScreenEvents("My saved recipes", item.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnPopularRecipesItemClick(object sender, int index)
        {
            var item = ViewModel.PopularRecipes[index];
            NavigationHelper.NavigateRecipeDetails(item);
            AnalyticsHelper.SendHomeScreenEvents("Most popular recipes", item.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnCategoryItemClick(object sender, int index)
        {
            var item = ViewModel.RecipeCategories[index];

            NavigationHelper.NavigateRecipeCategory(item.Id);
            AnalyticsHelper.SendHomeScreenEvents("Categories", item.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnCollectionItemClick(object sender, int index)
        {
            var item = ViewModel.CollectionsOfMonth[index];

            NavigationHelper.NavigateRecipeCollection(item.Id);
            AnalyticsHelper.SendHomeScreenEvents("Recipe collections", item.Name, index + 1, ViewModel.GetScreenName());
        }

        /// <summary>
        /// User collections navigate by the wrapped collection's ClientId.
        /// </summary>
        private void OnUserCollectionItemClick(object sender, int index)
        {
            var item = ViewModel.UserCollections[index];

            NavigationHelper.NavigateUserCollection(item.Collection.ClientId);
            AnalyticsHelper.SendHomeScreenEvents("My collections", item.Collection.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnMemberRecipesItemClick(object sender, int index)
        {
            var item = ViewModel.MemberRecipes[index];
            NavigationHelper.NavigateRecipeDetails(item.Id, item.IsSaved, item.IsMemberRecipe);
            AnalyticsHelper.SendHomeScreenEvents("Member recipes", item.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnRecipeVideosClick(object sender, int index)
        {
            var item = ViewModel.RecipeVideos[index];
            NavigationHelper.Navigate(item);

            AnalyticsHelper.SendHomeScreenEvents("Recipe Video", item.Name, index + 1, ViewModel.GetScreenName());
        }

        private void OnWebinarsVideosClick(object sender, int index)
        {
            var item = ViewModel.Webinars[index];
            NavigationHelper.Navigate(item);
            AnalyticsHelper.SendHomeScreenEvents("Masterclass Video", item.Name, index + 1, ViewModel.GetScreenName());

        }

        /// <summary>
        /// Syncs the maintenance config, reads it back through the service and applies it to the
        /// notification block. The returned flag tells OnViewCreated whether the bar is showing,
        /// and so whether to fetch the server message.
        /// </summary>
        private async Task<bool> SyncMaintenanceConfig(View view)
        {
            await MaintenanceHelper.SyncMaintenanceConfig(Activity);

            var maintenanceConfig = MaintenanceConfig;
            UpdateNotificationContent(view,
                                      maintenanceConfig.ShowNotificationBarValue,
                                      maintenanceConfig.NotificationContent,
                                      maintenanceConfig.NotificationBtnText,
                                      maintenanceConfig.FindOutMoreUrl);


            return maintenanceConfig.ShowNotificationBarValue;
        }

        /// <summary>
        /// Follows the same path with the server message fields, using ShowNotificationInApp as the
        /// visibility flag. It returns no result.
        /// </summary>
        private async Task SyncServerMessageConfig(View view)
        {
            await ServerMessageHelper.SyncServerMessageConfig();

            var serverMessageConfig = ServerMessageConfig;
            UpdateNotificationContent(view,
                                      serverMessageConfig.ShowNotificationInApp,
                                      serverMessageConfig.NotificationContent,
                                      serverMessageConfig.NotificationBtnText,
                                      serverMessageConfig.NotificationUrl);
        }

        /// <summary>
        /// Fills the shared notification block and shows or hides it, then moves it back to x 0. It
        /// installs a new swipe listener that slides the block off by its own width, toward the
        /// swipe, over 300 ms and hides it when the slide ends. Each call adds one more click
        /// handler to the find-out-more text, and each handler keeps its own visible and url
        /// values.
        /// </summary>
        void UpdateNotificationContent(View view, bool visible, string content, string buttonText, string url)
        {
            var maintenanceMessageBlock = view.FindViewById<LinearLayout>(Resource.Id.maintenance_message_block);
            var tbMaintenanceContent = view.FindViewById<TextView>(Resource.Id.tbMaintenanceMessage);
            var tbMaintenanceFindOutMore = view.FindViewById<TextView>(Resource.Id.tbMaintenanceFindOutMore);
            maintenanceMessageBlock.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            // Clears any horizontal offset, placing the block at the left edge of its parent.
            maintenanceMessageBlock.SetX(0);
            var swipeListener = new OnSwipeTouchListener(Context);

            swipeListener.SwipeRight += () =>
            {
                // The width is read when the swipe happens, not when the listener is built, so the
                // slide matches the block's current size.
                TranslateAnimation animate = new TranslateAnimation(0, maintenanceMessageBlock.Width, 0, 0);
                animate.Duration = 300;
                animate.AnimationEnd += MaintenanceMessageBlock_AnimationEnd;
                maintenanceMessageBlock.StartAnimation(animate);
            };

            swipeListener.SwipeLeft += () =>
            {
                TranslateAnimation animate = new TranslateAnimation(0, -maintenanceMessageBlock.Width, 0, 0);
                animate.Duration = 300;
                animate.AnimationEnd += MaintenanceMessageBlock_AnimationEnd;
                maintenanceMessageBlock.StartAnimation(animate);
            };

            // Setting the listener replaces the one installed by any earlier call, so only the
            // latest swipe handlers act.
            maintenanceMessageBlock.SetOnTouchListener(swipeListener);

            tbMaintenanceContent.Text = content;
            tbMaintenanceFindOutMore.Text = buttonText;
            tbMaintenanceFindOutMore.Click += (s, e) =>
            {
                if (!visible) return; // the hidden maintenance bar's link stays shut when the server message shows instead
                NavigationHelper.OpenBrowser(url);
            };
        }

        /// <summary>
        /// Hides the block when a slide ends. It finds the block through the fragment's View
        /// property rather than through _view.
        /// </summary>
        private void MaintenanceMessageBlock_AnimationEnd(object sender, Animation.AnimationEndEventArgs e)
        {
            View.FindViewById<LinearLayout>(Resource.Id.maintenance_message_block).Visibility = ViewStates.Gone;
        }

        #region Views Visibility Control
        /// <summary>
        /// Error mode hides both the selected-inspiration header and the inspiration strip and
        /// shows the no-inspiration view; false reverses all three.
        /// </summary>
        private void ShowInpirationErrorView(bool show)
        {
            SelectedInspirationViewVisible = !show;
            InspirationBoxVisible = !show;
            NoInspirationErrorViewVisible = show;
        }
        private void ShowPopularRecipesErrorView(bool show)
        {
             PopularRecipesBoxVisible = !show;
             PopularRecipesErrorViewVisible = show;         
        }

        private void ShowFeatureVideoErrorView(bool show)
        {
            FeatureVideosBoxVisible = !show;
            FeatureVidoesErrorViewVisible = show;
        }
        private void ShowHowToVideosErrorView(bool show)
        {
            HowToVideosBoxVisible = !show;
            HowToVidoesErrorViewVisible = show;
        }

        private void ShowMasterClassesVideosErrorView(bool show)
        {
            MasterClassedVideoBoxVisible = !show;
            MasterClassedVideoErrorViewVisible = show;
        }

        /// <summary>
        /// Takes its flag from the view model instead of a parameter. When the flag is set, the
        /// whole main content is hidden and the take-over error view is shown.
        /// </summary>
        private void ShowTakeOverErrorView()
        {
            HomeMainContentViewVisible = !ViewModel.IsTakeOverErrorViewVisible;
            HomeTakeOverErrorViewVisible = ViewModel.IsTakeOverErrorViewVisible;
        }

        private void ShowCollectionOFTheMonthErrorView(bool show)
        {
            CollectionOfTheMonthBoxVisible = !show;
            CollectionOfTheMothsErrorViewVisible = show;
        }

        private void ShowPopularCategoriesErrorView(bool show)
        {
            PopularCategoriesBoxVisible =  !show;
            PopularCategoriesErrorViewVisible = show;
        }

        #endregion

        #region Insipraition Visibility

        /// <summary>
        /// Each property below maps one layout id to a bool. The getter is true only for Visible
        /// and is false when _view or the view is missing. The setter uses Gone for false and does
        /// nothing while _view is null.
        /// </summary>
        private bool SelectedInspirationViewVisible
        {
            get
            {
                return _view?.FindViewById<RelativeLayout>(Resource.Id.shop_Inspiration_selectedInspirationLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<RelativeLayout>(Resource.Id.shop_Inspiration_selectedInspirationLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        private bool InspirationBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_InspirationBlock)?.Visibility == ViewStates.Visible;
            }

            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_InspirationBlock).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        private bool NoInspirationErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<RelativeLayout>(Resource.Id.shop_noInspirationLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<RelativeLayout>(Resource.Id.shop_noInspirationLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion

        #region PopularRecipes
        private bool PopularRecipesBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.PopularRecipeLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.PopularRecipeLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        private bool PopularRecipesErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_popularCuisene_ErrorView)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_popularCuisene_ErrorView).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion

        #region FeatureVideos
        private bool FeatureVideosBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_videos_GoToEmbedFeaturedLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_videos_GoToEmbedFeaturedLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        private bool FeatureVidoesErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_Feature_ErrorView)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view!=null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_Feature_ErrorView).Visibility = value ? ViewStates.Visible: ViewStates.Gone;
                }
            }
        }
        #endregion

        #region How to Videos

        private bool HowToVideosBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.HowToVideoLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view!=null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.HowToVideoLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        private bool HowToVidoesErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_How_to_how_many_ErrorView)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view!=null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_How_to_how_many_ErrorView).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion

        #region MasterClasses
        private bool MasterClassedVideoBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.MasterClassVideoLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view!=null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.MasterClassVideoLayout).Visibility = value? ViewStates.Visible: ViewStates.Gone;
                }
            }
        }

        private bool MasterClassedVideoErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_Master_class_ErrorView)?.Visibility == ViewStates.Visible;
            }

            set 
            {
                if (_view!=null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_Master_class_ErrorView).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion

        #region Collection OfTheMonth
        private bool CollectionOfTheMonthBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.CollectionOfTheMonthLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.CollectionOfTheMonthLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        private bool CollectionOfTheMothsErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_CollectionOfTheMonthErrorLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_CollectionOfTheMonthErrorLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion

        #region Popular Categories

        private bool PopularCategoriesBoxVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.PopularCategoryLayout)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view!=null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.PopularCategoryLayout).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// The popular-categories error uses the layout id
        /// shop_latest_recipe_with_picture_ErrorView.
        /// </summary>
        private bool PopularCategoriesErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.shop_latest_recipe_with_picture_ErrorView)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.shop_latest_recipe_with_picture_ErrorView).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion

        #region MainContentView

        /// <summary>
        /// ShowMainContentBlock and the take-over logic also change this view, so whichever runs
        /// last decides its visibility.
        /// </summary>
        private bool HomeMainContentViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.HomeMainContentView)?.Visibility == ViewStates.Visible;
            }
            set 
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.HomeMainContentView).Visibility = value? ViewStates.Visible: ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Set to false at the start of OnViewCreated, then set from the view model by
        /// ShowTakeOverErrorView.
        /// </summary>
        private bool HomeTakeOverErrorViewVisible
        {
            get
            {
                return _view?.FindViewById<LinearLayout>(Resource.Id.takeOverErrorView)?.Visibility == ViewStates.Visible;
            }
            set
            {
                if (_view != null)
                {
                    _view.FindViewById<LinearLayout>(Resource.Id.takeOverErrorView).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        #endregion
    }
}

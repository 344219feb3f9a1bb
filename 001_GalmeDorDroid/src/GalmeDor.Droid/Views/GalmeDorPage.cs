/*
 * A three-tab page (saved recipes, user collections, cookbooks) that swaps a lazily inflated
 * sub-view into one shared FrameLayout and binds each list through BindingHelper into a
 * GridLayoutManager whose column count depends on device width. OnCreate chooses the starting tab
 * from the arguments or from the last tab the process showed. OnViewCreated wires the tab buttons,
 * the search field and sort spinner, loads data, shows the chosen tab and subscribes to the view
 * model. After a sort, search, pull-to-refresh or busy-dialog change, RefreshCurrentTab re-runs
 * the populate method for the key in _currentTabKey. ShowMessageNoContent toggles empty and
 * syncing blocks and re-subscribes to SyncingStatusService, and OnDestroyView releases views,
 * binders and handlers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Data;
using Android.Graphics.Drawables;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;

namespace GalmeDor.Droid.Views
{
    /// <summary>
    /// The two interfaces are met by ShowContextMenuForRecipe and ShowContextMenuForCollection,
    /// which build popup menus anchored to the view they are given.
    /// </summary>
    public class GalmeDorPage : FragmentBase, IContextMenuPageForRecipe, IContextMenuPageForCollection
    {
        /// <summary>
        /// Cached sub-views for the three tabs. The lazy properties below fill them on first
        /// access, and InitSubViews resets them to null so each new view hierarchy inflates its own
        /// copies.
        /// </summary>
        private View _savedRecipes;
        private View _galmeDorCollections;
        private View _galmeDorCookbooks;

        /// <summary>
        /// Bundle key that OnCreate reads as an int and casts to TabIndex.
        /// </summary>
        public const string MGF_TAB_ARGUMENT = "tab";

        /// <summary>
        /// Static, so it is shared by every instance of the page for the life of the process. Each
        /// populate method writes it, and OnCreate falls back to it when the arguments carry no tab
        /// key, so a new page opens on the last tab shown.
        /// </summary>
        private static TabIndex _savedTabSelectionState = TabIndex.Recipes;
        /// <summary>
        /// Key of the tab currently displayed, null until a populate method runs. RefreshCurrentTab
        /// switches on it, and OnSaveInstanceState writes it to the bundle.
        /// </summary>
        private string _currentTabKey = null;

        /// <summary>
        /// Tab keys compared by the switch statements and stored in the saved-state bundle under
        /// "_currentTabKey".
        /// </summary>
        public const string RECIPES_TAB = "recipes";
        public const string COLLECTIONS_TAB = "collections";
        public const string COOKBOOKS_TAB = "cookbooks";

        #region Fragment's View

        /// <summary>
        /// Called from OnCreateView and OnDestroyView. Clearing the caches makes the lazy
        /// properties inflate again from the current Inflater, so widgets from a destroyed
        /// hierarchy are not added to a new one.
        /// </summary>
        private void InitSubViews()
        {
            _savedRecipes = null;
            _galmeDorCollections = null;
            _galmeDorCookbooks = null;
        }

        /// <summary>
        /// Inflated once with no parent and cached. If Inflater is null, the field stays null and
        /// the property returns null, which the populate methods check before doing anything. The
        /// lookup properties beneath it call FindViewById on every access and cache nothing.
        /// </summary>
        public View SavedRecipes { get { return _savedRecipes ?? (_savedRecipes = Inflater?.Inflate(Resource.Layout.view_galmeDor_savedrecipes, null)); } }
        public RecyclerView SavedRecipesList { get { return (SavedRecipes?.FindViewById<RecyclerView>(Resource.Id.savedRecipesList)); } }
        public LinearLayout GalmeDorSavedRecipesListNoResults { get { return (SavedRecipes?.FindViewById<LinearLayout>(Resource.Id.viewSavedRecipesNoResults)); } }
        /// <summary>
        /// The main, message and syncing blocks are shown or hidden by ShowMessageNoContent
        /// according to the recipe count and the sync state.
        /// </summary>
        public LinearLayout GalmeDorRecipeMainBlockWithListItems { get { return (SavedRecipes?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMainBlock)); } }
        public LinearLayout GalmeDorRecipeMessageBlockWithNoListItems { get { return (SavedRecipes?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMsgBlock)); } }
        public LinearLayout GalmeDorRecipeMessageSyncing { get { return (SavedRecipes?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMsgSyncing)); } }
        public TextView GalmeDorCollectionLinkBrowseRecipes { get { return (SavedRecipes?.FindViewById<TextView>(Resource.Id.galmedorLinkBrowseRecipes)); } }
        /// <summary>
        /// Text set by UpdateSyncRecipeStatus while saved recipes are syncing.
        /// </summary>
        public TextView GalmeDorSaveRecipesStatus { get { return (SavedRecipes?.FindViewById<TextView>(Resource.Id.galmedorSyncRecipesStatus)); } }

        /// <summary>
        /// Inflated lazily like SavedRecipes. It is attached to the tab container only while the
        /// collections tab is selected, but ShowMessageNoContent updates its blocks on every call.
        /// </summary>
        public View GalmeDorCollections { get { return _galmeDorCollections ?? (_galmeDorCollections = Inflater?.Inflate(Resource.Layout.view_galmeDor_collections, null)); } }
        public RecyclerView GalmeDorCollectionsList { get { return (GalmeDorCollections?.FindViewById<RecyclerView>(Resource.Id.userCollectionsList)); } }
        public LinearLayout GalmeDorCollectionContextMenu { get { return GalmeDorCollections?.FindViewById<LinearLayout>(Resource.Id.userCollectionContextMenu); } }
        /// <summary>
        /// The same resource ids as the recipe blocks, but looked up inside the collections
        /// sub-view, so they resolve to that layout's own widgets.
        /// </summary>
        public LinearLayout GalmeDorCollectionMainBlockWithListItems { get { return GalmeDorCollections?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMainBlock); } }
        public LinearLayout GalmeDorCollectionMessageBlockWithNoListItems { get { return GalmeDorCollections?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMsgBlock); } }
        public LinearLayout GalmeDorCollectionMessageSyncing { get { return GalmeDorCollections?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMsgSyncing); } }
        public TextView GalmeDorCollectionLinkCreateCollection { get { return (GalmeDorCollections?.FindViewById<TextView>(Resource.Id.galmedorLinkCreateCollection)); } }
        public TextView GalmeDorCollectionStatus { get { return (GalmeDorCollections?.FindViewById<TextView>(Resource.Id.galmedorCollectionStatus)); } }
        /// <summary>
        /// Resolved from SimpleIoc on every access, so each click or menu opening reads the
        /// maintenance flags as they are at that moment.
        /// </summary>
        private IMaintenanceConfig MaintenanceConfig { get { return SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig; } }

        /// <summary>
        /// The cookbooks sub-view has no swipe refresh and no syncing block. Its list is bound
        /// without a header or adverts.
        /// </summary>
        public View GalmeDorCookbooks { get { return _galmeDorCookbooks ?? (_galmeDorCookbooks = Inflater?.Inflate(Resource.Layout.view_galmeDor_cookBooks, null)); } }
        public RecyclerView GalmeDorCookBookList { get { return (GalmeDorCookbooks?.FindViewById<RecyclerView>(Resource.Id.cookBooksList)); } }
        public LinearLayout GalmeDorCookBookMainBlockWithListItems { get { return GalmeDorCookbooks?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMainBlock); } }
        public LinearLayout GalmeDorCookBookMessageBlockWithNoListItems { get { return GalmeDorCookbooks?.FindViewById<LinearLayout>(Resource.Id.galmedorRecipeMsgBlock); } }
        #endregion

        public override string DefaultPageTitle => "GalmeDor";
        public override string Key => "galmedor";
        public override string SelectedTabKey => "galmedor";
        /// <summary>
        /// Resolved in OnCreate; all loading, filtering and list data go through it.
        /// </summary>
        private GalmeDorViewModel ViewModel { get; set; }
        /// <summary>
        /// Set in OnCreate only when Arguments is non-null; otherwise it keeps the enum default,
        /// Recipes.
        /// </summary>
        private TabIndex TabID { get; set; }
        /// <summary>
        /// Read in three places: the span lookup, the advert frequency (+1) and the click handlers,
        /// which subtract one from the adapter position. Position 0 of the recipe and collection
        /// lists is the header view.
        /// </summary>
        private readonly bool AddHeaderViewToRecycler = true;

        /// <summary>
        /// The empty Bundle makes the args != null branch in OnCreate run, so TabID comes from the
        /// static last-tab state instead of staying at its default.
        /// </summary>
        public static GalmeDorPage NewInstance()
        {
            return new GalmeDorPage()
            {
                Arguments = new Bundle()
            };
        }

        /// <summary>
        /// Runs before any view exists. It only resolves the view model and decides the starting
        /// tab; views are wired later in OnViewCreated.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            HideToolbarBackButton();

            // get ViewModel
            ViewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<GalmeDorViewModel>();
            UserDialogsHelper.Instance.Bind(ViewModel);

            // Example: arguments holding "tab" = 1 give TabIndex.Collections. Arguments without
            // the key give whatever tab the page last showed in this process.
            var args = Arguments;
            if (args != null)
                TabID = args.ContainsKey(MGF_TAB_ARGUMENT) ? (TabIndex)args.GetInt(MGF_TAB_ARGUMENT) : _savedTabSelectionState;
        }

        /// <summary>
        /// Undoes what OnViewCreated and ShowMessageNoContent set up, so the view model and the
        /// syncing service stop calling into a fragment whose views are gone.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Cached sub-views belong to the destroyed hierarchy, so they are dropped and inflated
            // again on the next OnCreateView.
            InitSubViews();

            // Clear advert slots registered in binder (in some cases binders are kept in garbage collector)
            _recipeBinder?.ClearAdverts();
            _collectionBinder?.ClearAdverts();

            // Nulled so the next populate call does not clear adverts on a binder that was already
            // cleared here.
            _recipeBinder = null;
            _collectionBinder = null;

            // Matches the subscription at the end of OnViewCreated; without it, busy-dialog
            // changes would trigger LoadData and RefreshCurrentTab for a page without a view.
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

            _recipeHeaderView = null;

            // The same three handlers that ShowMessageNoContent subscribes while a sync is in
            // progress.
            SyncingStatusService.Instance.UnsubscribeRecipesHandler(UpdateSyncRecipeStatus);
            SyncingStatusService.Instance.UnsubscribeRecipesDisplayHandler(RecipesReadyForDisplay);
            SyncingStatusService.Instance.UnsubscribeCollectionsDisplayHandler(CollectionsReadyForDisplay);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The root layout holds the tab buttons, the preloader, the main content and the
            // tabContent frame that the populate methods fill.
            View rootView = Initialise(inflater, container, Resource.Layout.view_galmeDor);

            // Clears any sub-views cached from an earlier view so the lazy properties inflate
            // against this new root.
            InitSubViews();

            // LIFECYCLE-2017
            // Hide keyboard when tapping from the top sort dropdown list to the main area
            rootView.FocusableInTouchMode = true;
            rootView.Focusable = true;
            rootView.RequestFocus();

            return rootView;
        }

        /// <summary>
        /// An async void lifecycle override. Everything after the LoadData await runs later on the
        /// UI thread, which is why CheckFragmentSafe is tested before touching views again.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            //Step 1
            base.OnViewCreated(view, savedInstanceState);

            // Inflated once per view creation and kept in _recipeHeaderView, so RefreshCurrentTab
            // rebinds the recipes list with the same header and keeps the spinner selection and
            // search text.
            var headerView = Inflater?.Inflate(Resource.Layout.view_halftile_textheader_sort, null);
            _recipeHeaderView = headerView;
            var tab = view.FindViewById<RadioButton>(Resource.Id.tabRecipes);
            tab.Click += (s, e) =>
            {
                PopulateRecipesTabContent(view, headerView);
            };

            tab = view.FindViewById<RadioButton>(Resource.Id.tabCollections);
            tab.Click += (s, e) =>
            {
                PopulateCollectionsTabContent(view);
            };

            tab = view.FindViewById<RadioButton>(Resource.Id.tabCookbooks);
            tab.Click += (s, e) =>
            {
                PopulateCookbooksTabContent(view);
            };


            // The create button and the create link both check DisableNewCollectionValue at click
            // time and show the maintenance dialog instead of the new-collection dialog when it is
            // set.
            var btn = view.FindViewById<LinearLayout>(Resource.Id.btnCreateNewCollection);
            btn.Click += (s, e) =>
            {
                if (MaintenanceConfig.DisableNewCollectionValue)
                {
                    Dialogs.ShowMaintenanceRestrictedFunctionDialog(Activity);
                }
                else
                {
                    BtnCreateNewCollection_onClick(view);
                }
            };

            GalmeDorCollectionLinkCreateCollection.Click += (s, e) =>
            {
                if (MaintenanceConfig.DisableNewCollectionValue)
                {
                    Dialogs.ShowMaintenanceRestrictedFunctionDialog(Activity);
                }
                else
                {
                    BtnCreateNewCollection_onClick(view);
                }
            };

            // The empty-recipes message offers a link back to the home page.
            GalmeDorCollectionLinkBrowseRecipes.Click += (s, e) =>
            {
                NavigationHelper.NavigateHomePage();
            };

            //Step 2 

            ArrayAdapter<string> sortDropDown =
                new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleSpinnerItem, ViewModel.RecipeSortOptions.ToArray());
            // The spinner entries come from ViewModel.RecipeSortOptions in list order, so spinner
            // position n matches SelectedRecipeSortIndex n.
            sortDropDown.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            var spinner = headerView.FindViewById<Spinner>(Resource.Id.sortOrder);
            spinner.Adapter = sortDropDown;
            //Step 3
            spinner.SetPadding(0, 0, 6, 0);
            // The handler returns early when the chosen position equals the current sort index, so
            // a selection event for the index already in use does not refilter.
            spinner.ItemSelected += spinner_ItemSelected;

            // LIFECYCLE-1421
            // Attach listener for the search button
            var searchField = headerView.FindViewById<EditText>(Resource.Id.searchKeywords);
            var searchFieldClear = headerView.FindViewById<Button>(Resource.Id.searchKeywordsClear);
            // The search wiring runs only when the header layout contains the search field; the
            // clear button is checked separately.
            if (searchField != null)
            {
                // Only the Search IME action filters and hides the keyboard. Any other action sets
                // Handled to false so the platform still processes it.
                searchField.EditorAction += (sender, e) =>
                {
                    if (e.ActionId == Android.Views.InputMethods.ImeAction.Search)
                    {
                        FilterRecipes(view, searchField.Text);
                        UIHelper.HideKeyboard(null);
                    }
                    else
                        e.Handled = false;
                };

                searchField.TextChanged += (sender, e) =>
                {
                    // The clear button is visible only while the field has text. Typing "a" shows
                    // it, and deleting back to "" hides it.
                    searchFieldClear.Visibility = searchField.Text != "" ? ViewStates.Visible : ViewStates.Gone;
                };

                if (searchFieldClear != null)
                {
                    searchFieldClear.Click += (s, e) =>
                    {
                        // Clearing the text and filtering with the empty string removes the
                        // keyword filter, and the tab is then rebuilt from the filtered lists.
                        searchField.Text = "";
                        FilterRecipes(view, searchField.Text);
                        RefreshCurrentTab();
                    };
                }
            }

            // LIFECYCLE-1679
            GalmeDorRecipeMainBlockWithListItems.Touch += delegate (object s, View.TouchEventArgs e)
            {
                // Only the finger-up action hides the keyboard, so a tap or a scroll over the
                // recipe list dismisses it once the gesture ends.
                if (e.Event.Action == MotionEventActions.Up)
                {
                    UIHelper.HideKeyboard(null);
                }
            };

            // LIFECYCLE-2017
            searchField.ClearFocus();

            SetToolbarTitle(DefaultPageTitle);

            // Data loads only on a fresh creation. When the view is restored from saved state, the
            // view model's current data is displayed without reloading.
            if (savedInstanceState == null)
            {
                await ViewModel.LoadData(IsBackNavigation);
            }

            // After the await, the fragment may already be detached; returning here stops it from
            // touching views that no longer exist.
            if (!CheckFragmentSafe()) return;


            // Determine which tab to select (old savedInstanceState might hold state from before layout change)
            var tabKey = _currentTabKey;

            if (string.IsNullOrEmpty(_currentTabKey))
            {
                // defineTab key depending on passed argument or last selected tab option
                if (TabID == TabIndex.Collections)
                    tabKey = COLLECTIONS_TAB;
                else if (TabID == TabIndex.Cookbooks)
                    tabKey = COOKBOOKS_TAB;
                else
                    tabKey = RECIPES_TAB;
            }

            if (savedInstanceState != null)
            {
                // Get last tab selection state
                tabKey = savedInstanceState.GetString("_currentTabKey", RECIPES_TAB);
            }

            // select tab of proper content
            switch (tabKey)
            {
                case RECIPES_TAB:
                    PopulateRecipesTabContent(view, headerView);
                    break;
                case COLLECTIONS_TAB:
                    PopulateCollectionsTabContent(view);
                    break;
                case COOKBOOKS_TAB:
                    PopulateCookbooksTabContent(view);
                    break;
                // An unknown key falls back to the recipes tab, the same as RECIPES_TAB.
                default:
                    PopulateRecipesTabContent(view, headerView);
                    break;
            }

            // Swaps the preloader for the main content once the first tab has been populated.
            ShowMainContent(view);

            // Subscribed only after the initial load and population, so busy-state changes during
            // that first LoadData do not trigger a second reload.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            if (savedInstanceState == null)
            {
                // Sent only on a fresh creation, so recreating the view from saved state does not
                // send the screen view again.
                AnalyticsHelper.SendViewWithCustomDimension(ViewModel.GetScreenName(),
                    new[]
                    {
                        (6, "hub"),
                        (5, "hub")
                    });
            }

            // Pull-to-refresh is set up on the recipes and collections sub-views only; the
            // cookbooks tab has none.
            InitSwipeRefresh(SavedRecipes, Resource.Id.swipeRefresh);
            InitSwipeRefresh(GalmeDorCollections, Resource.Id.swipeRefreshUserCollections);
        }

        /// <summary>
        /// Expects the given id to exist inside the given view. The refresh reloads with
        /// isBackNavigation false, rebuilds the current tab, and only then clears Refreshing, so
        /// the indicator stays visible for the whole load.
        /// </summary>
        private void InitSwipeRefresh(View view, int id)
        {
            var swipeToRefresh = view.FindViewById<SwipeRefreshLayout>(id);
            swipeToRefresh.SetColorSchemeResources(Resource.Color.very_dark_pink, Resource.Color.mgf_dark_pink, Resource.Color.very_dark_pink);
            swipeToRefresh.Refresh += async (s, e) =>
            {
                await ViewModel.LoadData(false);
                RefreshCurrentTab();
                swipeToRefresh.Refreshing = false;
            };

        }

        private View _recipeHeaderView;

        /// <summary>
        /// Reacts only to IsDialogBusy once the view model has loaded. While busy it shows a
        /// loading dialog. When busy ends it hides the dialog, reloads with isBackNavigation true,
        /// calls UploadToGalmeDor and rebuilds the visible tab, so edits made through a dialog
        /// appear in the list.
        /// </summary>
        private async void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDialogBusy" && ViewModel.IsLoaded)
            {
                if (ViewModel.IsDialogBusy)
                {
                    UserDialogs.Instance.ShowLoading("Please wait...");
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    await ViewModel.LoadData(isBackNavigation: true);
                    ViewModel.UploadToGalmeDor();
                    RefreshCurrentTab();
                }
            }

        }

        /// <summary>
        /// Re-runs the populate method for the current key so the lists are rebound after their
        /// data changes. The cookbooks key falls to default and does nothing. If View is null, as
        /// after OnDestroyView, the call is a no-op.
        /// </summary>
        private void RefreshCurrentTab()
        {
            var fullView = View;
            if (View != null)
            {
                switch (_currentTabKey)
                {
                    case RECIPES_TAB: PopulateRecipesTabContent(fullView, _recipeHeaderView); break;
                    case COLLECTIONS_TAB: PopulateCollectionsTabContent(fullView); break;
                    default:
                        break;
                }


            }
        }

        /// <summary>
        /// Stores the current tab key, which may be null, for OnViewCreated to read back when the
        /// view is restored.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutString("_currentTabKey", _currentTabKey);

        }

        /// <summary>
        /// Both lookups are null-checked, so a root layout without a preloader or main content
        /// block is left unchanged; the empty-state blocks are then updated.
        /// </summary>
        private void ShowMainContent(View view)
        {
            // pre loader
            var preLoader = view.FindViewById<LinearLayout>(Resource.Id.preLoader);
            if (preLoader != null)
                preLoader.Visibility = ViewStates.Gone;

            // main content
            var mainContent = view.FindViewById<LinearLayout>(Resource.Id.mainContent);
            if (mainContent != null)
                mainContent.Visibility = ViewStates.Visible;

            ShowMessageNoContent();
        }

        /// <summary>
        /// Example with a device width of 1080: 1080 / 226 gives 4 columns, and the tablet
        /// constants are used. With a hypothetical frequency of 3 and start of 2, the advert
        /// frequency becomes 4 × 3 + 1 = 13 and the start 2 × 4 = 8. A width of 480 or less uses 2
        /// columns and the mobile constants.
        /// </summary>
        private void PopulateRecipesTabContent(View view, View headerView)
        {
            if (SavedRecipes == null || view == null) return;

            var mainContent = view.FindViewById<FrameLayout>(Resource.Id.tabContent);
            var ctxMenu = view.FindViewById<LinearLayout>(Resource.Id.btnCreateNewCollection);

            // The tab key and the static last-tab state are set before any rendering, so later
            // refreshes and new instances of the page target this tab.
            _currentTabKey = RECIPES_TAB;
            _savedTabSelectionState = TabIndex.Recipes;

            SetTabState(view, true, false, false);

            ctxMenu.Visibility = ViewStates.Gone;
            // The cached sub-view may already be a child of this frame from an earlier call.
            // Removing all children first detaches it, since Android refuses to add a view that
            // already has a parent.
            mainContent.RemoveAllViews();
            mainContent.AddView(SavedRecipes);

            //Advert placement

            int gridColumnsCount = 2;
            if (DeviceHelper.DeviceWidth > 480)
            {
                gridColumnsCount = DeviceHelper.DeviceWidth / 226;
            }
            int startIndex = (DeviceHelper.DeviceWidth > 480) ? ViewModel.ADVERT_COLL_STARTINDEX_TABLET : ViewModel.ADVERT_COLL_STARTINDEX_MOBILE;
            int advertFrequency = (DeviceHelper.DeviceWidth > 480) ? ViewModel.ADVERT_COLL_FREQUENCY_TABLET : ViewModel.ADVERT_COLL_FREQUENCY_MOBILE;



            advertFrequency = (gridColumnsCount * advertFrequency) + 1; //+1 for the header view
            startIndex *= gridColumnsCount;

            // The advert positions returned here go to both the span lookup and the binder, so the
            // grid layout and the bound items use the same advert positions.
            var adIndexList = ViewModel.UpdateMGFRecipeAdSlots(advertFrequency, startIndex);

            GridLayoutManager gridLayoutManager = new GridLayoutManager(this.Activity, gridColumnsCount, GridLayoutManager.Vertical, false);
            gridLayoutManager.SetSpanSizeLookup(new AdvertSpanSizeLookup(adIndexList, gridColumnsCount, AddHeaderViewToRecycler));
            SavedRecipesList.SetLayoutManager(gridLayoutManager);

            // Each populate call builds a new binder. The previous one has its advert slots
            // cleared first so they are not left registered.
            if (_recipeBinder != null)
                _recipeBinder.ClearAdverts();

            _recipeBinder = new BindingHelper();
            _recipeBinder.LeftMarginOffsetDp = 10;
            // Binds the list that interleaves recipes with adverts, so click positions index
            // FilteredSavedRecipesWithAdverts rather than the plain filtered list.
            _recipeBinder.BindCompactListCollectionWithAds(ViewModel.FilteredSavedRecipesWithAdverts, SavedRecipesList, Resource.Layout.listitem_recipeSaved, adIndexList, OnSavedRecipeItemClick, headerView);

            ShowMessageNoContent();
        }

        private BindingHelper _recipeBinder;
        private BindingHelper _collectionBinder;

        /// <summary>
        /// Follows the same steps as the recipes tab but uses the collections lists, one column on
        /// narrow screens, a divisor of 232 on wide ones, and shows the create-collection button.
        /// </summary>
        private void PopulateCollectionsTabContent(View view)
        {
            if (GalmeDorCollections == null || view == null) return;

            _currentTabKey = COLLECTIONS_TAB;
            _savedTabSelectionState = TabIndex.Collections;

            var mainContent = view.FindViewById<FrameLayout>(Resource.Id.tabContent);
            var ctxMenu = view.FindViewById<LinearLayout>(Resource.Id.btnCreateNewCollection);
            // A new header is inflated on every call, unlike the recipes header, which is kept
            // across refreshes.
            var headerView = Inflater?.Inflate(Resource.Layout.view_halftile_textonly_sort, null); //DataBinding, pass in header title view

            SetTabState(view, false, true, false);

            ctxMenu.Visibility = ViewStates.Visible;
            mainContent.RemoveAllViews();
            mainContent.AddView(GalmeDorCollections);

            //Advert placement

            int gridColumnsCount = 1;
            if (DeviceHelper.DeviceWidth > 480)
            {
                // Example: a width of 1080 gives 1080 / 232 = 4 columns; a width of 600 gives 2.
                gridColumnsCount = DeviceHelper.DeviceWidth / 232;
            }
            int startIndex = (DeviceHelper.DeviceWidth > 480) ? ViewModel.ADVERT_COLL_STARTINDEX_TABLET : ViewModel.ADVERT_COLL_STARTINDEX_MOBILE;
            int advertFrequency = (DeviceHelper.DeviceWidth > 480) ? ViewModel.ADVERT_COLL_FREQUENCY_TABLET : ViewModel.ADVERT_COLL_FREQUENCY_MOBILE;

            advertFrequency = (gridColumnsCount * advertFrequency) + 1; //+1 for the header incl. sort views
            startIndex *= gridColumnsCount;

            var adIndexList = ViewModel.UpdateMGFCollectionAdSlots(advertFrequency, startIndex);

            GridLayoutManager gridLayoutManager = new GridLayoutManager(this.Activity, gridColumnsCount, GridLayoutManager.Vertical, false);
            gridLayoutManager.SetSpanSizeLookup(new AdvertSpanSizeLookup(adIndexList, gridColumnsCount, AddHeaderViewToRecycler));
            GalmeDorCollectionsList.SetLayoutManager(gridLayoutManager);

            // SdkInt above 20 means API level 21 and later, the versions that expose
            // NestedScrollingEnabled on a view.
            if ((int)Build.VERSION.SdkInt > 20) //add this if statement to disable scrollbar on Lemon
            {
                GalmeDorCollectionsList.NestedScrollingEnabled = false;
            }

            // The old collection binder's adverts are cleared before the new binder replaces it.
            if (_collectionBinder != null)
                _collectionBinder.ClearAdverts();

            _collectionBinder = new BindingHelper();
            _collectionBinder.LeftMarginOffsetDp = 10;
            _collectionBinder.BindUserCollectionListWithAds(ViewModel.UserCollectionsWithAdverts, GalmeDorCollectionsList, Resource.Layout.list_user_collection_header, adIndexList, OnUserCollectionItemClick, headerView);
            ShowMessageNoContent();
        }

        /// <summary>
        /// Async: the first time the cookbooks list is empty it is loaded before binding. If the
        /// load still returns nothing, the next opening tries again.
        /// </summary>
        private async void PopulateCookbooksTabContent(View view)
        {
            if (GalmeDorCookbooks == null || view == null) return;

            var mainContent = view.FindViewById<FrameLayout>(Resource.Id.tabContent);
            var ctxMenu = view.FindViewById<LinearLayout>(Resource.Id.btnCreateNewCollection);

            _currentTabKey = COOKBOOKS_TAB;
            _savedTabSelectionState = TabIndex.Cookbooks;

            SetTabState(View, false, false, true);

            ctxMenu.Visibility = ViewStates.Gone;
            mainContent.RemoveAllViews();

            mainContent.AddView(GalmeDorCookbooks);

            if (ViewModel.Cookbooks.Count == 0)
            {
                await ViewModel.LoadCookbookData();
            }

            // Checked again after the await because the view may have been destroyed while the
            // cookbooks were loading.
            if (GalmeDorCookbooks == null || View == null) return;

            int gridColumnsCount = 1;
            if (DeviceHelper.DeviceWidth > 480)
            {
                gridColumnsCount = DeviceHelper.DeviceWidth / 232;
            }

            GridLayoutManager gridLayoutManager = new GridLayoutManager(this.Activity, gridColumnsCount, GridLayoutManager.Vertical, false);
            GalmeDorCookBookList.SetLayoutManager(gridLayoutManager);
            if ((int)Build.VERSION.SdkInt > 20) //add this if statement to disable scrollbar on Lemon
            {
                GalmeDorCookBookList.NestedScrollingEnabled = false;
            }

            // No header and no adverts here, so OnCookbookItemClick uses the adapter position
            // unchanged. The binder is not kept, so OnDestroyView has none to clear for this tab.
            BindingHelper.NewInstance.BindCookbookList(ViewModel.Cookbooks, GalmeDorCookBookList, Resource.Layout.listitem_cookbooks, OnCookbookItemClick);

            ShowMessageNoContent();
        }

        /// <summary>
        /// Exactly one flag is true in every call in this class, so only the chosen button is shown
        /// as selected.
        /// </summary>
        private void SetTabState(View view, bool recipesSelected, bool collectionSelected, bool cookbooksSelected)
        {
            var recipesTab = view.FindViewById<RadioButton>(Resource.Id.tabRecipes);
            var collectionsTab = view.FindViewById<RadioButton>(Resource.Id.tabCollections);
            var cookbooksTab = view.FindViewById<RadioButton>(Resource.Id.tabCookbooks);

            recipesTab.SetTabSelectedState(recipesSelected);
            collectionsTab.SetTabSelectedState(collectionSelected);
            cookbooksTab.SetTabSelectedState(cookbooksSelected);
        }

        /// <summary>
        /// A non-empty custom message replaces the text; otherwise the status is appended, so a
        /// status of "3/10" gives "Syncing your recipes 3/10".
        /// </summary>
        private void UpdateSyncRecipeStatus(string status, string customMessage)
        {
            if (!string.IsNullOrEmpty(customMessage))
            {
                GalmeDorSaveRecipesStatus.Text = customMessage;
            }
            else
            {
                GalmeDorSaveRecipesStatus.Text = "Syncing your recipes " + status;
            }
        }

        /// <summary>
        /// Acts only while the saved-recipe list is still empty. It reloads, then rebuilds the
        /// recipes tab only if that tab is showing; other tabs pick up the data when they are next
        /// selected.
        /// </summary>
        private async void RecipesReadyForDisplay()
        {
            if (ViewModel.AllSavedRecipes.Count == 0)
            {
                await ViewModel.LoadData(isBackNavigation: false);

                if (string.Equals(_currentTabKey, RECIPES_TAB))
                {
                    RefreshCurrentTab();
                }
            }
        }

        /// <summary>
        /// The same pattern for collections: reload only while the list is empty, rebuild only when
        /// the collections tab is current.
        /// </summary>
        private async void CollectionsReadyForDisplay()
        {
            if (ViewModel.UserCollections.Count == 0)
            {
                await ViewModel.LoadData(isBackNavigation: false);

                if (string.Equals(_currentTabKey, COLLECTIONS_TAB))
                {
                    RefreshCurrentTab();
                }
            }
        }

        /// <summary>
        /// Called from ShowMainContent and from each populate method, so it runs many times.
        /// Unsubscribing first keeps repeated calls from stacking duplicate handlers; each handler
        /// is subscribed again only while its sync is still running.
        /// </summary>
        private void ShowMessageNoContent()
        {
            SyncingStatusService.Instance.UnsubscribeRecipesHandler(UpdateSyncRecipeStatus);
            SyncingStatusService.Instance.UnsubscribeRecipesDisplayHandler(RecipesReadyForDisplay);
            SyncingStatusService.Instance.UnsubscribeCollectionsDisplayHandler(CollectionsReadyForDisplay);

            // Uses AllSavedRecipes rather than the filtered list, so a search with no matches
            // keeps the main block visible. FilterRecipes shows the separate no-results view
            // instead.
            if (ViewModel.AllSavedRecipes.Count == 0)
            {
                GalmeDorRecipeMainBlockWithListItems.Visibility = ViewStates.Gone;

                if (SyncingStatusService.Instance.IsSyncingSavedRecipes)
                {
                    SyncingStatusService.Instance.SubscribeRecipesHandler(UpdateSyncRecipeStatus);
                    SyncingStatusService.Instance.SubscribeRecipesDisplayHandler(RecipesReadyForDisplay);
                    GalmeDorRecipeMessageBlockWithNoListItems.Visibility = ViewStates.Gone;
                    GalmeDorRecipeMessageSyncing.Visibility = ViewStates.Visible;
                }
                else
                {
                    GalmeDorRecipeMessageBlockWithNoListItems.Visibility = ViewStates.Visible;
                    GalmeDorRecipeMessageSyncing.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                GalmeDorRecipeMainBlockWithListItems.Visibility = ViewStates.Visible;
                GalmeDorRecipeMessageBlockWithNoListItems.Visibility = ViewStates.Gone;
                GalmeDorRecipeMessageSyncing.Visibility = ViewStates.Gone;
            }


            if (ViewModel.UserCollections.Count == 0)
            {
                GalmeDorCollectionMainBlockWithListItems.Visibility = ViewStates.Gone;

                // Collections check IsStillSyncing, not IsSyncingSavedRecipes, and subscribe only
                // the display handler, since there is no collection status text to update.
                if (SyncingStatusService.Instance.IsStillSyncing)
                {
                    SyncingStatusService.Instance.SubscribeCollectionsDisplayHandler(CollectionsReadyForDisplay);
                    GalmeDorCollectionMessageBlockWithNoListItems.Visibility = ViewStates.Gone;
                    GalmeDorCollectionMessageSyncing.Visibility = ViewStates.Visible;
                }
                else
                {
                    GalmeDorCollectionMessageBlockWithNoListItems.Visibility = ViewStates.Visible;
                    GalmeDorCollectionMessageSyncing.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                GalmeDorCollectionMainBlockWithListItems.Visibility = ViewStates.Visible;
                GalmeDorCollectionMessageBlockWithNoListItems.Visibility = ViewStates.Gone;
                GalmeDorCollectionMessageSyncing.Visibility = ViewStates.Gone;
            }

            // Cookbooks have no syncing state: the message block is shown whenever the list is
            // empty.
            if (ViewModel.Cookbooks.Count == 0)
            {
                GalmeDorCookBookMainBlockWithListItems.Visibility = ViewStates.Gone;
                GalmeDorCookBookMessageBlockWithNoListItems.Visibility = ViewStates.Visible;
            }
            else
            {
                GalmeDorCookBookMainBlockWithListItems.Visibility = ViewStates.Visible;
                GalmeDorCookBookMessageBlockWithNoListItems.Visibility = ViewStates.Gone;
            }
        }

        #region Events
        #region Interface ICtxMenu
        /// <summary>
        /// The share entry is added only when the recipe has a website URL. menuIndex sets the
        /// ordering, so share comes first when present. Add and remove are always added, enabled
        /// according to the maintenance flags at the moment the menu opens.
        /// </summary>
        public void ShowContextMenuForRecipe(IRecipeSummary recipe, View achorView)
        {
            PopupMenu popup = new PopupMenu(Activity, achorView);

            int menuIndex = 1;
            if (recipe?.WebsiteUrl != null)
            {
                popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_SHARE_RECIPE, menuIndex, Resource.String.actionMenu_ShareRecipe); // Share recipe
                menuIndex++;
            }
            IMenuItem itemAddToColl = popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_ADD_TO_COLLECTION, menuIndex, Resource.String.actionMenu_AddToCollection);  // Add to Collection
            menuIndex++;
            IMenuItem itemRemoveRecipe = popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_REMOVE_RECIPE, menuIndex, Resource.String.actionMenu_RemoveRecipe); // Remove Recipe
            menuIndex++;

            popup.MenuItemClick += delegate (object s, PopupMenu.MenuItemClickEventArgs e)
            {

                // The popup is dismissed before dispatching, and the selection is matched by item
                // id, so the order numbers do not affect which action runs.
                popup.Dismiss(); // hide window
                if (e.Item.ItemId == Dialogs.CONTEXT_MENU_ADD_TO_COLLECTION)
                {
                    ShowAddToCollectionDialog(recipe);
                }
                else if (e.Item.ItemId == Dialogs.CONTEXT_MENU_REMOVE_RECIPE)
                {
                    RemoveRecipeDialog(recipe);
                }
                else if (e.Item.ItemId == Dialogs.CONTEXT_MENU_SHARE_RECIPE)
                {
                    ShareRecipeDialog(recipe, screenName: ViewModel.GetScreenName());
                }

            };

            itemAddToColl.SetEnabled(!MaintenanceConfig.DisableAddRecipeToCollectionValue);
            itemRemoveRecipe.SetEnabled(!MaintenanceConfig.DisableRemoveRecipeValue);
            popup.Show(); // display menu
        }

        /// <summary>
        /// The same layout as the recipe menu: share appears only with a website URL, while rename
        /// and remove are always added and enabled according to the maintenance flags.
        /// </summary>
        public void ShowContextMenuForCollection(IUserCollection collection, View achorView)
        {
            PopupMenu popup = new PopupMenu(Activity, achorView);

            int menuIndex = 1;
            if (collection?.WebsiteUrl != null)
            {
                popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_SHARE_COLLECTION, menuIndex, Resource.String.actionMenu_ShareCollection); // Share Collection
                menuIndex++;
            }
            IMenuItem itemRename = popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_RENAME_COLLECTION, menuIndex, Resource.String.actionMenu_RenameCollection); // Rename Collection
            menuIndex++;
            IMenuItem itemRemove = popup.Menu.Add(Menu.None, Dialogs.CONTEXT_MENU_REMOVE_COLLECTION, menuIndex, Resource.String.actionMenu_RemoveCollection); // Remove Collection

            itemRename.SetEnabled(!MaintenanceConfig.DisableRenameCollectionValue);
            itemRemove.SetEnabled(!MaintenanceConfig.DisableDeleteCollectionValue);
            popup.MenuItemClick += delegate (object s, PopupMenu.MenuItemClickEventArgs e)
            {
                popup.Dismiss();

                if (e.Item.ItemId == Dialogs.CONTEXT_MENU_RENAME_COLLECTION)
                {
                    RenameCollectionDialog(collection);
                }
                else if (e.Item.ItemId == Dialogs.CONTEXT_MENU_REMOVE_COLLECTION)
                {
                    RemoveCollectionDialog(collection);
                }
                else if (e.Item.ItemId == Dialogs.CONTEXT_MENU_SHARE_COLLECTION)
                {
                    ShareCollectionDialog(collection);
                }
            };

            popup.Show();
        }

        /// <summary>
        /// The try surrounds the await, so failures from the awaited dialog task are logged too; an
        /// exception escaping an async void method could not be caught by the caller.
        /// </summary>
        private async void ShowAddToCollectionDialog(IRecipeSummary recipe)
        {
            try
            {
                await Dialogs.ShowAddToCollectionDialog(Activity, recipe, false);
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// The wrappers below log any exception thrown while opening the dialog or share sheet
        /// instead of letting it leave the menu click handler.
        /// </summary>
        private void RemoveRecipeDialog(IRecipeSummary recipe)
        {
            try
            {
                Dialogs.ShowRemoveRecipeDialog(Activity, recipe);
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void ShareRecipeDialog(IRecipeSummary recipe, string screenName)
        {
            try
            {
                Sharing.ShowShareSheet(this, recipe, screenName);
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void RenameCollectionDialog(IUserCollection collection)
        {
            try
            {
                Dialogs.ShowRenameCollectionDialog(Activity, collection);
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void RemoveCollectionDialog(IUserCollection collection)
        {
            try
            {
                Dialogs.ShowRemoveCollectionDialog(Activity, collection);
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void ShareCollectionDialog(IUserCollection collection)
        {
            try
            {
                Sharing.ShowShareSheet(this, collection, screenName: ViewModel.GetScreenName());
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        #endregion

        // List Recipe Sorting
        private async void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Assigns the new index and refilters only when the position differs from the current
            // sort index, then rebuilds the visible tab from the reordered lists.
            if (ViewModel.SelectedRecipeSortIndex != e.Position)
            {
                ViewModel.SelectedRecipeSortIndex = e.Position;
                await ViewModel.ApplyFiltersToRecipes();
                RefreshCurrentTab();
            }
        }

        public void BtnCreateNewCollection_onClick(View view)
        {
            try
            {
                Dialogs.ShowNewCollectionDialog(Activity);
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Adapter position 0 is the header, so position 5 maps to item 4 of
        /// FilteredSavedRecipesWithAdverts. The list includes advert entries, so the index counts
        /// them as well.
        /// </summary>
        private void OnSavedRecipeItemClick(object sender, int index)
        {
            if (AddHeaderViewToRecycler)
            {
                index = index - 1; //for the header view
            }

            if (index < ViewModel.FilteredSavedRecipesWithAdverts.Count)
            {
                NavigationHelper.NavigateRecipeDetails(ViewModel.FilteredSavedRecipesWithAdverts[index]);
            }
        }

        /// <summary>
        /// Uses the same header offset as the recipes list. It navigates by the collection's
        /// ClientId from the entry in UserCollectionsWithAdverts.
        /// </summary>
        private void OnUserCollectionItemClick(object sender, int index)
        {
            if (AddHeaderViewToRecycler)
            {
                index = index - 1; //for the header view
            }

            if (index < ViewModel.UserCollectionsWithAdverts.Count)
            {
                NavigationHelper.NavigateUserCollection(ViewModel.UserCollectionsWithAdverts[index].Collection.ClientId);
            }
        }

        /// <summary>
        /// The cookbook list has no header, so the position is used as is, and the bound check
        /// guards against positions past the end.
        /// </summary>
        private void OnCookbookItemClick(object sender, int index)
        {
            if (index < ViewModel.Cookbooks.Count)
            {
                NavigationHelper.NavigateRecipeCookbook(ViewModel.Cookbooks[index].Id);
            }
        }

        #region Search

        /// <summary>
        /// Sets the keywords, reapplies sort and filters, and rebuilds the tab. It then shows the
        /// no-results view instead of the list when FilteredSavedRecipes, which excludes adverts,
        /// is empty.
        /// </summary>
        private async void FilterRecipes(View view, string keywords)
        {
            ViewModel.RecipeKeywords = keywords;
            await ViewModel.ApplyFiltersToRecipes();
            RefreshCurrentTab();
            GalmeDorSavedRecipesListNoResults.Visibility = ViewModel.FilteredSavedRecipes.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            SavedRecipesList.Visibility = ViewModel.FilteredSavedRecipes.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        #endregion

        #endregion
        /// <summary>
        /// The member order fixes the ints read from the "tab" argument in OnCreate: 0 is Recipes,
        /// 1 is Collections, 2 is Cookbooks. Reordering the members would change which tab a stored
        /// number opens.
        /// </summary>
        public enum TabIndex
        {
            Recipes,
            Collections,
            Cookbooks
        }
    }
}

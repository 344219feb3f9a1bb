/*
 * Shows search results for one keyword across three tabs: recipes, collections and member recipes.
 * Each tab is a lazily inflated subview that is swapped into a shared frame and bound to a
 * one-column recycler list with advert slots mixed in. OnViewCreated reads the keyword, loads the
 * view model's data on a fresh start, wires the tab clicks and then shows the saved or remembered
 * tab. Each tab switch first saves the outgoing list's scroll position, then rebuilds the incoming
 * list and restores its position. Paging is manual: a scroll listener reveals a "show more" box
 * near the end, and its button loads the next page and recomputes advert positions. Facet
 * filtering goes through a dialog or a tablet side panel, and changes to the view model's
 * IsApplyingFacets drive the loader and rebuild the recipe tab.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Helpers;
using GalmeDor.Contracts.Models;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.Droid.Views
{
    /// <summary>
    /// Keeps state that outlives its views: the current tab key and each list's saved layout
    /// manager state survive OnDestroyView, so an instance shown again reopens on the same tab and
    /// scroll position.
    /// </summary>
    public class SearchResults : FragmentBase
    {
        /// <summary>
        /// Bundle key under which the search keyword is passed in; it is read in both OnCreate and
        /// OnViewCreated.
        /// </summary>
        public const string SEARCK_KEY_ARGUMENT = "keyword";
        /// <summary>
        /// The open facet dialog, or null. It is cleared on dismiss and on saving state, so later
        /// code can tell whether a dialog is showing.
        /// </summary>
        private AlertDialog _facetsDialog;
        /// <summary>
        /// Template taken once from the tablet count label, because formatting overwrites the
        /// label's own text.
        /// </summary>
        private string _filterCountLabelFormat;
        /// <summary>
        /// Null until a tab is first populated; it is also written to the saved-instance bundle and
        /// read back from it.
        /// </summary>
        private string _currentTabKey;
        /// <summary>
        /// Saved layout manager state of the recipe list. It is taken when leaving the tab or
        /// opening an item, and applied to the freshly created layout manager the next time the tab
        /// is populated.
        /// </summary>
        private IParcelable _recipeListState;
        private IParcelable _collectionListState;
        private IParcelable _memberRecipeListState;
        // Each tab's "show more" handler and scroll listener, replaced each time the tab is shown.
        private EventHandler _recipeShowMoreClick, _collectionShowMoreClick, _memberShowMoreClick;
        private RecyclerViewOnScrollListener _recipeScrollListener, _collectionScrollListener, _memberScrollListener;

        /// <summary>
        /// Tab keys kept in _currentTabKey and the saved bundle, and matched in the switches of
        /// OnViewCreated and SaveCurrentListState.
        /// </summary>
        public const string RECIPES_TAB = "recipes";
        public const string COLLECTIONS_TAB = "collections";
        public const string MEMBER_TAB = "member";

        protected override string Channel => "search";
        public override string DefaultPageTitle => "Search";
        public override string Key => "searchresults";
        public override string SelectedTabKey => "search";

        // Show the "show more" box when scrolled within x items of the end of the list
        private int LOAD_MORE_ITEM_BUFFER = 1;

        /// <summary>
        /// A tablet in landscape gets an advert width of 60% of the device width, so 2000 px wide
        /// gives 1200. Every other case passes 0 to BindingHelper.
        /// </summary>
        private int MaxAdvertWidth => DeviceHelper.IsTabletView && !DeviceHelper.IsPortrait ? (int)(0.6 * DeviceHelper.DeviceWidth) : 0;
        private SearchViewModel ViewModel { get; set; }

        /// <summary>
        /// Creates the fragment with an empty Arguments bundle, so callers can put the keyword
        /// under SEARCK_KEY_ARGUMENT before it is shown.
        /// </summary>
        public static SearchResults NewInstance()
        {
            return new SearchResults { Arguments = new Bundle() };
        }

        /// <summary>
        /// Resolves the search view model, binds its dialogs and copies the keyword argument into
        /// it before any view exists.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            ViewModel = ServiceLocator.Current.GetInstance<SearchViewModel>();
            UserDialogsHelper.Instance.Bind(ViewModel);
            if (Arguments != null) 
			{
				ViewModel.Keyword = Arguments.GetString(SEARCK_KEY_ARGUMENT);
			}
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			// Initialise inflates only the outer layout; the three tab subviews are inflated
			// later, on first access.
			return Initialise(inflater, container, Resource.Layout.fragment_search_results);
        }

		public override void OnViewStateRestored(Bundle savedInstanceState)
		{
			base.OnViewStateRestored(savedInstanceState);
		}

		/// <summary>
		/// Because this is async void, everything after the LoadData await runs later on the UI
		/// thread, so CheckFragmentSafe stops the rest if the fragment is no longer usable.
		/// </summary>
		public async override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
            // Drops cached tab subviews so they are inflated afresh for this new view hierarchy.
            InitSubViews();
            ViewModel.Keyword = Arguments?.GetString(SEARCK_KEY_ARGUMENT) ?? ViewModel.Keyword; // back to this page: its own keyword
            // Each tab click saves the outgoing tab's scroll position before the new tab replaces
            // the frame contents and the list's layout manager.
            RecipeTab.Click += (s, e) =>
            {
                SaveCurrentListState();
                PopulateRecipeSearch();
            };
            CollectionTab.Click += (s, e) =>
            {
                SaveCurrentListState();
                PopulateCollectionSearch();
            };
            MemberRecipeTab.Click += (s, e) =>
            {
                SaveCurrentListState();
                PopulateMemberRecipeSearch();
            };

            // Data is loaded only on a fresh start; after a recreation with saved state, no load
            // runs here and the view model's existing results are shown.
            if (savedInstanceState == null)
            {
                await ViewModel.LoadData(IsBackNavigation);
            }
            if (!CheckFragmentSafe()) { return; }
            var searchFiltersButton = SearchFiltersButton;
            if (searchFiltersButton != null)
            {
                searchFiltersButton.Click += (s, e) =>
                {
                    btnSearchFilter_onClick(view);
                };
            }
            // If the layout has no tablet facet list, this returns without change.
            RefreshFacetsTablet();


            // Subscribed here and removed in OnDestroyView, so there is one subscription per view
            // hierarchy.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // Without saved state, the remembered field is used. On a new instance it is null and
            // falls to the default recipes tab, while an instance whose view is recreated keeps
            // its last tab.
            var tab = _currentTabKey;
            if (savedInstanceState != null)
            {
                // nameof gives the key "_currentTabKey", the same one OnSaveInstanceState writes;
                // a missing key yields the recipes tab.
                tab = savedInstanceState.GetString(nameof(_currentTabKey), RECIPES_TAB);
            }

            switch (tab)
            {
                case RECIPES_TAB:
                    PopulateRecipeSearch();
                    break;
                case COLLECTIONS_TAB:
                    PopulateCollectionSearch();
                    break;
                case MEMBER_TAB:
                    PopulateMemberRecipeSearch();
                    break;
                default:
                    PopulateRecipeSearch();
                    break;
            }
            // Hides the full-screen loader and shows the main layout, since data for the chosen
            // tab is now in place.
            ShowLoader(false);

            // The screen view is reported only on a fresh start, not on recreation.
            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendViewWithCustomDimension(ViewModel.GetScreenName(), (6, "search"), (5, "search"));
            }
        }

        /// <summary>
        /// Clears the cached tab subviews and the view model subscription, so neither keeps
        /// pointing at the destroyed view hierarchy.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
			InitSubViews();

            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        /// <summary>
        /// Reacts only to IsApplyingFacets. When it becomes true, the loader overlays the
        /// still-visible results, and an open dialog is closed and the recipe tab rebuilt. When it
        /// becomes false, the count, tablet panel and recipe tab are refreshed from the new
        /// results. So finishing a facet application always leaves the recipes tab selected.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.IsApplyingFacets))
            {
                ShowLoader(ViewModel.IsApplyingFacets, ViewModel.IsApplyingFacets);

                if (ViewModel.IsApplyingFacets && _facetsDialog != null)
                {
                    _facetsDialog.Dismiss();
                    PopulateRecipeSearch();
                }
                if (!ViewModel.IsApplyingFacets)
                {
                    SetResultsCount(ViewModel.ResultCount);
                    RefreshFacetsTablet();
                    PopulateRecipeSearch();
                }
            }
        }
        /// <summary>
        /// Closes and forgets any open facet dialog, so the field starts null after recreation; the
        /// tab key is stored for OnViewCreated to read back.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            if (_facetsDialog != null)
            {
                _facetsDialog.Dismiss();
                _facetsDialog = null;
            }

            base.OnSaveInstanceState(outState);
            outState.PutString(nameof(_currentTabKey), _currentTabKey);
        }

        /// <summary>
        /// Writes nothing when the label is missing or the keyword or count is empty, leaving the
        /// earlier text. The count is a string, so only exactly "1" gets the singular; "3" with
        /// keyword soup gives Found 3 results for "soup".
        /// </summary>
        private void SetResultsCount(string count)
        {
            var labelResultCounter = View.FindViewById<TextView>(Resource.Id.labelResultCounter);
            if (labelResultCounter != null && !string.IsNullOrEmpty(ViewModel.Keyword) && !string.IsNullOrEmpty(count))
            {
                if (count == "1")
                {
                    labelResultCounter.Text = "Found " + count + " result for \"" + ViewModel.Keyword + "\"";
                }
                else
                {
                    labelResultCounter.Text = "Found " + count + " results for \"" + ViewModel.Keyword + "\"";
                }
            }
        }

        /// <summary>
        /// There are three outcomes. Show alone gives an opaque white loader with the main layout
        /// hidden. Show with applyFacets gives a partly transparent loader with the main layout
        /// still visible beneath. Show false hides the loader and shows the main layout.
        /// </summary>
        private void ShowLoader(bool show, bool applyFacets = false)
        {
            var loaderView = View.FindViewById<LinearLayout>(Resource.Id.loaderBackgroundLayout);
            if (loaderView != null)
            {
                loaderView.SetBackgroundColor(applyFacets ? Color.ParseColor("#B3FFFFFF") : Color.ParseColor("#FFFFFF"));
                loaderView.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            }
            var mainView = View.FindViewById<LinearLayout>(Resource.Id.loaderMainViewLayout);
            if (mainView != null)
            {
                if (applyFacets)
                {
                    mainView.Visibility = ViewStates.Visible;
                }
                else
                {
                    mainView.Visibility = show ? ViewStates.Gone : ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Rebuilds the recipe tab synchronously from results already in the view model, while the
        /// other two tabs load their data on first show.
        /// </summary>
        private void PopulateRecipeSearch()
        {
            _currentTabKey = RECIPES_TAB;
            UIHelper.SetTabSelectedState(RecipeTab, true);
            UIHelper.SetTabSelectedState(CollectionTab, false);
            UIHelper.SetTabSelectedState(MemberRecipeTab, false);
            // The tab strip is null-checked because not every layout has a scrolling one; here it
            // is scrolled fully left.
            if (ScrollTab != null)
            {
                ScrollTab.FullScroll(FocusSearchDirection.Left);
            }
            if (SearchResultRightBlock != null)
            {
                SearchResultRightBlock.Visibility = ViewStates.Visible;
            }
            HeaderSearchResultsInfo.Visibility = ViewStates.Gone;

            ResultsRecipeLoader.Visibility = ViewStates.Gone;
            ResultsRecipeMainContent.Visibility = ViewStates.Visible;

            HeaderSearchResultsInfo.Visibility = ViewStates.Visible;
            SearchFiltersButton.Visibility = ViewStates.Visible;

            // With results, the counter box gets zero base width, a 0.65 layout weight and at
            // least 120 px height. With no results it is widened to full width below and the
            // filters button is hidden.
            var searchResultCounterParams = new LinearLayout.LayoutParams(0, Android.Views.ViewGroup.LayoutParams.WrapContent)
            {
                Weight = 0.65f
            };
            if (SearchKeywordCounterBox != null)
            {
                SearchKeywordCounterBox.LayoutParameters = searchResultCounterParams;
                SearchKeywordCounterBox.SetMinimumHeight(120);
            }

            SetResultsCount(ViewModel.ResultCount);
            // The frame holds one tab at a time; removing all children also detaches the cached
            // subview, so it can be added again.
            Frame.RemoveAllViews();
            Frame.AddView(ResultsRecipes);
            if (SearchResultRightBlock != null)
            {
                // The right block and the filters button are hidden when there are no recipe
                // results.
                SearchResultRightBlock.Visibility = (ViewModel.RecipeResults.Count == 0)
                    ? ViewStates.Gone
                    : ViewStates.Visible;
            }
            if (ViewModel.RecipeResults.Count == 0)
            {
                SearchFiltersButton.Visibility = ViewStates.Gone;

                var searchResultCounterFullParams = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
                if (SearchKeywordCounterBox != null)
				{
					SearchKeywordCounterBox.LayoutParameters = searchResultCounterFullParams;
				}
            }

            // Removing before adding keeps exactly one handler on the link, however often the tab
            // is rebuilt.
            TryAnotherSearchLinkRecipe.Click -= OnTryAnotherSearchClick;
            TryAnotherSearchLinkRecipe.Click += OnTryAnotherSearchClick;

            // Each rebuild makes a new layout manager, span lookup and adapter, and the closures
            // below capture them. The previous build's button handler and scroll listener are
            // detached so only closures over the current objects run.
            var bindingHelper = new BindingHelper();
            const int SPAN_COUNT = 1;
            var grid = new GridLayoutManager(Activity, SPAN_COUNT);
            // Advert positions are computed before binding, so the span lookup and the adapter
            // start from the same index list.
            var recipeAdvertIndexes = RefreshRecipeAds();
            var advertSpan = new AdvertSpanSizeLookup(recipeAdvertIndexes, SPAN_COUNT);
            grid.SetSpanSizeLookup(advertSpan);
            grid.AutoMeasureEnabled = false;
            ResultsRecipesList.SetLayoutManager(grid);
            bindingHelper.MaxAdvertWidth = MaxAdvertWidth;
            var adapter = bindingHelper.BindCompactListCollectionWithAds(ViewModel.RecipeResultsWithAdverts, ResultsRecipesList, Resource.Layout.view_cell_search_recipe, recipeAdvertIndexes, OnSearchedRecipeItemClick);
            if ((int)Build.VERSION.SdkInt > 20)
            {
                ResultsRecipesList.NestedScrollingEnabled = false;
            }
            // The no-results box depends on the plain result count, not on the count that includes
            // adverts.
            SearchRecipeNoResults.Visibility = ViewModel.RecipeResults.Count == 0
                ? ViewStates.Visible
                : ViewStates.Gone;

            // totalItems counts results plus advert slots, matching the adapter positions that
            // FindLastVisibleItemPosition returns.
            var totalItems = ViewModel.RecipeResultsWithAdverts.Count;
            // Shared by the button and scroll closures: it is true while the show-more box counts
            // as shown, and again right after a page load.
            var fadeInCompleted = false;

            // Applied after the new layout manager is set, so the saved scroll position lands on
            // it.
            RestoreRecipeListState();
            RecipeShowMoreResultsBox.Visibility = ViewStates.Gone; // shown again below while there are more results

            // The stored delegate is removed by reference, because a freshly written lambda would
            // not match the old one.
            RecipeShowMoreResultsBtn.Click -= _recipeShowMoreClick;
            RecipeShowMoreResultsBtn.Click += _recipeShowMoreClick = async (s, e) =>
            {
                // The fragment's view can be gone when a click arrives or when an awaited load
                // ends, so View is checked before and after the await.
                if (View == null) { return; }
                var showmoreBox = RecipeShowMoreResultsBox;
                // Swaps the button for a progress bar while the next page loads.
                RecipeShowMoreResultsBtn.Visibility = ViewStates.Gone;
                RecipeShowMoreProgressBar.Visibility = ViewStates.Visible;

                await ViewModel.LoadNextRecipeResultsPage();
                if (View == null) { return; }
                // New results shift the advert slots, so the indexes are recomputed and given to
                // both the span lookup and the adapter to keep them in step.
                advertSpan.AdvertIndexes = RefreshRecipeAds();
                adapter.AdvertIndexes = advertSpan.AdvertIndexes;
                // Moves the end threshold to the new length: 20 items growing to 40 moves the
                // trigger from position 19 to 39.
                totalItems = ViewModel.RecipeResultsWithAdverts.Count;

                showmoreBox.Visibility = ViewStates.Gone;
                // Keeps the box hidden even if the user is still at the end. It reappears only
                // after scrolling away, which resets this flag, and back to the end again.
                fadeInCompleted = true;
            };

            // Detaches the previous build's listener, so only the current one, with current
            // closures, reacts.
            ResultsRecipesList.RemoveOnScrollListener(_recipeScrollListener);
            var onScrollListener = _recipeScrollListener = new RecyclerViewOnScrollListener();
            ResultsRecipesList.AddOnScrollListener(onScrollListener);

            onScrollListener.ScrolledEvent += async (sender, args) =>
            {
                if (View == null) { return; }
                // With no further pages the box is not revealed by scrolling.
                if (ViewModel.HasMoreRecipeResults)
                {
                    var lastVisibleItemPosition = grid.FindLastVisibleItemPosition();
                    // With LOAD_MORE_ITEM_BUFFER 1 and 20 items, positions 19 and beyond count as
                    // the end, so the box appears once the last item is visible.
                    var onLastItemPosition = lastVisibleItemPosition >= totalItems - LOAD_MORE_ITEM_BUFFER;

                    // The flag makes the fade run once per arrival at the end, instead of on every
                    // scroll event.
                    if (onLastItemPosition && !fadeInCompleted)
                    {
                        RecipeShowMoreResultsBox.Visibility = ViewStates.Visible;
                        RecipeShowMoreResultsBtn.Visibility = ViewStates.Visible;
                        RecipeShowMoreProgressBar.Visibility = ViewStates.Gone;

                        UIHelper.FadeIn(RecipeShowMoreResultsBox);
                        fadeInCompleted = true;
                    }
                    else if (!onLastItemPosition && fadeInCompleted)
                    {
                        // Scrolling away from the end fades the box out and hides it once the
                        // animation completes.
                        fadeInCompleted = false;
                        await UIHelper.FadeOut(RecipeShowMoreResultsBox);
                        if (View == null) { return; }
                        RecipeShowMoreResultsBox.Visibility = ViewStates.Gone;
                    }
                }
            };
        }

        /// <summary>
        /// Picks the tablet or phone advert frequency and start index, and has the view model
        /// re-slot adverts in the recipe results. The returned index list is what the span lookup
        /// and adapter receive.
        /// </summary>
        private List<int> RefreshRecipeAds()
        {
            var adsFrequency = DeviceHelper.IsTabletView ? ViewModel.ADVERT_FREQUENCY_TABLET : ViewModel.ADVERT_FREQUENCY_MOBILE;
            var adStartIndex = DeviceHelper.IsTabletView ? ViewModel.ADVERT_STARTINDEX_TABLET : ViewModel.ADVERT_STARTINDEX_MOBILE;
            return ViewModel.UpdateRecipeResultsAdSlots(adsFrequency, adStartIndex);
        }

        /// <summary>
        /// Because this is async void, switching tabs returns at the first await while collections
        /// load, so View is checked again after it. Collections are fetched only while
        /// AreCollectionsLoaded is false; later shows reuse the loaded data.
        /// </summary>
        private async void PopulateCollectionSearch()
        {
            if (View == null) { return; }
            _currentTabKey = COLLECTIONS_TAB;
            UIHelper.SetTabSelectedState(RecipeTab, false);
            UIHelper.SetTabSelectedState(CollectionTab, true);
            UIHelper.SetTabSelectedState(MemberRecipeTab, false);
            if (SearchResultRightBlock != null)
            {
                SearchResultRightBlock.Visibility = ViewStates.Gone;
            }
            HeaderSearchResultsInfo.Visibility = ViewStates.Gone;

            // The collection subview is put in the frame before the load, then its loader is
            // hidden and content shown once data is there.
            Frame.RemoveAllViews();
            Frame.AddView(ResultsCollections);

            if (!ViewModel.AreCollectionsLoaded)
            {
                await ViewModel.LoadCollectionsData();
            }
            if (View == null) { return; }

            ResultsCollectionsLoader.Visibility = ViewStates.Gone;
            ResultsCollectionsMainContent.Visibility = ViewStates.Visible;
            HeaderSearchResultsInfo.Visibility = ViewStates.Visible;
            SearchFiltersButton.Visibility = ViewStates.Gone;

            // The counter box spans the full width at 120 px height, and the filters button is
            // hidden on this tab.
            var searchResultCounterParams = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, 120);
            if (SearchKeywordCounterBox != null)
            {
                SearchKeywordCounterBox.LayoutParameters = searchResultCounterParams;
            }

            TryAnotherSearchLinkCollection.Click -= OnTryAnotherSearchClick;
            TryAnotherSearchLinkCollection.Click += OnTryAnotherSearchClick;


            const int SPAN_COUNT = 1;
            // The count label uses the collection count rather than the recipe count.
            SetResultsCount(ViewModel.CollectionCount);

            var grid = new GridLayoutManager(Activity, SPAN_COUNT);
            var collectionAdvertIndexes = RefreshCollectionAds();
            var advertSpan = new AdvertSpanSizeLookup(collectionAdvertIndexes, SPAN_COUNT);
            grid.SetSpanSizeLookup(advertSpan);
            grid.AutoMeasureEnabled = false;
            ResultsCollectionsList.SetLayoutManager(grid);
            if ((int)Build.VERSION.SdkInt > 20)
            {
                ResultsCollectionsList.NestedScrollingEnabled = false;
            }
            var bindingHelper = new BindingHelper();
            bindingHelper.MaxAdvertWidth = MaxAdvertWidth;
            var adapter = bindingHelper.BindCompactListCollectionWithAds(ViewModel.CollectionResultsWithAdverts, ResultsCollectionsList, Resource.Layout.view_cell_search_recipe_collection, collectionAdvertIndexes, OnSearchCollectionItemClick);

            SearchCollectionNoResults.Visibility = ViewModel.CollectionResults.Count == 0
                ? ViewStates.Visible
                : ViewStates.Gone;

            // Add pagination
            var totalItems = ViewModel.CollectionResultsWithAdverts.Count;
            var fadeInCompleted = false;

            // Restored onto the layout manager created just above.
            RestoreCollectionListState();

            // Uses the same per-build handler replacement and page-load steps as the recipe tab,
            // against the collection results.
            CollectionShowMoreResultsBtn.Click -= _collectionShowMoreClick;
            CollectionShowMoreResultsBtn.Click += _collectionShowMoreClick = async (s, e) =>
            {
                if (View == null) { return; }
                var showMoreBox = CollectionShowMoreResultsBox;
                CollectionShowMoreResultsBtn.Visibility = ViewStates.Gone;
                CollectionShowMoreProgressBar.Visibility = ViewStates.Visible;

                await ViewModel.LoadNextCollectionResultsPage();
                advertSpan.AdvertIndexes = RefreshCollectionAds();
                adapter.AdvertIndexes = advertSpan.AdvertIndexes;
                totalItems = ViewModel.CollectionResultsWithAdverts.Count;

                showMoreBox.Visibility = ViewStates.Gone;
                fadeInCompleted = true;
            };

            ResultsCollectionsList.RemoveOnScrollListener(_collectionScrollListener);
            var onScrollListener = _collectionScrollListener = new RecyclerViewOnScrollListener();
            ResultsCollectionsList.AddOnScrollListener(onScrollListener);

            // Uses the same end-of-list reveal and fade logic as the recipe tab, driven by
            // HasMoreCollectionResults.
            onScrollListener.ScrolledEvent += async (sender, args) =>
            {
                if (View == null) { return; }
                if (ViewModel.HasMoreCollectionResults)
                {
                    var lastVisibleItemPosition = grid.FindLastVisibleItemPosition();
                    var onLastItemPosition = lastVisibleItemPosition >= totalItems - LOAD_MORE_ITEM_BUFFER;

                    if (onLastItemPosition && !fadeInCompleted)
                    {
                        CollectionShowMoreResultsBox.Visibility = ViewStates.Visible;
                        CollectionShowMoreResultsBtn.Visibility = ViewStates.Visible;
                        CollectionShowMoreProgressBar.Visibility = ViewStates.Gone;

                        UIHelper.FadeIn(CollectionShowMoreResultsBox);
                        fadeInCompleted = true;
                    }
                    else if (!onLastItemPosition && fadeInCompleted)
                    {
                        fadeInCompleted = false;
                        await UIHelper.FadeOut(CollectionShowMoreResultsBox);
                        if (View == null) { return; }
                        CollectionShowMoreResultsBox.Visibility = ViewStates.Gone;
                    }
                }
            };
        }

        /// <summary>
        /// Same as RefreshRecipeAds, but re-slots adverts in the collection results.
        /// </summary>
        private List<int> RefreshCollectionAds()
        {
            var adsFrequency = DeviceHelper.IsTabletView ? ViewModel.ADVERT_FREQUENCY_TABLET : ViewModel.ADVERT_FREQUENCY_MOBILE;
            var adStartIndex = DeviceHelper.IsTabletView ? ViewModel.ADVERT_STARTINDEX_TABLET : ViewModel.ADVERT_STARTINDEX_MOBILE;
            return ViewModel.UpdateCollectionResultsAdSlots(adsFrequency, adStartIndex);
        }

        /// <summary>
        /// Follows the same load-once pattern as the collection tab, guarded by AreMembersLoaded,
        /// and scrolls the tab strip fully right.
        /// </summary>
        private async void PopulateMemberRecipeSearch()
        {
            if (View == null) { return; }
            _currentTabKey = MEMBER_TAB;
            UIHelper.SetTabSelectedState(RecipeTab, false);
            UIHelper.SetTabSelectedState(CollectionTab, false);
            UIHelper.SetTabSelectedState(MemberRecipeTab, true);
            if (ScrollTab != null)
            {
                ScrollTab.FullScroll(FocusSearchDirection.Right);
            }
            if (SearchResultRightBlock != null)
            {
                SearchResultRightBlock.Visibility = ViewStates.Gone;
            }
            HeaderSearchResultsInfo.Visibility = ViewStates.Gone;
            Frame.RemoveAllViews();
            Frame.AddView(ResultsMemberRecipes);

            if (!ViewModel.AreMembersLoaded)
            {
                await ViewModel.LoadMembersData(false);
            }
            if (View == null) { return; }

            ResultsMemberLoader.Visibility = ViewStates.Gone;
            ResultsMemberMainContent.Visibility = ViewStates.Visible;

            HeaderSearchResultsInfo.Visibility = ViewStates.Visible;
            SearchFiltersButton.Visibility = ViewStates.Gone;

            var searchResultCounterParams = new LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, 120);
            if (SearchKeywordCounterBox != null)
            {
                SearchKeywordCounterBox.LayoutParameters = searchResultCounterParams;
            }

            TryAnotherSearchLinkMember.Click -= OnTryAnotherSearchClick;
            TryAnotherSearchLinkMember.Click += OnTryAnotherSearchClick;

            const int SPAN_COUNT = 1;
            SetResultsCount(ViewModel.MembersCount);

            var memberAdvertIndexes = RefreshMemberAds();
            var grid = new GridLayoutManager(Activity, SPAN_COUNT);
            var advertSpan = new AdvertSpanSizeLookup(memberAdvertIndexes, SPAN_COUNT);
            grid.SetSpanSizeLookup(advertSpan);
            grid.AutoMeasureEnabled = false;
            ResultsMemberRecipesList.SetLayoutManager(grid);
            if ((int)Build.VERSION.SdkInt > 20)
            {
                ResultsMemberRecipesList.NestedScrollingEnabled = false;
            }
            var bindingHelper = new BindingHelper();
            bindingHelper.MaxAdvertWidth = MaxAdvertWidth;
            // Member results reuse the recipe cell layout and open recipe details on click.
            var adapter = bindingHelper.BindCompactListCollectionWithAds(ViewModel.MemberResultsWithAdverts, ResultsMemberRecipesList, Resource.Layout.view_cell_search_recipe, memberAdvertIndexes, OnSearchedMemberRecipeItemClick);

            SearchMemberNoResults.Visibility = ViewModel.MemberResults.Count == 0
                ? ViewStates.Visible
                : ViewStates.Gone;

            // Add pagination
            var totalItems = ViewModel.MemberResultsWithAdverts.Count;
            var fadeInCompleted = false;

            // Restored onto the layout manager created just above.
            RestoreMemberRecipeListState();

            MemberShowMoreResultsBtn.Click -= _memberShowMoreClick;
            // Uses the same per-build handler replacement and page-load steps as the recipe tab,
            // against the member results.
            MemberShowMoreResultsBtn.Click += _memberShowMoreClick = async (s, e) =>
            {
                if (View == null) { return; }
                var showMoreBox = MemberShowMoreResultsBox;
                MemberShowMoreResultsBtn.Visibility = ViewStates.Gone;
                MemberShowMoreProgressBar.Visibility = ViewStates.Visible;

                await ViewModel.LoadNextMemberResultsPage();
                advertSpan.AdvertIndexes = RefreshMemberAds();
                adapter.AdvertIndexes = advertSpan.AdvertIndexes;
                totalItems = ViewModel.MemberResultsWithAdverts.Count;

                showMoreBox.Visibility = ViewStates.Gone;
                fadeInCompleted = true;
            };

            ResultsMemberRecipesList.RemoveOnScrollListener(_memberScrollListener);
            var onScrollListener = _memberScrollListener = new RecyclerViewOnScrollListener();
            ResultsMemberRecipesList.AddOnScrollListener(onScrollListener);

            // Uses the same end-of-list reveal and fade logic as the recipe tab, driven by
            // HasMoreMemberResults.
            onScrollListener.ScrolledEvent += async (sender, args) =>
            {
                if (View == null) { return; }
                if (ViewModel.HasMoreMemberResults)
                {
                    var lastVisibleItemPosition = grid.FindLastVisibleItemPosition();
                    var onLastItemPosition = lastVisibleItemPosition >= totalItems - LOAD_MORE_ITEM_BUFFER;

                    if (onLastItemPosition && !fadeInCompleted)
                    {
                        MemberShowMoreResultsBox.Visibility = ViewStates.Visible;
                        MemberShowMoreResultsBtn.Visibility = ViewStates.Visible;
                        MemberShowMoreProgressBar.Visibility = ViewStates.Gone;

                        UIHelper.FadeIn(MemberShowMoreResultsBox);
                        fadeInCompleted = true;
                    }
                    else if (!onLastItemPosition && fadeInCompleted)
                    {
                        fadeInCompleted = false;
                        await UIHelper.FadeOut(MemberShowMoreResultsBox);
                        MemberShowMoreResultsBox.Visibility = ViewStates.Gone;
                    }
                }
            };
        }

        /// <summary>
        /// Same as RefreshRecipeAds, but re-slots adverts in the member recipe results.
        /// </summary>
        private List<int> RefreshMemberAds()
        {
            var adsFrequency = DeviceHelper.IsTabletView ? ViewModel.ADVERT_FREQUENCY_TABLET : ViewModel.ADVERT_FREQUENCY_MOBILE;
            var adStartIndex = DeviceHelper.IsTabletView ? ViewModel.ADVERT_STARTINDEX_TABLET : ViewModel.ADVERT_STARTINDEX_MOBILE;
            return ViewModel.UpdateMemberRecipeResultsAdSlots(adsFrequency, adStartIndex);
        }


        /// <summary>
        /// Refreshes the tablet facet panel from the view model's facets. It returns without change
        /// when the view, the panel or the facet data is absent. The count label's text is used as
        /// a format string with one argument, the number of selected facets.
        /// </summary>
        private void RefreshFacetsTablet()
        {
            if (View == null) { return; }
            var view = View;
            var facetElv = view.FindViewById<ExpandableListView>(Resource.Id.facetElvTablet);
            if (facetElv != null)
            {
                var data = ViewModel.ResultFacets;
                if (data != null)
                {
                    facetElv.SetAdapter(new SearchFacetExpandableDataAdapter(MainActivity.Instance, data));

                    var sameplCountLabel = view.FindViewById<TextView>(Resource.Id.labelSelectedFacetCountTablet);
                    if (sameplCountLabel != null)
                    {
                        // The first call stores the label's layout text as the template, and later
                        // calls format from it, because by then the label holds a number instead
                        // of the placeholder. With a template "{0} selected", two selected facets
                        // give "2 selected" on every refresh.
                        if (string.IsNullOrEmpty(_filterCountLabelFormat))
                        {
                            _filterCountLabelFormat = sameplCountLabel.Text;
                        }
                        sameplCountLabel.Text = string.Format(_filterCountLabelFormat, ViewModel.SelectedFacetItems.Count);
                    }

                    var resetLink = view.FindViewById<TextView>(Resource.Id.linkFacetResetTablet);
                    if (resetLink != null)
                    {
                        // Invisible, rather than Gone, keeps the link's space in the layout when
                        // nothing is selected.
                        resetLink.Visibility = ViewModel.SelectedFacetItems.Count > 0 ? ViewStates.Visible : ViewStates.Invisible;
                        // The named handler is detached first, so repeated refreshes leave a
                        // single reset action.
                        resetLink.Click -= OnFacetResetClick;
                        resetLink.Click += OnFacetResetClick;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh dialog view each time, so the count label's layout text can be formatted
        /// directly and the reset handler added without first removing one. Nothing is shown when
        /// no context is returned. The dialog is closed by its cancel button, or by
        /// ViewModel_PropertyChanged once facets start applying.
        /// </summary>
        private void ShowFacetsDialog()
        {
            var view = View;

            var activity = Helpers.Dialogs.GetContext(Activity);
            if (activity == null) return;

            var builder = new AlertDialog.Builder(activity);
            // Inflated with no parent, since the dialog builder hosts the view.
            var viewInflated = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.fragment_search_facet_dialog, null);
            builder.SetView(viewInflated);

            var data = ViewModel.ResultFacets;
            if (data != null)
            {
                var facetElv = viewInflated.FindViewById<ExpandableListView>(Resource.Id.facetElvMobile);
                if (facetElv != null)
                {
                    facetElv.SetAdapter(new SearchFacetExpandableDataAdapter(MainActivity.Instance, data));
                }

                var sameplCountLabel = viewInflated.FindViewById<TextView>(Resource.Id.labelSelectedFacetCountMobile);
                if (sameplCountLabel != null)
                {
                    sameplCountLabel.Text = string.Format(sameplCountLabel.Text, ViewModel.SelectedFacetItems.Count);
                }

                var resetLink = viewInflated.FindViewById<TextView>(Resource.Id.linkFacetResetMobile);
                if (resetLink != null)
                {
                    resetLink.Visibility = ViewModel.SelectedFacetItems.Count > 0 ? ViewStates.Visible : ViewStates.Invisible;
                    resetLink.Click += async (s, e) =>
                    {
                        // Clears the selections through the view model, then hides the link
                        // because nothing is selected any more.
                        await ViewModel.ClearFacetSelections();
                        resetLink.Visibility = ViewStates.Invisible;
                    };
                }
            }

            _facetsDialog = builder.Show();
            // Clearing the field on any dismissal tells OnSaveInstanceState and the
            // property-change handler that no dialog is open.
            _facetsDialog.DismissEvent += (s, e) => _facetsDialog = null;

            var btnCancelFilter = viewInflated.FindViewById<TextView>(Resource.Id.btnCancelFilter);
            if (btnCancelFilter != null)
            {
                btnCancelFilter.Click += (s, e) =>
                {
                    _facetsDialog?.Dismiss();
                };
            }
        }

        // A tab's "try another search" link opens one search page, however often the tab was shown.
        private void OnTryAnotherSearchClick(object sender, EventArgs e) => NavigationHelper.NavigateSearchPage();

        // The tablet panel's reset link clears the facets once, however often the panel was refreshed.
        private async void OnFacetResetClick(object sender, EventArgs e) => await ViewModel.ClearFacetSelections();

        /// <summary>
        /// Click target of the filters button in OnViewCreated; it opens the facet dialog.
        /// </summary>
        void btnSearchFilter_onClick(View view)
        {
            ShowFacetsDialog();
        }

        /// <summary>
        /// The index is an adapter position in the list that includes adverts, and positions at or
        /// past its end are ignored. The scroll position is saved first, so coming back restores
        /// it.
        /// </summary>
        private void OnSearchedRecipeItemClick(object sender, int index)
        {
            if (index < ViewModel.RecipeResultsWithAdverts.Count)
            {
                SaveRecipesListState();
                NavigationHelper.NavigateRecipeDetails(ViewModel.RecipeResultsWithAdverts[index]);
            }
        }

        /// <summary>
        /// Saves the scroll position, then navigates by the collection's Id instead of passing the
        /// item.
        /// </summary>
        private void OnSearchCollectionItemClick(object sender, int index)
        {
            if (index < ViewModel.CollectionResultsWithAdverts.Count)
            {
                SaveCollectionsListState();
                NavigationHelper.NavigateRecipeCollection(ViewModel.CollectionResultsWithAdverts[index].Id);
            }
        }
        /// <summary>
        /// Saves the member list's scroll position, then opens recipe details for the item at that
        /// adapter position.
        /// </summary>
        private void OnSearchedMemberRecipeItemClick(object sender, int index)
        {
            if (index < ViewModel.MemberResultsWithAdverts.Count)
            {
                SaveMemberRecipesListState();
                NavigationHelper.NavigateRecipeDetails(ViewModel.MemberResultsWithAdverts[index]);
            }
        }

        /// <summary>
        /// Captures the recipe list's layout manager state, which is null when no layout manager is
        /// set yet.
        /// </summary>
        private void SaveRecipesListState(Bundle outState = null)
        {
            _recipeListState = ResultsRecipesList.GetLayoutManager()?.OnSaveInstanceState();
        }

        /// <summary>
        /// Restores only when state was captured; otherwise the rebuilt list keeps its default
        /// position.
        /// </summary>
        private void RestoreRecipeListState()
        {
            if (_recipeListState != null)
            {
                ResultsRecipesList.GetLayoutManager()?.OnRestoreInstanceState(_recipeListState);
            }
        }

        /// <summary>
        /// Captures the collection list's layout manager state for the next
        /// PopulateCollectionSearch.
        /// </summary>
        private void SaveCollectionsListState(Bundle outState = null)
        {
            _collectionListState = ResultsCollectionsList.GetLayoutManager()?.OnSaveInstanceState();
        }

        private void RestoreCollectionListState()
        {
            if (_collectionListState != null)
            {
                ResultsCollectionsList.GetLayoutManager()?.OnRestoreInstanceState(_collectionListState);
            }
        }
        /// <summary>
        /// Captures the member list's layout manager state for the next PopulateMemberRecipeSearch.
        /// </summary>
        private void SaveMemberRecipesListState(Bundle outState = null)
        {
            _memberRecipeListState = ResultsMemberRecipesList.GetLayoutManager()?.OnSaveInstanceState();
        }

        private void RestoreMemberRecipeListState()
        {
            if (_memberRecipeListState != null)
            {
                ResultsMemberRecipesList.GetLayoutManager()?.OnRestoreInstanceState(_memberRecipeListState);
            }
        }

        /// <summary>
        /// Saves the scroll position of whichever tab is current, and does nothing before any tab
        /// has been shown.
        /// </summary>
        private void SaveCurrentListState()
        {
            if (string.IsNullOrWhiteSpace(_currentTabKey)) { return; }

            switch (_currentTabKey)
            {
                case RECIPES_TAB:
                    SaveRecipesListState();
                    break;
                case COLLECTIONS_TAB:
                    SaveCollectionsListState();
                    break;
                case MEMBER_TAB:
                    SaveMemberRecipesListState();
                    break;
            }
        }

        /// <summary>
        /// Forgets the cached tab subviews; the next access to ResultsRecipes or its siblings
        /// inflates new ones with the current Inflater.
        /// </summary>
        private void InitSubViews()
        {
            _resultsMemberRecipes = null;
            _resultsCollections = null;
            _resultsRecipes = null;
        }

        #region UI Elements

        /// <summary>
        /// Each accessor looks its view up anew on every use through View, so it can be used only
        /// while the fragment's view exists.
        /// </summary>
        public RadioButton RecipeTab => View.FindViewById<RadioButton>(Resource.Id.ButtonRecipe);

        public RadioButton CollectionTab => View.FindViewById<RadioButton>(Resource.Id.ButtonCollection);

        public RadioButton MemberRecipeTab => View.FindViewById<RadioButton>(Resource.Id.ButtonMember);

        public FrameLayout Frame => View.FindViewById<FrameLayout>(Resource.Id.LayoutFrame);

        public TextView SearchFiltersButton => View.FindViewById<TextView>(Resource.Id.btnSearchFilter);

        public LinearLayout HeaderSearchResultsInfo => View.FindViewById<LinearLayout>(Resource.Id.HeaderSearchResultsInfo);

        public LinearLayout SearchKeywordCounterBox => View.FindViewById<LinearLayout>(Resource.Id.searchKeywordCounterBox);

        public LinearLayout SearchResultLeftBlock => View.FindViewById<LinearLayout>(Resource.Id.searchResultLeft);

        public LinearLayout SearchResultRightBlock => View.FindViewById<LinearLayout>(Resource.Id.searchResultRight);

        public HorizontalScrollView ScrollTab => View.FindViewById<HorizontalScrollView>(Resource.Id.ButtonsScrollView);

        private View _resultsRecipes;
        /// <summary>
        /// Cached recipe subview, inflated on first access with no parent so it can be added to
        /// Frame.
        /// </summary>
        public View ResultsRecipes => _resultsRecipes ?? (_resultsRecipes = Inflater.Inflate(Resource.Layout.fragment_search_recipe_list, null));

        /// <summary>
        /// Looked up inside the recipe subview rather than the fragment root, so the three subviews
        /// can share ids without clashing.
        /// </summary>
        public RecyclerView ResultsRecipesList => ResultsRecipes.FindViewById<RecyclerView>(Resource.Id.ResultsRecipesList);

        public LinearLayout ResultsRecipeLoader => ResultsRecipes.FindViewById<LinearLayout>(Resource.Id.loaderBackgroundLayout);

        public LinearLayout ResultsRecipeMainContent => ResultsRecipes.FindViewById<LinearLayout>(Resource.Id.loaderMainViewLayout);

        public LinearLayout SearchRecipeNoResults => ResultsRecipes.FindViewById<LinearLayout>(Resource.Id.searchRecipeNoResults);

        public TextView TryAnotherSearchLinkRecipe => ResultsRecipes.FindViewById<TextView>(Resource.Id.tryAnotherSearchLinkRecipe);

        public LinearLayout RecipeShowMoreResultsBox => ResultsRecipes.FindViewById<LinearLayout>(Resource.Id.btnShowMoreResultsBox);

        public Button RecipeShowMoreResultsBtn => ResultsRecipes.FindViewById<Button>(Resource.Id.btnShowMoreResults);

        public ProgressBar RecipeShowMoreProgressBar => ResultsRecipes.FindViewById<ProgressBar>(Resource.Id.pbShowMoreResults);

        
        private View _resultsCollections;
        /// <summary>
        /// Cached collection subview, inflated on first access and dropped by InitSubViews.
        /// </summary>
        public View ResultsCollections => _resultsCollections ?? (_resultsCollections = Inflater.Inflate(Resource.Layout.fragment_search_collection_list, null));

        public RecyclerView ResultsCollectionsList => ResultsCollections.FindViewById<RecyclerView>(Resource.Id.ResultsCollectionsList);

        public LinearLayout ResultsCollectionsLoader => ResultsCollections.FindViewById<LinearLayout>(Resource.Id.loaderBackgroundLayout);

        public LinearLayout ResultsCollectionsMainContent => ResultsCollections.FindViewById<LinearLayout>(Resource.Id.loaderMainViewLayout);

        /// <summary>
        /// The collection layout reuses the recipe layout's ids for its no-results box and
        /// try-another-search link.
        /// </summary>
        public LinearLayout SearchCollectionNoResults => ResultsCollections.FindViewById<LinearLayout>(Resource.Id.searchRecipeNoResults);

        public TextView TryAnotherSearchLinkCollection => ResultsCollections.FindViewById<TextView>(Resource.Id.tryAnotherSearchLinkRecipe);

        public LinearLayout CollectionShowMoreResultsBox => ResultsCollections.FindViewById<LinearLayout>(Resource.Id.btnShowMoreResultsBox);

        public Button CollectionShowMoreResultsBtn => ResultsCollections.FindViewById<Button>(Resource.Id.btnShowMoreResults);

        public ProgressBar CollectionShowMoreProgressBar => ResultsCollections.FindViewById<ProgressBar>(Resource.Id.pbShowMoreResults);


        private View _resultsMemberRecipes;
        /// <summary>
        /// Cached member recipe subview, inflated on first access and dropped by InitSubViews.
        /// </summary>
        public View ResultsMemberRecipes => _resultsMemberRecipes ?? (_resultsMemberRecipes = Inflater.Inflate(Resource.Layout.fragment_search_recipe_member_list, null));

        public RecyclerView ResultsMemberRecipesList => ResultsMemberRecipes.FindViewById<RecyclerView>(Resource.Id.ResultsMemberRecipesList);

        public LinearLayout ResultsMemberLoader => ResultsMemberRecipes.FindViewById<LinearLayout>(Resource.Id.loaderBackgroundLayout);

        public LinearLayout ResultsMemberMainContent => ResultsMemberRecipes.FindViewById<LinearLayout>(Resource.Id.loaderMainViewLayout);

        /// <summary>
        /// The member layout also reuses the recipe layout's ids, found within its own subview.
        /// </summary>
        public LinearLayout SearchMemberNoResults => ResultsMemberRecipes.FindViewById<LinearLayout>(Resource.Id.searchRecipeNoResults);

        public TextView TryAnotherSearchLinkMember => ResultsMemberRecipes.FindViewById<TextView>(Resource.Id.tryAnotherSearchLinkRecipe);

        public LinearLayout MemberShowMoreResultsBox => ResultsMemberRecipes.FindViewById<LinearLayout>(Resource.Id.btnShowMoreResultsBox);

        public Button MemberShowMoreResultsBtn => ResultsMemberRecipes.FindViewById<Button>(Resource.Id.btnShowMoreResults);

        public ProgressBar MemberShowMoreProgressBar => ResultsMemberRecipes.FindViewById<ProgressBar>(Resource.Id.pbShowMoreResults);


        #endregion

    }
}

/*
 * Runs a keyword search in three tabs: recipes, collections and member recipes. Each tab is
 * fetched PAGE_SIZE items at a time into a plain list and a copy for adverts, and has its own page
 * counter and more-results flag. LoadData starts over with a new recipe search; collections and
 * member recipes load on their own calls. Choosing facet items raises FacetsChanged.
 * Facet_FacetsChanged then assigns a new SelectedFacetItems list and searches recipes again from
 * page one, and the recipe next-page call compares that list by reference to drop a page fetched
 * for an older selection. Every load passes its page through AddPage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.Models.Collections;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.ViewModels
{
    // Keyword search over recipes (filtered by the selected facet items), collections and member recipes, a page at a
    // time: "show more" fetches the next page until a page comes back empty or short.
    public class SearchViewModel : AppViewModelBase
    {
        public const string AD_UNIT_ID = "/AD_NETWORK_ID/Example_App/search";
        public const int PAGE_SIZE = 10;
        public readonly int ADVERT_FREQUENCY_MOBILE = 6;
        public readonly int ADVERT_FREQUENCY_TABLET = 8;
        public readonly int ADVERT_STARTINDEX_MOBILE = 3;
        public readonly int ADVERT_STARTINDEX_TABLET = 4;
        public const int MAX_INLINE_ADS = 0;

        private string _keyword;
        /// <summary>
        /// The keyword of the last LoadData; on back navigation it is compared with Keyword to
        /// decide whether to search again.
        /// </summary>
        private string _loadedKeyword;
        private bool _isApplyingFacets;
        /// <summary>
        /// The three counts are TotalResults from a first page as text, or null when a search
        /// returned no results object.
        /// </summary>
        private string _resultCount;
        private string _collectionCount;
        private string _membersCount;
        private bool _areCollectionsLoaded;
        private bool _areMembersLoaded;
        private bool _hasMoreRecipeResults;
        private bool _hasMoreCollectionResults;
        private bool _hasMoreMemberResults;
        /// <summary>
        /// The last page fetched for each tab, counted from 1. A next-page call asks for one more
        /// and advances the counter only after the request succeeds.
        /// </summary>
        private int _recipePage;
        private int _collectionPage;
        private int _memberPage;

        public ISearchRepository SearchRepository { get; }
        public IGalmeDorService GalmeDorService { get; }

        public SearchViewModel(ISearchRepository searchRepository, IGalmeDorService galmeDorService)
        {
            SearchRepository = searchRepository;
            GalmeDorService = galmeDorService;
        }

        public string Keyword
        {
            get => _keyword;
            set => Set(() => Keyword, ref _keyword, value);
        }

        public bool IsApplyingFacets
        {
            get => _isApplyingFacets;
            set => Set(() => IsApplyingFacets, ref _isApplyingFacets, value);
        }

        public string ResultCount
        {
            get => _resultCount;
            set => Set(() => ResultCount, ref _resultCount, value);
        }

        public string CollectionCount
        {
            get => _collectionCount;
            set => Set(() => CollectionCount, ref _collectionCount, value);
        }

        public string MembersCount
        {
            get => _membersCount;
            set => Set(() => MembersCount, ref _membersCount, value);
        }

        public bool AreCollectionsLoaded
        {
            get => _areCollectionsLoaded;
            set => Set(() => AreCollectionsLoaded, ref _areCollectionsLoaded, value);
        }

        public bool AreMembersLoaded
        {
            get => _areMembersLoaded;
            set => Set(() => AreMembersLoaded, ref _areMembersLoaded, value);
        }

        public bool HasMoreRecipeResults
        {
            get => _hasMoreRecipeResults;
            set => Set(() => HasMoreRecipeResults, ref _hasMoreRecipeResults, value);
        }

        public bool HasMoreCollectionResults
        {
            get => _hasMoreCollectionResults;
            set => Set(() => HasMoreCollectionResults, ref _hasMoreCollectionResults, value);
        }

        public bool HasMoreMemberResults
        {
            get => _hasMoreMemberResults;
            set => Set(() => HasMoreMemberResults, ref _hasMoreMemberResults, value);
        }

        public ExtendedObservableCollection<IRecipeSummary> RecipeResults { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        /// <summary>
        /// Each WithAdverts list receives the same pages as its plain list; the ad-slot methods
        /// hand the WithAdverts list, not the plain one, to the base helper.
        /// </summary>
        public ExtendedObservableCollection<IRecipeSummary> RecipeResultsWithAdverts { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<IRecipeCollection> CollectionResults { get; } = new ExtendedObservableCollection<IRecipeCollection>();
        public ExtendedObservableCollection<IRecipeCollection> CollectionResultsWithAdverts { get; } = new ExtendedObservableCollection<IRecipeCollection>();
        public ExtendedObservableCollection<IRecipeSummary> MemberResults { get; } = new ExtendedObservableCollection<IRecipeSummary>();
        public ExtendedObservableCollection<IRecipeSummary> MemberResultsWithAdverts { get; } = new ExtendedObservableCollection<IRecipeSummary>();

        // The facets of the latest recipe search; selecting or deselecting one of their items searches again.
        public ExtendedObservableCollection<SearchFacetDVM> ResultFacets { get; } = new ExtendedObservableCollection<SearchFacetDVM>();

        // The facet items the recipe search is filtered by (at most one per facet).
        public List<IFacetItem> SelectedFacetItems { get; private set; } = new List<IFacetItem>();

        // A new keyword (or a fresh visit) starts a new search with no facet selected; coming back to the same
        // search keeps it as it was.
        public override async Task LoadData(bool isBackNavigation = false)
        {
            // Back navigation keeps the results only when the last load finished and the keyword
            // is unchanged. A failed load leaves IsLoaded false, so coming back searches again.
            if (isBackNavigation && IsLoaded && _loadedKeyword == Keyword)
                return;

            try
            {
                // ClearData also empties SelectedFacetItems and the facets, so each fresh search
                // starts unfiltered. It also drops the collection and member results and their
                // loaded flags, so those tabs fetch again.
                ClearData();
                IsBusy = true;

                _loadedKeyword = Keyword;
                await SearchRecipes();

                IsBusy = false;
                IsLoaded = true;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ShowErrorMessage("Could not search, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public override void ClearData()
        {
            IsLoaded = false;
            SelectedFacetItems = new List<IFacetItem>();
            SetFacets(null);
            RecipeResults.Clear();
            RecipeResultsWithAdverts.Clear();
            CollectionResults.Clear();
            CollectionResultsWithAdverts.Clear();
            MemberResults.Clear();
            MemberResultsWithAdverts.Clear();
            ResultCount = CollectionCount = MembersCount = null;
            AreCollectionsLoaded = AreMembersLoaded = false;
            HasMoreRecipeResults = HasMoreCollectionResults = HasMoreMemberResults = false;
        }

        public async Task LoadNextRecipeResultsPage()
        {
            if (!HasMoreRecipeResults)
                return;

            // The request's page is still asked for again after a failure, because the catch
            // restores the flag and the counter has not moved.
            HasMoreRecipeResults = false; // one page at a time: "show more" tapped again meanwhile does nothing
            try
            {
                // This class only replaces SelectedFacetItems with a new list and never changes it
                // in place, so the reference check after the await tells whether the selection
                // changed meanwhile.
                var facetItems = SelectedFacetItems;
                var results = await SearchRepository.SearchRecipes(_recipePage + 1, PAGE_SIZE, Keyword, facetItems);
                if (facetItems != SelectedFacetItems)
                    return; // the selection changed meanwhile: its own search has shown its first page
                // Example: after page 2 the request asks for page 3, and only this line makes 3
                // the current page, so a failed request retries page 3.
                _recipePage++;
                HasMoreRecipeResults = await AddPage(results, RecipeResults, RecipeResultsWithAdverts);
            }
            catch (Exception ex)
            {
                HasMoreRecipeResults = true;
                ShowErrorMessage("Could not load more recipes, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// No back-navigation check: every call fetches page one and replaces the collection
        /// results. The lists are cleared only after the request returns, so on failure the
        /// previous results stay and AreCollectionsLoaded is unchanged.
        /// </summary>
        public async Task LoadCollectionsData()
        {
            try
            {
                IsBusy = true;

                var results = await SearchRepository.SearchCollections(1, PAGE_SIZE, Keyword);
                _collectionPage = 1;
                CollectionResults.Clear();
                CollectionResultsWithAdverts.Clear();
                HasMoreCollectionResults = await AddPage(results, CollectionResults, CollectionResultsWithAdverts);
                CollectionCount = results?.TotalResults.ToString();
                AreCollectionsLoaded = true;

                IsBusy = false;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ShowErrorMessage("Could not search collections, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public async Task LoadNextCollectionResultsPage()
        {
            if (!HasMoreCollectionResults)
                return;

            HasMoreCollectionResults = false; // one page at a time: "show more" tapped again meanwhile does nothing
            try
            {
                // Keyword is read at request time, not _loadedKeyword, so the request uses
                // whatever Keyword holds now. There is no selection to check, so the page is
                // always appended.
                var results = await SearchRepository.SearchCollections(_collectionPage + 1, PAGE_SIZE, Keyword);
                _collectionPage++;
                HasMoreCollectionResults = await AddPage(results, CollectionResults, CollectionResultsWithAdverts);
            }
            catch (Exception ex)
            {
                HasMoreCollectionResults = true;
                ShowErrorMessage("Could not load more collections, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        // Member recipes are not filtered by the recipe facets.
        public async Task LoadMembersData(bool isBackNavigation)
        {
            // A back navigation keeps member results that are already loaded; any other call
            // fetches page one again, passing null for the facet items.
            if (isBackNavigation && AreMembersLoaded)
                return;

            try
            {
                IsBusy = true;

                var results = await SearchRepository.SearchMembersRecipes(1, PAGE_SIZE, Keyword, null);
                _memberPage = 1;
                MemberResults.Clear();
                MemberResultsWithAdverts.Clear();
                HasMoreMemberResults = await AddPage(results, MemberResults, MemberResultsWithAdverts);
                MembersCount = results?.TotalResults.ToString();
                AreMembersLoaded = true;

                IsBusy = false;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ShowErrorMessage("Could not search member recipes, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public async Task LoadNextMemberResultsPage()
        {
            if (!HasMoreMemberResults)
                return;

            HasMoreMemberResults = false; // one page at a time: "show more" tapped again meanwhile does nothing
            try
            {
                var results = await SearchRepository.SearchMembersRecipes(_memberPage + 1, PAGE_SIZE, Keyword, null);
                _memberPage++;
                HasMoreMemberResults = await AddPage(results, MemberResults, MemberResultsWithAdverts);
            }
            catch (Exception ex)
            {
                HasMoreMemberResults = true;
                ShowErrorMessage("Could not load more member recipes, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public async Task ClearFacetSelections()
        {
            // Every item is deselected even when SelectedFacetItems is already empty, which clears
            // stray ticks on screen without a search.
            foreach (var item in ResultFacets.SelectMany(f => f.Items))
                item.IsSelected = false;

            // A search runs only when there was a selection to drop. A new empty list is assigned
            // rather than clearing the old one, so an in-flight recipe next-page request sees the
            // change by reference.
            if (SelectedFacetItems.Count == 0)
                return;

            SelectedFacetItems = new List<IFacetItem>();
            await ApplyFacets();
        }

        public List<int> UpdateRecipeResultsAdSlots(int frequency, int startIndex)
        {
            // Returns whatever the base helper gives for the recipe list with adverts. Like the
            // two methods below, it passes MAX_INLINE_ADS, AD_UNIT_ID and a factory for empty
            // items of the list's type.
            return UpdateInlineAdSlotsInternal(frequency, startIndex, MAX_INLINE_ADS, RecipeResultsWithAdverts,
                () => new RecipeSummary(), AD_UNIT_ID, new Dictionary<string, string[]>(), null, null);
        }

        public List<int> UpdateCollectionResultsAdSlots(int frequency, int startIndex)
        {
            return UpdateInlineAdSlotsInternal(frequency, startIndex, MAX_INLINE_ADS, CollectionResultsWithAdverts,
                () => new RecipeCollection(), AD_UNIT_ID, new Dictionary<string, string[]>(), null, null);
        }

        public List<int> UpdateMemberRecipeResultsAdSlots(int frequency, int startIndex)
        {
            return UpdateInlineAdSlotsInternal(frequency, startIndex, MAX_INLINE_ADS, MemberResultsWithAdverts,
                () => new RecipeSummary(), AD_UNIT_ID, new Dictionary<string, string[]>(), null, null);
        }

        public override string GetScreenName()
        {
            return "Search Results";
        }

        // The first page of recipes for the keyword and the selected facet items, with its count and facets.
        private async Task SearchRecipes()
        {
            // Reads SelectedFacetItems, so it serves both LoadData (nothing is selected after
            // ClearData) and ApplyFacets. Its exceptions pass to the caller, which shows its own
            // message.
            var results = await SearchRepository.SearchRecipes(1, PAGE_SIZE, Keyword, SelectedFacetItems);
            // The old results are cleared only after the request returns, so a failed request
            // leaves them shown.
            _recipePage = 1;
            RecipeResults.Clear();
            RecipeResultsWithAdverts.Clear();
            HasMoreRecipeResults = await AddPage(results, RecipeResults, RecipeResultsWithAdverts);
            ResultCount = results?.TotalResults.ToString();
            // Facets are rebuilt from every first-page search, with the current selection ticked
            // again in SetFacets; a null results object gives an empty facet list.
            SetFacets(results?.Facets);
        }

        private async Task ApplyFacets()
        {
            try
            {
                // This search is marked by IsApplyingFacets, not IsBusy, and finally resets the
                // flag either way. On failure SelectedFacetItems keeps the new selection while the
                // old results stay on screen.
                IsApplyingFacets = true;
                await SearchRecipes();
            }
            catch (Exception ex)
            {
                ShowErrorMessage("Could not apply the filters, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
            finally
            {
                IsApplyingFacets = false;
            }
        }

        // Appends a page to the results; true when the page was full, so that there may be more.
        private async Task<bool> AddPage<T>(ISearchResults<T> results, ExtendedObservableCollection<T> items,
            ExtendedObservableCollection<T> itemsWithAdverts) where T : class
        {
            // A null results object or a null list counts as an empty page. Only items
            // implementing ISavable get their saved state set, and only when there is at least
            // one.
            var page = results?.ResultsList ?? new List<T>();
            var savable = page.OfType<ISavable>().ToList();
            if (savable.Count > 0)
                await GalmeDorService.SetIsSaved(savable);

            items.AddRange(page);
            itemsWithAdverts.AddRange(page);
            // Example with PAGE_SIZE 10: a page of 10 gives true and a page of 7 gives false. When
            // the total is an exact multiple of 10, one more request returns an empty page before
            // the flag turns false.
            return page.Count >= PAGE_SIZE;
        }

        // Shows the facets of a search, with the selected items still selected.
        private void SetFacets(List<IFacet> facets)
        {
            // Handlers are removed from the old facet view models before those are replaced, so a
            // discarded facet no longer triggers a search.
            foreach (var facet in ResultFacets)
                facet.FacetsChanged -= Facet_FacetsChanged;

            // Null facets and facets without items are skipped.
            var items = (facets ?? new List<IFacet>()).Where(f => f?.Items != null).Select(f => new SearchFacetDVM(f)).ToList();
            foreach (var facet in items)
            {
                foreach (var item in facet.Items)
                    item.IsSelected = SelectedFacetItems.Any(s => s.Facet?.Id == facet.Id && s.Value == item.Value);
                facet.FacetsChanged += Facet_FacetsChanged;
            }

            ResultFacets.Clear();
            ResultFacets.AddRange(items);
        }

        private async void Facet_FacetsChanged(object sender, EventArgs e)
        {
            // The new selection takes each facet's SelectedItem, so there is at most one item per
            // facet. It is compared with the current selection as a set by facet id and value.
            // Example: with one item selected, picking an item in a second facet gives two against
            // one, so the list is replaced and recipes are searched again.
            var selected = ResultFacets.Select(f => f.SelectedItem?.Item).Where(i => i != null).ToList();
            var unchanged = selected.Count == SelectedFacetItems.Count
                && selected.All(i => SelectedFacetItems.Any(s => s.Facet?.Id == i.Facet?.Id && s.Value == i.Value));
            if (unchanged)
                return;

            // The new list is what the recipe next-page request detects by reference. ApplyFacets
            // handles its own errors, so no exception leaves this handler.
            SelectedFacetItems = selected;
            await ApplyFacets();
        }
    }
}

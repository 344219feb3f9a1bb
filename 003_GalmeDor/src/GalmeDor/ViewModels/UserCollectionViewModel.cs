/*
 * Finds one of the user's collections by CollectionClientId among the collections read locally
 * through IGalmeDorService, and copies its recipes into RecipeCollectionsItems so a view can bind
 * to them. CollectionClientId must be set before LoadData runs. Each load rebuilds both
 * UserCollection and the list. ClearData empties them and marks the screen as not loaded.
 * UpdateCollectionAdSlots passes the same recipe list to the base class's inline-ad helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.Models.Collections;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    // One of the user's own collections and its recipes, from the local database.
    public class UserCollectionViewModel : AppViewModelBase
    {
        public const string AD_UNIT_ID = "/AD_NETWORK_ID/Example_App/usercollection";
        public readonly int ADVERT_COLL_FREQUENCY_MOBILE = 3;
        public readonly int ADVERT_COLL_FREQUENCY_TABLET = 2;
        public readonly int ADVERT_COLL_STARTINDEX_MOBILE = 2;
        public readonly int ADVERT_COLL_STARTINDEX_TABLET = 1;
        public const int MAX_INLINE_ADS = 0;

        private IUserCollection _userCollection;

        public IGalmeDorService GalmeDorService { get; }

        public UserCollectionViewModel(IGalmeDorService galmeDorService)
        {
            GalmeDorService = galmeDorService;
        }

        // The ClientId of the collection to show.
        public int CollectionClientId { get; set; }

        public IUserCollection UserCollection
        {
            get => _userCollection;
            set => Set(() => UserCollection, ref _userCollection, value);
        }

        public ExtendedObservableCollection<IRecipeSummary> RecipeCollectionsItems { get; } = new ExtendedObservableCollection<IRecipeSummary>();

        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;

                var collections = await GalmeDorService.GetUserCollectionsLocal();
                // FirstOrDefault gives null when no collection has this ClientId, including when
                // the id was left at 0 and no collection uses 0. The null is carried on below
                // rather than raised as an error.
                UserCollection = collections.FirstOrDefault(c => c.ClientId == CollectionClientId);

                // The list is cleared first so that a second load replaces the recipes instead of
                // appending to them.
                RecipeCollectionsItems.Clear();
                // A missing collection or a null Recipes list leaves the list empty instead of
                // throwing.
                RecipeCollectionsItems.AddRange(UserCollection?.Recipes ?? new List<IRecipeSummary>());

                IsBusy = false;
                IsLoaded = true;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                // On failure IsLoaded is left as it was and the loading dialog is not hidden here.
                // Only the busy flag is reset before the message is shown and logged.
                IsBusy = false;
                ShowErrorMessage("Could not load data, please try again (" + ex.Message + ")");
                Logger.Log(ex);
            }
        }

        public override void ClearData()
        {
            UserCollection = null;
            RecipeCollectionsItems.Clear();
            IsLoaded = false;
        }

        public List<int> UpdateCollectionAdSlots(int frequency, int startIndex)
        {
            // Passes MAX_INLINE_ADS, the recipe list, a factory for placeholder RecipeSummary
            // items, AD_UNIT_ID and an empty dictionary to the base helper, which produces the
            // returned slot list.
            return UpdateInlineAdSlotsInternal(frequency, startIndex, MAX_INLINE_ADS, RecipeCollectionsItems,
                () => new RecipeSummary(), AD_UNIT_ID, new Dictionary<string, string[]>(), null, null);
        }

        public override string GetScreenName()
        {
            return "User Collection";
        }
    }
}

/*
 * Fills an observable Categories collection with every recipe category from the injected recipe
 * service. Back navigation reuses the loaded items unless the collection is empty. The class also
 * passes the collection, a placeholder factory and fixed ad settings to base-class helpers that
 * compute inline ad slots and ad heights.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Models;
using GalmeDor.Models.Collections;
using GalmeDor.Services;
using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    public class CategoriesViewModel : AppViewModelBase
    {
        public const string AD_UNIT_ID = "/AD_NETWORK_ID/Example_App/categories";
        public readonly int ADVERT_FREQUENCY_MOBILE = 6;
        public readonly int ADVERT_FREQUENCY_TABLET;
        public readonly int ADVERT_STARTINDEX = 4;
        /// <summary>
        /// This value is passed as the maximum-ads argument to the inline slot helper in
        /// UpdateCollectionAdSlots.
        /// </summary>
        public const int MAX_INLINE_ADS = 0;
        public IRecipeService RecipeService { get; }
        public IGalmeDorService GalmeDorService { get; }
        private ExtendedObservableCollection<IRecipeCategory> _categories = new ExtendedObservableCollection<IRecipeCategory>();
        public int CollectionId { get; set; }

        public ExtendedObservableCollection<IRecipeCategory> Categories
        {
            get { return _categories; }
            set { Set(() => Categories, ref _categories, value); }
        }

        public CategoriesViewModel(IRecipeService recipeService, IGalmeDorService galmeDorService)
        {
            RecipeService = recipeService;
            GalmeDorService = galmeDorService;
        }


        public override void ClearData()
        {
            // Clear removes the items in place, so views bound to the same collection instance see
            // the change instead of being handed a new collection.
            Categories.Clear();
        }


		public override async Task LoadData(bool isBackNavigation = false)
        {
			try
			{
                // Every category, from the service (Caches.PopularCatergories holds only the home page's popular ones);
                // coming back keeps them
                if (!isBackNavigation || Categories.Count == 0)
                {
				    // Clearing first stops a fresh load from mixing with items left from an
				    // earlier visit.
				    ClearData();

                    IsBusy = true;
                    IsLoaded = false;

				    var categories = await RecipeService.GetCategories();

				    // The fetched categories are merged into the existing collection rather than
				    // replacing the Categories property.
				    Categories.UpdateCollection(categories);
                }

			    // These flags are reset on both paths, so a back navigation that skips the fetch
			    // still ends with IsBusy false and IsLoaded true.
			    IsBusy = false;
				IsLoaded = true;

				HideLoadingDialog();
			}
			catch (Exception e)
			{
				// The exception text is appended to the user-facing message, and the exception is
				// then logged.
				ShowErrorMessage("Could not load data, please try again ("+e.Message+")");
				Logger.Log(e);
			}            
        }


        public List<int> UpdateCollectionAdSlots(int freqency, int startIndex)
        {
            var targetMap = new Dictionary<string, string[]>();
            // The helper gets an empty target map and two nulls for its last arguments. Whenever
            // it needs a new element, the factory supplies a fresh RecipeCategory.
            return UpdateInlineAdSlotsInternal<IRecipeCategory>(
                freqency,
                startIndex,
                MAX_INLINE_ADS,
                Categories,
                () => new RecipeCategory(),
                AD_UNIT_ID,
                targetMap,
                null,
                null);
        }

        public List<int> GetCollectionAdHeights(int defaultHeight)
        {
            // The heights are computed from the current Categories contents, so call this after
            // loading and after updating the ad slots if both are used.
            return GetAdvertHeightsInternal(Categories, defaultHeight);
        }

        public override string GetScreenName()
        {
            return "Categories";
        }
    }
}

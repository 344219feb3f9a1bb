using GalaSoft.MvvmLight;
using GalmeDor.Contracts.Models;

namespace GalmeDor.ViewModels.Data
{
    // One of the user's own collections in a list: whether it holds the recipe being managed, and whether
    // a change to it is in progress.
    public class UserCollectionDVM : ViewModelBase, IAdvertPlaceholder
    {
        private bool _containsCurrentRecipe;
        private bool _isBusy;

        public UserCollectionDVM(IUserCollection collection)
        {
            Collection = collection;
        }

        public IUserCollection Collection { get; }

        public bool ContainsCurrentRecipe
        {
            get => _containsCurrentRecipe;
            set => Set(() => ContainsCurrentRecipe, ref _containsCurrentRecipe, value);
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => Set(() => IsBusy, ref _isBusy, value);
        }

        /// <summary>
        /// Computed on each read. Nothing raises a change notification when the recipes change.
        /// </summary>
        public string RecipeCount
        {
            get
            {
                // A null collection or recipe list counts as 0. 0 gives "No recipes", 1 gives "1
                // Recipe" and 3 gives "3 Recipes".
                var count = Collection?.Recipes?.Count ?? 0;
                if (count > 1)
                    return count + " Recipes";
                return count == 1 ? "1 Recipe" : "No recipes";
            }
        }

        /// <summary>
        /// A non-null value marks this item as an advert slot for UpdateInlineAdSlotsInternal.
        /// </summary>
        public IAdvert InlineAdvert { get; set; }
    }
}

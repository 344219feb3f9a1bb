/*
 * Lets a page show a context menu for a recipe inside a particular user collection, anchored to a
 * given view.
 */
namespace GalmeDor.Droid.UI
{
    using Android.Views;
    using GalmeDor.Contracts.Models;
    using GalmeDor.ViewModels.Data;

    public interface IContextMenuPageForRecipeInUserCollection
    {
        #region Methods

        void ShowContextMenuForRecipeInUserCollection(IRecipeSummary recipe, UserCollectionDVM collection, View achorView);

        #endregion
    }
}

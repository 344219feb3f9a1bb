/*
 * Lets a page show a context menu for a recipe summary, anchored to a given view.
 */
namespace GalmeDor.Droid.UI
{
    using Android.Views;
    using GalmeDor.Contracts.Models;

    public interface IContextMenuPageForRecipe
    {
        #region Methods

        void ShowContextMenuForRecipe(IRecipeSummary recipe, View achorView);

        #endregion
    }
}

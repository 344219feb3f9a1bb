/*
 * Lets a page show a context menu for a user collection, anchored to a given view.
 */
namespace GalmeDor.Droid.UI
{
    using Android.Views;
    using GalmeDor.Contracts.Models;

    public interface IContextMenuPageForCollection
    {
        #region Methods

        void ShowContextMenuForCollection(IUserCollection collection, View achorView);

        #endregion
    }
}

/*
 * Exposes a fragment's default page title, key and selected tab key as read-only strings.
 */
namespace GalmeDor.Droid.UI
{
    public interface INavigationFragment
    {
        #region Properties

        string DefaultPageTitle { get; }

        string Key { get; }

        string SelectedTabKey { get; }

        #endregion
    }
}

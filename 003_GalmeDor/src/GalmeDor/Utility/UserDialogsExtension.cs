/*
 * Extension that shows an error message for 2000 milliseconds through the shared
 * UserDialogs.Instance.
 */
namespace GalmeDor.Utility
{
    public static class UserDialogsExtension
    {
        public static void ShowErrorMessage(this Acr.UserDialogs.IUserDialogs dialogs, string message)
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowError(message, 2000);
        }
    }
}

/*
 * Routes incoming activation links to the login view model held by NavigationHelper.
 * ActivateAccount forwards a non-blank id; HandleActivationAppLink checks whether the URL is an
 * activation URL, sends any other URL to the browser, and otherwise shows a loading dialog while
 * the view model handles it.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GalmeDor.Driod.Helpers;
using GalmeDor.Services;

namespace GalmeDor.Droid.Helpers
{
    public static class DeepLinkHelper
    {
        public static async void ActivateAccount(string id)
        {
            // Null, empty or whitespace ids are ignored without feedback.
            if (!string.IsNullOrWhiteSpace(id))
            {
                await NavigationHelper.LoginViewModel.HandleActivationLinkRequest(id);
            }
        }

        public static async Task HandleActivationAppLink(string universalUrl)
        {
            try
            {
                var isMyOwnUrl = NavigationHelper.LoginViewModel.IsValidActivationUrl(universalUrl);

                if (!isMyOwnUrl)
                {
                    NavigationHelper.OpenBrowser(universalUrl, true);
                    return;
                }

                UserDialogs.Instance.ShowLoading("Activating...");
                await NavigationHelper.LoginViewModel.HandleActivationAppLink(universalUrl);
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                // Hides the dialog even if the failure came before it was shown, then logs rather
                // than rethrowing.
                UserDialogs.Instance.HideLoading();
                Logger.Log(ex);
            }
        }

        public static async Task<bool> ProcessSocialAuthRequest(string base64Token, bool newAccount)
        {
            return false;
        }
    }
}

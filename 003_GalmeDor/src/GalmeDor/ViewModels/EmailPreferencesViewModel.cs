using GalmeDor.ViewModels.Base;

namespace GalmeDor.ViewModels
{
    // The email preferences pane of the settings tab: the preferences are changed on the website.
    public class EmailPreferencesViewModel : AppViewModelBase
    {
        /// <summary>
        /// Same page as ChangePasswordViewModel.AccountSettingsUrl; change both together.
        /// </summary>
        public string AccountSettingsUrl => "https://www.recipecorner.example/user-settings";

        public override string GetScreenName()
        {
            return "Email Preferences";
        }
    }
}

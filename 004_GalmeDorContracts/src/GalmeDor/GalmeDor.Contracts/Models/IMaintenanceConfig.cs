/*
 * Holds the texts of the dialogs and the notification bar, all settable, and a set of boolean
 * switches that turn off features or show a dialog or the bar. It also holds four links, kept as
 * plain strings.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IMaintenanceConfig
    {
        string NewAccountDlgContent { get; set; }
        string NewAccountDlgBtn1Text { get; set; }
        string NewAccountDlgBtn2Text { get; set; }
        string ResetPasswordDlgContent { get; set; }
        string ResetPasswordDlgBtnText { get; set; }
        string RestrictedFunctionDlgContent { get; set; }
        string RestrictedFunctionDlgBtnText { get; set; }
        string EmailPreferenceMessage { get; set; }
        string NotificationContent { get; set; }
        string NotificationBtnText { get; set; }

        /// <summary>
        /// All of these switches are get-only through the interface, so each implementer decides
        /// how it derives them. ShowWallDialog is the only one callers can also set.
        /// </summary>
        bool DisableCreateAccountValue { get; }
        bool DisableResetPasswordValue { get; }
        bool DisableRateRecipeValue { get; }
        bool DisableSaveRecipeValue { get; }
        bool DisableAddRecipeToCollectionValue { get; }
        bool DisableRemoveRecipeValue { get; }
        bool DisableNewCollectionValue { get; }
        bool DisableRenameCollectionValue { get; }
        bool DisableDeleteCollectionValue { get; }
        bool DisableAddRecipeToAnotherCollectionValue { get; }
        bool DisableAccountSettingsValue { get; }
        bool ShowNotificationBarValue { get; }
        bool ShowUpdateRequiredDialog { get; }
        bool ShowWallDialog { get; set; }

        string UpdateDlgTitle { get; set; }
        string UpdateDlgContent { get; set; }
        string UpdateDlgBtnText { get; set; }
        string FindOutMoreBtnText { get; set; }

        string WebsiteUrl { get; set; }
        string NotifyMeUrl { get; set; }
        string FindOutMoreUrl { get; set; }
        string UpdateUrl { get; set; }
    }
}

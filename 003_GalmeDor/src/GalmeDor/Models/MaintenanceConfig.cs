/*
 * Holds maintenance and forced-update settings with built-in defaults, so an instance works even
 * when no values are supplied. The master IsMaintenance switch is overridden by IgnoreMaintenance,
 * which is computed once from IgnoreMaintenanceMode and the running app version. Each nullable
 * per-feature flag has a matching Value property: it uses the flag when the flag is set, uses
 * IsMaintenance otherwise, and then applies the same override. ShowUpdateRequiredDialog compares
 * the running version with RequiredUpdate part by part.
 */
using GalmeDor.Models.DTO;
using Newtonsoft.Json;
using System;
using System.Linq;
using GalmeDor.Contracts.Models;
using Xamarin.Essentials;

namespace GalmeDor.Models
{  
    public class MaintenanceConfig : IMaintenanceConfig
    {
        /// <summary>
        /// _ignoreMaintenance stays null until IgnoreMaintenance is first read, and then it caches
        /// the result.
        /// </summary>
        private bool _isMaintenance;
        private bool? _ignoreMaintenance;

        public bool IsMaintenance
        {
            get
            {
                // Reads false whenever the override applies, even if the raw switch is true.
                return _isMaintenance && !IgnoreMaintenance;
            }
            set
            {
                _isMaintenance = value;
            }
        }

        bool IgnoreMaintenance
        {
            get
            {
                // The assignment inside ?? runs only on the first read, so later changes to
                // IgnoreMaintenanceMode or IgnoreMaintenanceModeVersion are not seen. Set both
                // before reading IsMaintenance or any Value property. The override applies only
                // when the version string from Xamarin.Essentials equals
                // IgnoreMaintenanceModeVersion exactly, using ordinal comparison.
                return _ignoreMaintenance ?? (bool)(_ignoreMaintenance = IgnoreMaintenanceMode && VersionTracking.CurrentVersion == IgnoreMaintenanceModeVersion);
            }
        }
        public bool IgnoreMaintenanceMode { get; set; } = true;
        public string IgnoreMaintenanceModeVersion { get; set; } = "2.2.20";
        public int ExpiresIn { get; set; } = 3600;

        public string RequiredUpdate { get; set; }

        /// <summary>
        /// Null means no explicit setting, and the Value properties then follow IsMaintenance.
        /// </summary>
        public bool? DisableCreateAccount { get; set; }
        public string NewAccountDlgContent { get; set; } = "We’re making some changes right now and are unable to create new accounts.\n\nWe'll be back to normal soon. Please use the button below to be notified when registration is available again.";
        public string NewAccountDlgBtn1Text { get; set; } = "Notify me";
        public string NewAccountDlgBtn2Text { get; set; } = "Visit website";

        public bool? DisableResetPassword { get; set; }
        public string ResetPasswordDlgContent { get; set; } = "We’re making some changes right now and are unable to reset your password.\n\nWe'll be back to normal soon. Please use the button below to be notified when registration is available again.";
        public string ResetPasswordDlgBtnText { get; set; } = "OK";

        public bool? ShowNotificationBar { get; set; }
        public string NotificationContent { get; set; } = "We're making a few changes so some features are unavailable at the moment.";
        public string NotificationBtnText { get; set; } = "Find out more";

        public bool? DisableRateRecipe { get; set; }
        public bool? DisableSaveRecipe { get; set; }
        public bool? DisableAddRecipeToCollection { get; set; }
        public bool? DisableRemoveRecipe { get; set; }
        public bool? DisableNewCollection { get; set; }
        public bool? DisableRenameCollection { get; set; }
        public bool? DisableDeleteCollection { get; set; }
        public bool? DisableAddRecipeToAnotherCollection { get; set; }
        public bool? DisableRemoveRecipeFromCollection { get; set; }
        public bool? DisableAccountSettings { get; set; }
        public string RestrictedFunctionDlgContent { get; set; } = "We're making a few changes so some features are unavailable at the moment.";
        public string RestrictedFunctionDlgBtnText { get; set; } = "OK";

        public string EmailPreferenceMessage { get; set; } = "We're making a few changes so we're unable to process email updates at the moment.";
        public string PasswordPreferenceMessage { get; set; } = "We're making a few changes so we're unable to process password updates at the moment.";
        public string ProfilePreferenceMessage { get; set; } = "We're making a few changes so we're unable to process profile updates at the moment.";


        /// <summary>
        /// Every Value property follows one pattern. A null flag during maintenance with no
        /// override gives true. A false flag during maintenance gives false. A true flag outside
        /// maintenance gives true. Any flag gives false while the override is active. The trailing
        /// !IgnoreMaintenance matters only for an explicit true, because IsMaintenance already
        /// includes the override.
        /// </summary>
        public bool DisableCreateAccountValue { get { return (DisableCreateAccount ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableResetPasswordValue { get { return (DisableResetPassword ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool ShowNotificationBarValue { get { return (ShowNotificationBar ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableRateRecipeValue { get { return (DisableRateRecipe ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableSaveRecipeValue { get { return (DisableSaveRecipe ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableAddRecipeToCollectionValue { get { return (DisableAddRecipeToCollection ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableRemoveRecipeValue { get { return (DisableRemoveRecipe ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableNewCollectionValue { get { return (DisableNewCollection ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableRenameCollectionValue { get { return (DisableRenameCollection ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableDeleteCollectionValue { get { return (DisableDeleteCollection ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableAddRecipeToAnotherCollectionValue { get { return (DisableAddRecipeToAnotherCollection ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableRemoveRecipeFromCollectionValue { get { return (DisableRemoveRecipeFromCollection ?? IsMaintenance) && !IgnoreMaintenance; } }
        public bool DisableAccountSettingsValue { get { return (DisableAccountSettings ?? IsMaintenance) && !IgnoreMaintenance; } }

        public bool ShowWallDialog { get; set; }

        public string UpdateDlgTitle { get; set; } = "Update Required";
        public string UpdateDlgContent { get; set; } = "We've recently made some changes to help us bring you new features, faster. Your version of Kitchen Companion needs to be updated to ensure all app features are available";
        public string UpdateDlgBtnText { get; set; } = "Update Now";
        public string FindOutMoreBtnText { get; set; } = "Find out more";

        public string WebsiteUrl { get; set; } = "https://www.recipes.example";
        public string NotifyMeUrl { get; set; } = "https://www.recipes.example/article/create-account-help";
        public string FindOutMoreUrl { get; set; } = "https://www.recipes.example/article/faq";
        public string UpdateUrl { get; set; } = "https://www.recipes.example";

        /// <summary>
        /// Re-evaluated on every read.
        /// </summary>
        public bool ShowUpdateRequiredDialog
        {
            get
            {
                return CheckVersion(VersionTracking.CurrentVersion);
            }
        }

        /// <summary>
        /// True only when the current version is older than RequiredUpdate. A null or empty value
        /// on either side gives false.
        /// </summary>
        bool CheckVersion(string currentVersion)
        {
            if (!String.IsNullOrEmpty(RequiredUpdate) && !String.IsNullOrEmpty(currentVersion))
            {
                // Parts are compared only up to the shorter length, so extra trailing parts are
                // ignored: current 2.3 against required 2.3.1 gives false.
                var req = RequiredUpdate.Split('.');
                var curr = currentVersion.Split('.');
                var length = Math.Min(req.Length, curr.Length);
                for (int i = 0; i < length; ++i)
                {
                    int currVal, reqVal;
                    // If a part fails to parse on either side, it is skipped rather than ending
                    // the comparison.
                    if (int.TryParse(curr[i], out currVal) &&
                        int.TryParse(req[i], out reqVal))
                    {
                        // The comparison is numeric, not textual. Current 2.2.9 against required
                        // 2.2.20 matches 2 and 2, then 9 < 20 returns true. Current 2.3.0 against
                        // 2.2.20 returns false at the second part.
                        if (currVal < reqVal)
                            return true;
                        else if (currVal > reqVal)
                            return false;
                    }
                }
            }
            // Reached when every compared part is equal or unparsable, so equal versions never ask
            // for an update.
            return false;
        }
    }
}

/*
 * Most settings are static properties over CrossSettings.Current. Each getter reads its key with a
 * fixed default, and each setter writes it at once. Values never saved read back as that default:
 * empty string, false, DateTime.MinValue or LoginMethodType.Email. ShowAppRatingDialog is computed
 * from stored values and is not saved.
 */
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GalmeDor
{
    // The app's settings, persisted through Plugin.Settings.
    public static class Settings
    {
        /// <summary>
        /// How the user signed in; Email is the default when nothing was saved.
        /// </summary>
        public enum LoginMethodType
        {
            Email,
            Web,
            Facebook,
            Google,
            NBC,
            BoldMethod,
            Onboarding
        }

        private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// Keys come from nameof of each property, so renaming a property leaves its saved value
        /// behind and the new name reads the default.
        /// </summary>
        private static T Get<T>(string key, T defaultValue) => AppSettings.GetValueOrDefault(key, defaultValue);

        private static void Put<T>(string key, T value) => AppSettings.AddOrUpdateValue(key, value);

        // Signed-in user
        public static string UserName { get => Get(nameof(UserName), string.Empty); set => Put(nameof(UserName), value); }
        public static string UserSub { get => Get(nameof(UserSub), string.Empty); set => Put(nameof(UserSub), value); }
        public static string UserVanityRef { get => Get(nameof(UserVanityRef), string.Empty); set => Put(nameof(UserVanityRef), value); }
        public static LoginMethodType LoginMethod { get => Get(nameof(LoginMethod), LoginMethodType.Email); set => Put(nameof(LoginMethod), value); }

        // Tokens of the identity server
        public static string AccessToken { get => Get(nameof(AccessToken), string.Empty); set => Put(nameof(AccessToken), value); }
        public static string IdToken { get => Get(nameof(IdToken), string.Empty); set => Put(nameof(IdToken), value); }
        public static string RefreshToken { get => Get(nameof(RefreshToken), string.Empty); set => Put(nameof(RefreshToken), value); }
        /// <summary>
        /// This is DateTime.MinValue when never set, which is earlier than any real time.
        /// </summary>
        public static DateTime AccessTokenExpires { get => Get(nameof(AccessTokenExpires), DateTime.MinValue); set => Put(nameof(AccessTokenExpires), value); }

        // The pending browser sign-in (PKCE): the app leaves for the browser and comes back through a new intent
        public static string AuthCodeVerifier { get => Get(nameof(AuthCodeVerifier), string.Empty); set => Put(nameof(AuthCodeVerifier), value); }
        /// <summary>
        /// MainActivity.FinishSignIn ignores a redirect whose state differs from this value. A
        /// browser redirect is therefore matched only to the sign-in that stored it.
        /// </summary>
        public static string AuthState { get => Get(nameof(AuthState), string.Empty); set => Put(nameof(AuthState), value); }

        // Subscription
        public static bool IsSubscribed { get => Get(nameof(IsSubscribed), false); set => Put(nameof(IsSubscribed), value); }
        public static bool IsYearlyPlan { get => Get(nameof(IsYearlyPlan), false); set => Put(nameof(IsYearlyPlan), value); }
        /// <summary>
        /// MainActivity passes this as showWelcome after sign-in and onboarding, so true opens the
        /// welcome page instead of the home tab.
        /// </summary>
        public static bool IsFirstTimeSubscriber { get => Get(nameof(IsFirstTimeSubscriber), false); set => Put(nameof(IsFirstTimeSubscriber), value); }
        public static bool DataWarehouseInfoSent { get => Get(nameof(DataWarehouseInfoSent), false); set => Put(nameof(DataWarehouseInfoSent), value); }

        // Remote configuration caches
        public static DateTime MaintenanceConfigExpires { get => Get(nameof(MaintenanceConfigExpires), DateTime.MinValue); set => Put(nameof(MaintenanceConfigExpires), value); }
        /// <summary>
        /// Expiry of the cached server message configuration; DateTime.MinValue until first saved.
        /// </summary>
        public static DateTime ServerMessageConfigExpires { get => Get(nameof(ServerMessageConfigExpires), DateTime.MinValue); set => Put(nameof(ServerMessageConfigExpires), value); }

        // One-off prompts
        public static bool FirstRun { get => Get(nameof(FirstRun), true); set => Put(nameof(FirstRun), value); }
        public static bool CookModeDialogShown { get => Get(nameof(CookModeDialogShown), false); set => Put(nameof(CookModeDialogShown), value); }
        public static bool HasShownErrorNotification { get => Get(nameof(HasShownErrorNotification), false); set => Put(nameof(HasShownErrorNotification), value); }

        // In-app rating prompt
        public static bool AppRated { get => Get(nameof(AppRated), false); set => Put(nameof(AppRated), value); }
        /// <summary>
        /// Once this is true, ShowAppRatingDialog stays false whatever the cooling-off time.
        /// </summary>
        public static bool HasShownAppRatingsDialog { get => Get(nameof(HasShownAppRatingsDialog), false); set => Put(nameof(HasShownAppRatingsDialog), value); }
        /// <summary>
        /// ShowAppRatingDialog compares this with DateTime.UtcNow, so it should be stored as UTC.
        /// For example, if it is an hour ahead and nothing else blocks, the prompt waits until that
        /// hour has passed. The MinValue default never blocks.
        /// </summary>
        public static DateTime InAppRatingCoolingOff { get => Get(nameof(InAppRatingCoolingOff), DateTime.MinValue); set => Put(nameof(InAppRatingCoolingOff), value); }

        // The prompt shows once, unless the app was rated or the user is cooling off after giving feedback.
        public static bool ShowAppRatingDialog => !AppRated && !HasShownAppRatingsDialog && DateTime.UtcNow >= InAppRatingCoolingOff;
    }
}

/*
 * Settings tab: places the email preferences pane in its container and shows the app version and
 * device. It wires buttons for managing the subscription, sending feedback with the view model's
 * subject, opening the admin log and logging out. OnCreate gets the SettingsViewModel from the
 * service locator, and the view and the button handlers read from it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonServiceLocator;
using GalmeDor.Droid.Activities;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Views.SettingsPanes;
using GalmeDor.ViewModels;

namespace GalmeDor.Droid.Views
{
    // The settings tab: email preferences, manage subscription, send feedback, admin log, log out, and the app version.
    public class SettingsView : FragmentBase
    {
        private const string FEEDBACK_EMAIL_ADDRESS = "feedback@recipes.example";

        public override string DefaultPageTitle => "Settings";
        public override string Key => "settings";
        public override string SelectedTabKey => "settings";

        private SettingsViewModel ViewModel { get; set; }

        public static SettingsView NewInstance()
        {
            return new SettingsView { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel = ServiceLocator.Current.GetInstance<SettingsViewModel>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_settings);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Replace is used rather than Add, so rebuilding the view leaves one pane in the
            // container instead of a stack of them.
            ChildFragmentManager.BeginTransaction()
                .Replace(Resource.Id.settings_email_preferences_container, SettingsEmailPreferencesPane.NewInstance())
                .Commit();

            view.FindViewById<Button>(Resource.Id.settings_manage_subscription_button).Click += (s, e) =>
                NavigationHelper.NaviageToManageSubscription();
            view.FindViewById<Button>(Resource.Id.settings_send_feedback_button).Click += (s, e) =>
                NavigationHelper.SendEmail(FEEDBACK_EMAIL_ADDRESS, ViewModel.FeedbackEmailSubject);
            view.FindViewById<Button>(Resource.Id.settings_admin_log_button).Click += (s, e) =>
                NavigationHelper.NavigateAdminLoggingPage();
            // Logging out goes through MainActivity.Instance, which must be set when the button is
            // tapped.
            view.FindViewById<Button>(Resource.Id.settings_logout_button).Click += async (s, e) => await MainActivity.Instance.LogOut();

            // The text reads "Version ", then AppVersionNumber, then DeviceDescription in
            // brackets.
            view.FindViewById<TextView>(Resource.Id.settings_app_version).Text =
                "Version " + ViewModel.AppVersionNumber + " (" + ViewModel.DeviceDescription + ")";

            if (savedInstanceState == null)
                AnalyticsHelper.SendView(ViewModel.GetScreenName());
        }
    }
}

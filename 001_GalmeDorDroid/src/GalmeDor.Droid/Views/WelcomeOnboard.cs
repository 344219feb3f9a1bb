/*
 * A welcome fragment that inflates its layout and clears Settings.IsFirstTimeSubscriber every time
 * its view is built. Its continue button leaves onboarding for the home screen and starts a full
 * sync through the AppShell view model. The screen view is reported only on first creation, not on
 * restore.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.UI;
using GalmeDor.Services;
using GalmeDor.ViewModels;
using GalaSoft.MvvmLight.Ioc;

namespace GalmeDor.Droid.Views
{
    public class WelcomeOnboard : FragmentBase
    {
        public override string DefaultPageTitle => "";
        public override string Key => "welcome";
        public override string SelectedTabKey => "";

        /// <summary>
        /// Looked up from the SimpleIoc container on every access; no instance is cached in this
        /// fragment.
        /// </summary>
        public static AppShellViewModel AppShell => SimpleIoc.Default.GetInstance<AppShellViewModel>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Factory that gives the fragment an empty arguments Bundle.
        /// </summary>
        public static WelcomeOnboard NewInstance()
        {
            return new WelcomeOnboard
            {
                Arguments = new Bundle()
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.welcome_page, container, false);
            // SubscribeUser in the paygate sets this flag to true, and reaching this page sets it
            // back to false.
            Settings.IsFirstTimeSubscriber = false;

            var btnGetStarted = view.FindViewById<Button>(Resource.Id.continueBtn);
            // The handler navigates home first, then starts the full sync, then sends the click
            // event labelled with the button text.
            btnGetStarted.Click += (s, e) =>
            {
                ShowHomePage();
                AppShell.FireOffFullSyncGalmeDor();
                AnalyticsHelper.SendEventOnboarding("Button click", btnGetStarted.Text, "Welcome");
            };
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // A null bundle means a fresh creation, so restores do not send the "Welcome" view
            // again.
            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendView("Welcome");
            }
        }

        public void ShowHomePage()
        {
            MainActivity.Instance.NavigateFromOnBoardingToHome();
        }
    }
}

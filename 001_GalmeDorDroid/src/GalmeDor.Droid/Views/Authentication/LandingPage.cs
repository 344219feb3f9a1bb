/*
 * Shows the landing screen with sign-in and join buttons, each of which opens an
 * AuthenticationService request URL in a Custom Tab. The tab style is built once in OnCreateView
 * and shared by both buttons. Registration depends on the maintenance config: it shows a toast
 * while the config is missing, a maintenance dialog when account creation is disabled, and opens
 * the register URL otherwise. If MainActivity's AutoLogin flag is set, sign-in starts without a
 * tap.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Browser.CustomTabs;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;

namespace GalmeDor.Droid.Views
{
    public class LandingPage : FragmentBase
    {
        CustomTabsActivityManager customTabs;

        public override string DefaultPageTitle => "";
        public override string Key => "landing";
        public override string SelectedTabKey => "";

        /// <summary>
        /// The config is looked up on every access, so a config that arrives after the screen opens
        /// is used at the next tap.
        /// </summary>
        private IMaintenanceConfig MaintenanceConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig;

        IAuthenticationService AuthenticationService => SimpleIoc.Default.GetInstance<IAuthenticationService>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public static LandingPage NewInstance()
        {
            return new LandingPage { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LandingView, container, false);
            var buttonLoginPage = view.FindViewById<Button>(Resource.Id.btnlandingLogin);

            // This manager's session is used by BuildIntent, so it must exist before the intent is
            // built.
            customTabs = new CustomTabsActivityManager(MainActivity.Instance);

            var intent = BuildIntent();

            buttonLoginPage.Click += (s, e) => 
            {
                Login(intent);
                AnalyticsHelper.SendLandingScreenEvents("Button click", buttonLoginPage.Text, "Sign in/ Create account");
            };

            var buttonRegistrationPage = view.FindViewById<Button>(Resource.Id.btnlandingJoinfree);

            buttonRegistrationPage.Click += (s, e) => {
                // A missing config only triggers a toast. The analytics event below is still sent
                // in all three cases.
                if (MaintenanceConfig == null)
                {
                    Messaging.ShowToast("Syncing configurations...", Messaging.Icon.Success);
                } 
                else if (MaintenanceConfig.DisableCreateAccountValue)
                {
                    Dialogs.ShowMaintenanceNewAccountDialog(this.Activity);
                }
                else
                {
                    Register(intent);
                }
                AnalyticsHelper.SendLandingScreenEvents("Button click", buttonRegistrationPage.Text, "Sign in/ Create account");
            };

            // The config syncs run after the handlers are attached, so a tap before the sync
            // finishes takes the missing-config branch.
            MaintenanceHelper.SyncMaintenanceConfig(this.Activity);
            ServerMessageHelper.SyncServerMessageConfig();

            // The flag is cleared before logging in, so the automatic sign-in happens only once.
            if(MainActivity.Instance.AutoLogin == true)
            {
                MainActivity.Instance.AutoLogin = false;
                Login(intent);
            }

            return view;
        }

        /// <summary>
        /// Sets the login method, then opens the sign-in URL in a new Custom Tabs manager with the
        /// shared intent. Register below does the same with the registration URL.
        /// </summary>
        private void Login(CustomTabsIntent intent)
        {
            Settings.LoginMethod = Settings.LoginMethodType.BoldMethod;
            var customTabs = new CustomTabsActivityManager(MainActivity.Instance);
            customTabs.LaunchUrl(AuthenticationService.CreateLoginRequest(), intent);
            customTabs.BindService(null);
        }
        /// <summary>
        /// The toolbar colour is fully opaque with alpha 255. The tab slides in from the right on
        /// start and slides out to the right on exit.
        /// </summary>
        private CustomTabsIntent BuildIntent()
        {
            return new CustomTabsIntent.Builder(customTabs.Session)
                .SetToolbarColor((int)Color.Argb(255, 20, 96, 96))
                .SetShowTitle(true)
                .SetCloseButtonIcon(BitmapFactory.DecodeResource(this.Activity.Resources, Resource.Drawable.back_arrow))
                .SetStartAnimations(this.Activity, Resource.Animation.slide_in_right, Resource.Animation.slide_out_left)
                .SetExitAnimations(this.Activity, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right)
                .Build();
        }
        private void Register(CustomTabsIntent intent)
        {
            Settings.LoginMethod = Settings.LoginMethodType.BoldMethod;

            var customTabs = new CustomTabsActivityManager(MainActivity.Instance);
            customTabs.LaunchUrl(AuthenticationService.CreateRegisterRequest(), intent);
            customTabs.BindService(null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The screen view is logged only on first creation, not when the fragment is restored
            // from saved state.
            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendView("Sign in/ Create account");
            }


        }

    }
}

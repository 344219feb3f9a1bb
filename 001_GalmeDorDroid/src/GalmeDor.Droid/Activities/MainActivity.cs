using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Firebase.DynamicLinks;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.Views;
using GalmeDor.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace GalmeDor.Droid.Activities
{
    // The app's only activity: a toolbar, the page container and the bottom tabs. It picks the first page, shows every
    // page (NavigationHelper), and takes the links the app is opened with: the browser's sign-in redirect, account
    // activation links and dynamic links.
    [Activity(Label = "GalmeDor", MainLauncher = true, Exported = true, LaunchMode = LaunchMode.SingleTask)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "galmedor", DataHost = "auth")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https", DataHost = "www.recipes.example", DataPathPrefix = "/user/activate")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "https", DataHost = "elsavex.com")]
    public class MainActivity : AppCompatActivity
    {
        private readonly OnDynamicLinkListener _dynamicLinkListener = new OnDynamicLinkListener();
        private TextView _toolbarTitle;
        private ImageView _toolbarLogo;
        private ImageButton _toolbarBack;
        private ImageButton _toolbarShare;
        private RadioGroup _bottomToolBar;

        // This is set in OnCreate. SingleTask keeps one instance, so later links arrive through
        // OnNewIntent instead of a new activity.
        public static MainActivity Instance { get; private set; }

        public static AppShellViewModel AppShell { get; private set; }

        // Set when the landing page should go straight on to the browser sign-in.
        public bool AutoLogin { get; set; }

        IAuthenticationService AuthenticationService => SimpleIoc.Default.GetInstance<IAuthenticationService>();

        // ShowFirstPage is awaited before HandleIntent because InitAppShell and InitLandingPage
        // clear the back stack. A page opened from a link first would be popped.
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // Instance and AppShell are set before anything else because ForceLogout and every
            // NavigationHelper call use them.
            base.OnCreate(savedInstanceState);
            Instance = this;
            AppShell = SimpleIoc.Default.GetInstance<AppShellViewModel>();
            // Signed out when the server refuses the sign-in; the Login screen to sign in again.
            AppShell.ForceLogout = () => RunOnUiThread(async () =>
            {
                await LogOut();
                NavigationHelper.NavigateLoginPage();
            });

            // The views are looked up before the first page is shown, since ShowFragment reads
            // _bottomToolBar.
            SetContentView(Resource.Layout.activity_main);
            _toolbarTitle = FindViewById<TextView>(Resource.Id.toolbar_title);
            _toolbarLogo = FindViewById<ImageView>(Resource.Id.toolbar_logo);
            _toolbarBack = FindViewById<ImageButton>(Resource.Id.toolbar_back);
            _toolbarShare = FindViewById<ImageButton>(Resource.Id.toolbar_share);
            _bottomToolBar = FindViewById<RadioGroup>(Resource.Id.bottom_toolbar);

            _toolbarBack.Click += (s, e) => OnBackPressed();
            _toolbarShare.Click += (s, e) => (GetCurrentPageFragment() as FragmentBase)?.ShareMenuItemSelected();
            FindViewById<RadioButton>(Resource.Id.home).Click += (s, e) => ShowTab("home");
            FindViewById<RadioButton>(Resource.Id.search).Click += (s, e) => ShowTab("search");
            FindViewById<RadioButton>(Resource.Id.galmedor).Click += (s, e) => ShowTab("galmedor");
            FindViewById<RadioButton>(Resource.Id.settings).Click += (s, e) => ShowTab("settings");

            // This is not awaited; the content syncs while the first page loads.
            SyncStartUpContent();

            await ShowFirstPage();
            HandleIntent(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Intent is replaced so later reads see the newest link rather than the launch one.
            Intent = intent;
            HandleIntent(intent);
        }

        // Back goes to the previous page; from the first page it leaves the app.
        public override void OnBackPressed()
        {
            // Every page, including the first, is on the back stack, so a count of 1 means only
            // the first page is left. Popping it would leave an empty container, so the app
            // finishes instead.
            if (SupportFragmentManager.BackStackEntryCount <= 1)
            {
                Finish();
                return;
            }

            SupportFragmentManager.PopBackStackImmediate();
            // After popping, the toolbar, tab and bottom bar are restored from the values the page
            // stored when it was shown.
            if (GetCurrentPageFragment() is FragmentBase page)
            {
                ApplyToolbar(page);
                SelectTab(page.SelectedTabKey);
                _bottomToolBar.Visibility = page.BottomToolBarVisible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        // Signed out: the landing page. Signed in: the app shell, which asks for a subscription first (paygate).
        private async Task ShowFirstPage()
        {
            var signedIn = false;
            try
            {
                // A failed check counts as signed out and leads to the landing page.
                signedIn = await AuthenticationService.IsLoggedIn();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            if (signedIn)
            {
                InitAppShell(string.Empty, false);
                // A returning subscriber opens the app: the rating prompt, when Settings.ShowAppRatingDialog says it is time.
                if (Settings.IsSubscribed)
                    Dialogs.ShowInAppRatingDialog(this, false, FindViewById(Resource.Id.fragment_container));
            }
            else
                InitLandingPage(true);
        }

        // Signs the user out: tokens and user values, the local database (the next user starts empty), then the landing page.
        public async Task LogOut()
        {
            // The order is: sign out, clear the database, then show the landing page.
            AuthenticationService.LogoutUser();
            await SimpleIoc.Default.GetInstance<IGalmeDorDatabaseRepository>().Clear();
            NavigationHelper.Logout();
        }

        public void InitLandingPage(bool clearBackStack)
        {
            if (clearBackStack)
                ClearBackStack();
            HideBottomToolBar();
            ShowFragment(LandingPage.NewInstance());
        }

        // The signed-in app from its start: the tab named by tabKey (home when empty), or the welcome page after a
        // first subscription; the paygate while there is no subscription.
        public void InitAppShell(string tabKey, bool showWelcome)
        {
            // The stack is cleared first so the paygate, welcome or tab page is the only entry,
            // and Back from it exits.
            ClearBackStack();
            if (!Settings.IsSubscribed)
            {
                NavigationHelper.NavigatePaygate();
                return;
            }

            if (showWelcome)
            {
                NavigationHelper.NavigateToWelcomeOnBoardPage();
                return;
            }

            _bottomToolBar.Visibility = ViewStates.Visible;
            // An unknown key also reaches home through ShowTab's default.
            ShowTab(string.IsNullOrEmpty(tabKey) ? "home" : tabKey);
        }

        public void NavigateFromOnBoardingToHome()
        {
            InitAppShell(string.Empty, Settings.IsFirstTimeSubscriber);
        }

        public void HideBottomToolBar()
        {
            _bottomToolBar.Visibility = ViewStates.Gone;
        }

        public Fragment GetCurrentPageFragment()
        {
            return SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
        }

        public void ShowToolbarTitleLogo(bool show)
        {
            if (GetCurrentPageFragment() is FragmentBase page)
            {
                page.ToolbarTitleLogoVisible = show;
                ApplyToolbar(page);
            }
        }

        // Shows a page in place of the current one (back returns to it), with its tab selected; pages outside the tabs
        // (no SelectedTabKey) hide the bottom toolbar.
        public void ShowFragment(Fragment fragment, Bundle args = null)
        {
            if (args != null)
                fragment.Arguments = args;

            var page = fragment as FragmentBase;
            if (page != null)
            {
                // A page with a tab key leaves the bar as it is and does not force it visible.
                if (string.IsNullOrEmpty(page.SelectedTabKey))
                    HideBottomToolBar();
                page.ToolbarTitle = page.DefaultPageTitle;
                // The back button shows only when a page lies beneath. After ClearBackStack the
                // count is 0, so the next page has none.
                page.ToolbarBackButtonVisible = SupportFragmentManager.BackStackEntryCount > 0;
                // This is a snapshot; OnBackPressed restores the bar from it.
                page.BottomToolBarVisible = _bottomToolBar.Visibility == ViewStates.Visible;
                ApplyToolbar(page);
                SelectTab(page.SelectedTabKey);
            }

            // A non-FragmentBase fragment goes on the stack with a null name.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragment_container, fragment)
                .AddToBackStack(page?.Key)
                .Commit();
        }

        // A page's own toolbar changes (FragmentBase), shown while it is the current page.
        internal void UpdateToolbar(FragmentBase page)
        {
            // Updates from a page that is no longer shown are ignored.
            if (page == GetCurrentPageFragment())
                ApplyToolbar(page);
        }

        private void ApplyToolbar(FragmentBase page)
        {
            _toolbarTitle.Text = page.ToolbarTitle ?? page.DefaultPageTitle;
            _toolbarTitle.Visibility = page.ToolbarTitleLogoVisible ? ViewStates.Gone : ViewStates.Visible;
            _toolbarLogo.Visibility = page.ToolbarTitleLogoVisible ? ViewStates.Visible : ViewStates.Gone;
            _toolbarBack.Visibility = page.ToolbarBackButtonVisible ? ViewStates.Visible : ViewStates.Gone;
            _toolbarShare.Visibility = page.ShareLinkReady ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SelectTab(string tabKey)
        {
            FindViewById<RadioButton>(Resource.Id.home).SetTabSelectedState(tabKey == "home");
            FindViewById<RadioButton>(Resource.Id.search).SetTabSelectedState(tabKey == "search");
            FindViewById<RadioButton>(Resource.Id.galmedor).SetTabSelectedState(tabKey == "galmedor");
            FindViewById<RadioButton>(Resource.Id.settings).SetTabSelectedState(tabKey == "settings");
        }

        private void ShowTab(string tabKey)
        {
            switch (tabKey)
            {
                case "search":
                    NavigationHelper.NavigateSearchPage();
                    break;
                case "galmedor":
                    ShowFragment(GalmeDorPage.NewInstance());
                    break;
                case "settings":
                    ShowFragment(SettingsView.NewInstance());
                    break;
                default:
                    NavigationHelper.NavigateHomePage();
                    break;
            }
        }

        private void ClearBackStack()
        {
            // A null name with Inclusive pops every entry.
            SupportFragmentManager.PopBackStackImmediate(null, AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
        }

        // The remote content that nothing else fetches at start: the paygate's onboarding text and the server message.
        private async void SyncStartUpContent()
        {
            try
            {
                // The server message syncs only after the onboarding sync succeeds; a failure in
                // the first skips the second.
                await OnboardingHelper.SyncOnboardingContent();
                await ServerMessageHelper.SyncServerMessageConfig();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        // The links the app is opened with.
        private async void HandleIntent(Intent intent)
        {
            var data = intent?.Data;
            // Only VIEW intents with data are handled; a plain launcher start returns here.
            if (intent?.Action != Intent.ActionView || data == null)
                return;

            try
            {
                // This must match the "galmedor"/"auth" intent filter above.
                if (data.Scheme == "galmedor" && data.Host == "auth")
                    await FinishSignIn(data.GetQueryParameter("code"), data.GetQueryParameter("state"));
                else if (NavigationHelper.LoginViewModel.IsValidActivationUrl(data.ToString()))
                    await DeepLinkHelper.HandleActivationAppLink(data.ToString());
                // Content links only past the start's checks: signed in and subscribed (else landing or paygate stays).
                else if (await AuthenticationService.IsLoggedIn() && Settings.IsSubscribed)
                    FirebaseDynamicLinks.Instance.GetDynamicLink(intent)
                        .AddOnSuccessListener(this, _dynamicLinkListener)
                        .AddOnFailureListener(this, _dynamicLinkListener);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        // The browser's sign-in came back with a code for the sign-in this app started (same state).
        private async Task FinishSignIn(string code, string state)
        {
            // A missing code or a state that differs from the one stored when sign-in began is
            // ignored without a message.
            if (string.IsNullOrEmpty(code) || state != Settings.AuthState)
            {
                Logger.Log(">>>>> Sign-in redirect ignored: no code or another sign-in's state");
                return;
            }

            bool signedIn;
            UserDialogs.Instance.ShowLoading("Signing in...");
            try
            {
                signedIn = await AuthenticationService.ProcessAuthToken(code);
            }
            finally
            {
                // The loading dialog is hidden even if ProcessAuthToken throws. The exception then
                // reaches HandleIntent's catch and is logged.
                UserDialogs.Instance.HideLoading();
            }

            if (signedIn)
                NavigationHelper.InitAppShell(Settings.IsFirstTimeSubscriber);
            else
                Toast.MakeText(this, "Sign in failed, please try again", ToastLength.Short).Show();
        }
    }
}

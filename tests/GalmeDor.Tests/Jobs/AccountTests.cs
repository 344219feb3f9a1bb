using System;
using System.Threading.Tasks;
using Android.BillingClient.Api;
using AndroidHost;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // The account jobs on the device: landing, the sign-in redirect, the Login, Register and Forgot password
    // screens, and activation links. The app opens the Login screen when the server refuses the sign-in; the tests of
    // the screens themselves open them with the app's own NavigationHelper, as their links do.
    public class AccountTests
    {
        /// <summary>
        /// Navigation has to run on the app's UI thread; the screen is dumped only after it, so the
        /// opened page is in the dump.
        /// </summary>
        private static string Show(Device device, Action navigate)
        {
            device.OnUiThread(navigate);
            return device.Send("screen");
        }

        [Fact]
        public void Landing_JoinFree_OpensRegistrationInTheBrowser_AndComesBackSignedIn()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                device.Start();

                var joined = device.Send("tap btnlandingJoinfree");

                // The browser line holds the authorize request, with prompt=create for
                // registration, and the identity server's 302 back to the app's callback with a
                // code.
                Assert.Contains("browser: GET https://identity.foodhub.example/connect/authorize?", joined);
                Assert.Contains("&prompt=create -> 302 galmedor://auth/callback?code=", joined);
                // #startTrial is the paygate; by the time it shows, the signed-in user name is
                // stored.
                device.Step("screen", "#startTrial");
                Assert.Equal("jamie", Settings.UserName);
            }
        }

        // A sync the server refuses (the session ended elsewhere) signs the user out and opens the Login screen.
        [Fact]
        public void Login_OpensWhenTheServerRefusesTheSignIn_ValidatesItsFields_LinksOn_AndSignsInInTheBrowser()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                // After signing in with a plan, every session in the store is revoked, so the next
                // sync is refused.
                device.SignInSubscribed();
                api.Store.Sessions.ForEach(x => x.Revoked = true);
                // Pulling to refresh on home runs that sync; the refusal clears the stored user
                // name and opens Login.
                device.Step("refresh home_search_field", "#firstLoginAlready Button \"Sign in\"");
                Assert.Equal(string.Empty, Settings.UserName);
                BillingStandIn.Reset();   // the next sign-in owns no plan: the paygate

                device.Send("type username jamie");
                // Clearing the field after text was typed brings up its required error.
                Assert.Contains("#usernameError TextView \"Username is required\"", device.Send("type username \"\""));
                // Forgotpassword opens the reset screen and SndForgotpassword the register screen;
                // back returns to Login each time.
                Assert.Contains("#btnSubmit Button \"Reset password\"", device.Send("tap Forgotpassword"));
                device.Send("back");
                Assert.Contains("#button_register Button \"Create account\"", device.Send("tap SndForgotpassword"));
                device.Send("back");

                // The Google button starts the same browser sign-in, which ends on the paygate
                // because of the reset above.
                Assert.Contains("browser: GET https://identity.foodhub.example/connect/authorize?", device.Send("tap loginBtnGoogle"));
                device.Step("screen", "#startTrial");
            }
        }

        [Fact]
        public void Register_ValidatesItsFields_KeepsTheOptIn_LinksToSignIn_AndRegistersInTheBrowser()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                device.Start();
                // Register is opened directly, without signing in first.
                Show(device, NavigationHelper.NavigateRegisterPage);

                // An address without an @ shows the email error as soon as it is typed.
                Assert.Contains("#error_email TextView \"Please enter a valid email address\"", device.Send("type et_email jamie.example.com"));
                // The tap checks the box, and the view model's OptInNewsletter follows it.
                Assert.Contains("#cb_optin CheckBox \"Send me recipes and offers by email\" checked", device.Send("tap cb_optin"));
                Assert.True(ServiceLocator.Current.GetInstance<RegisterViewModel>().OptInNewsletter);
                // The sign-in link shows Login and the privacy link opens the policy in the
                // browser; back undoes each.
                Assert.Contains("#firstLoginAlready", device.Send("tap tv_login_link"));
                device.Send("back");
                Assert.Contains("browser: GET https://policies.example/privacy", device.Send("tap tv_privacy_link"));
                device.Send("back");

                // Registering goes to the identity server with prompt=create, then on to the
                // paygate.
                Assert.Contains("&prompt=create -> 302 galmedor://auth/callback?code=", device.Send("tap button_register"));
                device.Step("screen", "#startTrial");
            }
        }

        // Opened from Login, and shown again by back after its own link to sign in: the name is trimmed.
        [Fact]
        public void ForgotPassword_AsksForAName_ThenSendsTheReset_AndReturnsToLanding()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                device.Start();
                Show(device, NavigationHelper.NavigateLoginPage);
                device.Send("tap Forgotpassword");
                // The reset screen's link to sign in opens Login, and back shows the reset screen
                // again.
                Assert.Contains("#firstLoginAlready", device.Send("tap txtLoginLink"));
                device.Send("back");

                // Submitting an empty name shows its error.
                Assert.Contains("#txtUsernameError TextView \"Username is required\"", device.Send("tap btnSubmit"));
                // The spaces around the typed address are trimmed before it is sent.
                device.Send("type txtUsername \" priya@example.com \"");
                var screen = device.Step("tap btnSubmit", "toast");

                Assert.Contains("toast \"Password has been reset, please check your email for instructions\"", screen);
                Assert.Contains("#btnlandingJoinfree", screen);
                // The store records the reset under the user name priya although an email address
                // was typed, and the app is back on landing.
                Assert.Equal(new[] { "priya" }, api.Store.PasswordResets);
            }
        }

        [Fact]
        public void AnActivationLink_ActivatesThePendingAccount()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                device.Start();

                // Opening the activation link activates the pending account newcook in the store
                // and asks the user to sign in.
                var screen = device.Step("open https://www.recipes.example/user/activate/7f3k2p9q4x8m1w6z", "message");

                Assert.Contains("message \"Your account has been activated, please sign in\"", screen);
                Assert.True(api.Store.UserByName("newcook").Active);
            }
        }

        // MainActivity takes a redirect only for the sign-in it started (same state); a code the server refuses is a toast.
        [Fact]
        public async Task TheSignInRedirect_IsIgnoredForAnotherState_AndARefusedCodeShowsAToast()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                device.Start();
                // The login request is made on the UI thread and authorized in the fixture's
                // browser, giving a code the server would accept.
                var code = await ApiFixture.AuthorizeInBrowser(device.OnUiThread(() => NavigationHelper.AuthService.CreateLoginRequest()));

                // A valid code under a different state is ignored: the app stays on landing and
                // signed out.
                var screen = device.Send($"open galmedor://auth/callback?code={Uri.EscapeDataString(code)}&state=another");
                Assert.Contains("#btnlandingLogin", screen);
                Assert.Equal(string.Empty, Settings.UserName);

                // The right state with a code the server refuses gives the toast and leaves the
                // app on landing.
                screen = device.Step($"open galmedor://auth/callback?code=refused&state={Settings.AuthState}", "toast");
                Assert.Contains("toast \"Sign in failed, please try again\"", screen);
                Assert.Contains("#btnlandingLogin", screen);
            }
        }

        // The maintenance document's flags stop account creation (landing and Login) and password resets (Login).
        [Fact]
        public void Maintenance_BlocksNewAccountsAndPasswordResets_WithItsDialogs()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                // Both flags are set in the store before Start, so the app loads them with its
                // maintenance document.
                api.Store.Documents["maintenance"]["DisableCreateAccount"] = true;
                api.Store.Documents["maintenance"]["DisableResetPassword"] = true;
                device.Start();
                // The taps below must not run before the maintenance config has loaded, or the
                // flags might not be known yet.
                device.Eventually(() => device.OnUiThread(() => SimpleIoc.Default.GetInstance<IGalmeDorService>().IsMaintenanceConfigLoaded));

                var screen = device.Send("tap btnlandingJoinfree");
                Assert.Contains("unable to create new accounts", screen);
                // A blocked account creation shows its dialog and never reaches the browser.
                Assert.DoesNotContain("browser:", screen);
                device.Send("tap imgDialogCancel");

                Show(device, NavigationHelper.NavigateLoginPage);
                // On Login, both the register link and Forgot password are blocked, and Login
                // stays open.
                Assert.Contains("unable to create new accounts", device.Send("tap SndForgotpassword"));
                device.Send("back");
                screen = device.Send("tap Forgotpassword");
                Assert.Contains("unable to reset your password", screen);
                Assert.Contains("#firstLoginAlready", screen);
            }
        }

        // What the identity server refuses is shown as a message on the same screen.
        [Fact]
        public void IdentityRefusals_AnUnknownNameOrActivationId_ShowAMessage()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                device.Start();
                Show(device, NavigationHelper.NavigateForgotPasswordPage);
                device.Send("type txtUsername nobody");
                // An unknown name comes back as a message; the reset screen stays open and the
                // store records no reset.
                var screen = device.Step("tap btnSubmit", "message");
                Assert.Contains("message \"We could not find an account with that user name or email\"", screen);
                Assert.Contains("#btnSubmit", screen);
                Assert.Empty(api.Store.PasswordResets);

                // An unknown activation id is refused the same way.
                screen = device.Step("open https://www.recipes.example/user/activate/unknown1", "message");
                Assert.Contains("message \"This activation link is not valid or has already been used\"", screen);
            }
        }
    }
}

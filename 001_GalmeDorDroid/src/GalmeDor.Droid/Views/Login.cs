/*
 * Shows the sign-in screen. It is a fragment that binds username and password fields two-way to a
 * LoginViewModel and recolours those fields as the model's validation changes. Its web, NBC and
 * Google buttons each open the authentication service's login request in a Chrome custom tab. The
 * view model is fetched and cleared in OnCreate, bindings and validation handlers are set up in
 * OnViewCreated, and the handlers are removed in OnDestroyView, so each view carries one
 * subscription per field. Forgot-password and create-account links check the maintenance config on
 * every touch, and then either show a maintenance dialog or navigate.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Browser.CustomTabs;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Data;
using Acr.UserDialogs;
using Android.Graphics;
using GalaSoft.MvvmLight.Views;
using CommonServiceLocator;

using Settings = GalmeDor.Settings;

namespace GalmeDor.Droid.Views
{
    
    public class Login : FragmentBase
    {
        /// <summary>
        /// Supplies the Session for every intent built by BuildIntent; it is only created in
        /// InitBindings, so BuildIntent cannot run before the view has been bound.
        /// </summary>
        private CustomTabsActivityManager customTabs;

        public override string DefaultPageTitle => "";

        public override string Key => "login";

        public override string SelectedTabKey => "";

        /// <summary>
        /// Form controls found in InitBindings; they stay null until then and are the targets of
        /// the data bindings.
        /// </summary>
        EditText _username;
        TextView _usernameError;
        EditText _password;
        TextView _passwordError;

        LoginViewModel ViewModel { get; set; }

        /// <summary>
        /// Resolved from the container on each access rather than cached, so each touch reads
        /// whatever config the service holds at that moment.
        /// </summary>
        IMaintenanceConfig MaintenanceConfig => SimpleIoc.Default.GetInstance<IGalmeDorService>().MaintenanceConfig;

        IAuthenticationService AuthenticationService => SimpleIoc.Default.GetInstance<IAuthenticationService>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ViewModel = ServiceLocator.Current.GetInstance<LoginViewModel>();
            // The locator can hand back the same model instance on a later visit, so it is cleared
            // each time the fragment is created.
            ViewModel.ClearData();

            UserDialogsHelper.Instance.Bind(ViewModel);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Undoes the subscriptions made in OnViewCreated; without this a recreated view would
            // add a second handler to the same model.
            ViewModel.Password.ValidationChanged -= ViewModel_ValidationChanged;
            ViewModel.Username.ValidationChanged -= ViewModel_ValidationChanged;
        }

        public static Login NewInstance()
        {
            
            return new Login { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.Login);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitBindings(view);
            ViewModel.Password.ValidationChanged += ViewModel_ValidationChanged;
            ViewModel.Username.ValidationChanged += ViewModel_ValidationChanged;

            // A null bundle means first creation rather than a restore, so the screen view is
            // reported once and not again after recreation.
            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendView(ViewModel.GetScreenName());
            }
        }

        public override void OnResume()
        {
            base.OnResume();            
            // Dismisses the "Signing in..." spinner raised by the web login button, which stays up
            // until the user comes back from the custom tab and the fragment resumes.
            UserDialogs.Instance.HideLoading();
        }

        void InitBindings(View view)
        {


            // Lookups use ?. so a null view yields nulls here, but the Click and Touch
            // subscriptions below dereference them, so the layout must contain every id.
            var firstLoginAlready = view?.FindViewById<Button>(Resource.Id.firstLoginAlready);
            var secondLoginWithNbc = view?.FindViewById<Button>(Resource.Id.loginBtnNBCSports);

            var thirdloginUsingGoogle = view?.FindViewById<Button>(Resource.Id.loginBtnGoogle);

            var createAccountLink = view?.FindViewById<TextView>(Resource.Id.SndForgotpassword);
            var forgotPasswordLink = view?.FindViewById<TextView>(Resource.Id.Forgotpassword);


            var blockMainForm = view?.FindViewById<LinearLayout>(Resource.Id.blockMainForm);
            var blockConfirmMessage = view?.FindViewById<LinearLayout>(Resource.Id.blockConfirmMessage);
            var alertMessageBlock = view?.FindViewById<LinearLayout>(Resource.Id.alertMessageBlock);
            var signInConfirmLink = view?.FindViewById<TextView>(Resource.Id.signInConfirmLink);
            var mainContainer = view?.FindViewById<LinearLayout>(Resource.Id.loginRootLayout);

            _username = view?.FindViewById<EditText>(Resource.Id.username);
            _usernameError = view?.FindViewById<TextView>(Resource.Id.usernameError);
            _password = view?.FindViewById<EditText>(Resource.Id.password);
            _passwordError = view?.FindViewById<TextView>(Resource.Id.passwordError);

            // Values bind two-way so typing updates the model and ClearData empties the boxes;
            // error messages flow one way into the labels. Each binding is kept in _bindings so it
            // stays referenced for the view's lifetime.
            _bindings.Add(this.SetBinding(() => ViewModel.Username.Value, () => _username.Text, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Password.Value, () => _password.Text, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Username.ErrorMessage, () => _usernameError.Text, BindingMode.OneWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Password.ErrorMessage, () => _passwordError.Text, BindingMode.OneWay));

            firstLoginAlready.Click += async (s, e) =>
            {
                Settings.LoginMethod = Settings.LoginMethodType.Web;
                UIHelper.HideKeyboard(null);
                UserDialogs.Instance.ShowLoading("Signing in...");
                WebLogin(BuildIntent());
                // Example: after the tab is launched, IsAuthenitcationRequired true hides the form
                // and shows the confirmation block; false keeps the form visible and the
                // confirmation hidden.
                blockMainForm.Visibility = ViewModel.IsAuthenitcationRequired ? ViewStates.Gone : ViewStates.Visible;
                blockConfirmMessage.Visibility = ViewModel.IsAuthenitcationRequired ? ViewStates.Visible : ViewStates.Gone;
                // Example: IsInvalid true with IsAuthenitcationRequired false shows the alert for
                // 4000 ms and then hides it. With both true the alert is hidden, since the
                // confirmation block has already replaced the form.
                if (ViewModel.IsInvalid && !ViewModel.IsAuthenitcationRequired)
                {
                    alertMessageBlock.Visibility = ViewStates.Visible;
                    await Task.Delay(4000);                    
                    alertMessageBlock.Visibility = ViewStates.Gone;
                }
                else if (ViewModel.IsInvalid && ViewModel.IsAuthenitcationRequired)
                {
                    alertMessageBlock.Visibility = ViewStates.Gone;
                }
            };
            //Custom Chrome tab
             customTabs = new CustomTabsActivityManager(MainActivity.Instance);

            new CustomTabsIntent.Builder(customTabs.Session)
                    .SetToolbarColor(Color.Argb(255, 20, 96, 96))
                    .SetShowTitle(true)
                    // Set CloseButton Icon. Note: this must be a Bitmap
                    .SetCloseButtonIcon(BitmapFactory.DecodeResource(this.Activity.Resources, Resource.Drawable.backblue))
                    .SetStartAnimations(this.Activity, Resource.Animation.slide_down, Resource.Animation.slide_up)
                    .SetExitAnimations(this.Activity, Resource.Animation.slide_left, Resource.Animation.scale_down)
                    .Build();

            // NBC and Google sign-in open the same login URL in a custom tab, without the spinner
            // or the form switching done by the web button.
            secondLoginWithNbc.Click += (object sender, EventArgs e) =>
            {
                Settings.LoginMethod = Settings.LoginMethodType.NBC;
                WebLogin(BuildIntent());
            };

            thirdloginUsingGoogle.Click += (object sender, EventArgs e) =>
            {
                Settings.LoginMethod = Settings.LoginMethodType.Google;
                WebLogin(BuildIntent());
            };

            forgotPasswordLink.Touch += (s, e) =>
            {


                // While password reset is disabled for maintenance, the dialog opens only on the
                // Down action, so one tap gives one dialog rather than one per Move or Up event.
                if (MaintenanceConfig.DisableResetPasswordValue)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        GalmeDor.Droid.Helpers.Dialogs.ShowMaintenanceResetPasswordDialog(this.Activity);
                    }
                }
                else
                {
                    // Otherwise TouchLinkStyle processes the touch, and navigation happens only
                    // when it returns true.
                    if (GalmeDor.Droid.Helpers.UIHelper.TouchLinkStyle(forgotPasswordLink, e))
                    {
                        NavigationHelper.NavigateForgotPasswordPage();
                    }
                }
            };

            createAccountLink.Touch += (s, e) =>
            {
                // Same rule as the forgot-password link, applied to the create-account maintenance
                // flag and the register page.
                if (MaintenanceConfig.DisableCreateAccountValue)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        GalmeDor.Droid.Helpers.Dialogs.ShowMaintenanceNewAccountDialog(this.Activity);
                    }
                }
                else
                {
                    if (GalmeDor.Droid.Helpers.UIHelper.TouchLinkStyle(createAccountLink, e))
                    {
                        NavigationHelper.NavigateRegisterPage();
                    }
                }
            };

            signInConfirmLink.Touch += (s, e) =>
            {
                // Returns from the confirmation message to the form. It hides the confirmation and
                // the alert, then clears the model so the bound fields empty.
                if (GalmeDor.Droid.Helpers.UIHelper.TouchLinkStyle(signInConfirmLink, e))
                {
                    blockMainForm.Visibility = ViewStates.Visible;
                    blockConfirmMessage.Visibility = ViewStates.Gone;
                    alertMessageBlock.Visibility = ViewStates.Gone;
                    ViewModel.ClearData();
                }
            };

            mainContainer.Touch += (s, e) =>
            {
                // Tapping the background hides the keyboard on finger release rather than on
                // press.
                if (e.Event.Action == MotionEventActions.Up)
                    UIHelper.HideKeyboard(null);
            };
        }
        /// <summary>
        /// Raised by either field, it refreshes both. Controls are re-found through View, so once
        /// the view is gone the lookups give null.
        /// </summary>
        private void ViewModel_ValidationChanged(object sender, EventArgs e)
        {
            var username = View?.FindViewById<EditText>(Resource.Id.username);
            var password = View?.FindViewById<EditText>(Resource.Id.password);
            var usernameIcon = View?.FindViewById<ImageView>(Resource.Id.usernameIcon);
            var passwordIcon = View?.FindViewById<ImageView>(Resource.Id.passwordIcon);

            UIHelper.UpdateControlValidation(username, usernameIcon, ViewModel.Username, TextFieldType.Email);
            UIHelper.UpdateControlValidation(password, passwordIcon, ViewModel.Password, TextFieldType.Password);
        }

        /// <summary>
        /// Builds the login request from the authentication service and opens it in the given
        /// intent through a new manager tied to the main activity. It then binds that manager's
        /// service.
        /// </summary>
        private void WebLogin(CustomTabsIntent intent)
        {
            Settings.LoginMethod = Settings.LoginMethodType.Web;

            var cManager = new CustomTabsActivityManager(MainActivity.Instance);

            cManager.LaunchUrl(AuthenticationService.CreateLoginRequest(), intent);
            cManager.BindService(null);
        }



        /// <summary>
        /// Same sequence as WebLogin, but it opens the register request.
        /// </summary>
        private void WebRegister(CustomTabsIntent intent)
        {
            Settings.LoginMethod = Settings.LoginMethodType.Web;

            var cManager = new CustomTabsActivityManager(MainActivity.Instance);

            cManager.LaunchUrl(AuthenticationService.CreateRegisterRequest(), intent);
            cManager.BindService(null);
        }
        /// <summary>
        /// Each call builds a new intent on customTabs.Session. The intent has an opaque toolbar
        /// colour of RGB 20, 96, 96, a shown title, a close icon decoded from resources, and start
        /// and exit animations. It needs an attached Activity, since the resources and animations
        /// come from it.
        /// </summary>
        private CustomTabsIntent BuildIntent()    {

            return new CustomTabsIntent.Builder(customTabs.Session)
                    .SetToolbarColor(Color.Argb(255, 20, 96, 96))
                    .SetShowTitle(true)
                    // Set CloseButton Icon. Note: this must be a Bitmap
                    .SetCloseButtonIcon(BitmapFactory.DecodeResource(this.Activity.Resources, Resource.Drawable.backblue))
                    .SetStartAnimations(this.Activity, Resource.Animation.slide_down, Resource.Animation.slide_up)
                    .SetExitAnimations(this.Activity, Resource.Animation.slide_left, Resource.Animation.scale_down)
                    .Build();
        }
        
   

    }

}

/*
 * Runs the account registration screen as a fragment over a RegisterViewModel, which is resolved
 * and reset in OnCreate before any view exists. Once the view is created, it shows either the
 * entry form or the confirmation block, binds the input fields to the view model in both
 * directions and the error texts in one direction, and subscribes to each field's validation event
 * until OnDestroyView removes those handlers. The register, Facebook and Google buttons store a
 * login method in Settings and open an authentication service URL in a Custom Tab. That tab's
 * intent is built from the session of the customTabs manager, which InitBindings creates before
 * any button can be clicked. Text links go to the login page or open the privacy page in a
 * browser.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Browser.CustomTabs;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using Google.Android.Material.TextField;
using CommonServiceLocator;
using GalmeDor.Contracts.Services;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.ViewModels;
using System;

using Android.Widget;
using GalmeDor.Droid.Activities;
using GalmeDor.ViewModels.Data;
using GalmeDor.ViewModels.Base;
using GalmeDor.Droid.UI;
using Android.Graphics;
using Debug = System.Diagnostics.Debug;
using Acr.UserDialogs;
using Android.Text;
using Android.Views;

namespace GalmeDor.Droid.Views
{
    /// <summary>
    /// A registration fragment whose view lookups, bindings and click handlers all read from the
    /// single view model held in ViewModel.
    /// </summary>
    public class Register : FragmentBase
    {
        /// <summary>
        /// Created in InitBindings, and its Session is read by BuildIntent, so BuildIntent depends
        /// on InitBindings having run first.
        /// </summary>
        CustomTabsActivityManager customTabs;
        /// <summary>
        /// Assigned in OnCreate, so OnViewCreated and OnDestroyView rely on OnCreate having run
        /// before them.
        /// </summary>
        private RegisterViewModel ViewModel { get; set; }
        /// <summary>
        /// Fetched from SimpleIoc on every access instead of being stored in a field.
        /// </summary>
        private IAuthenticationService AuthenticationService => SimpleIoc.Default.GetInstance<IAuthenticationService>();

        public override string DefaultPageTitle => "";
        public override string Key => "registration";
        public override string SelectedTabKey => "";
        
        /// <summary>
        /// Each of these view properties calls FindViewById again on every access and yields null
        /// while View is null, which is before OnCreateView and after the view is destroyed.
        /// </summary>
        public Button RegisterButton => View?.FindViewById<Button>(Resource.Id.button_register);
        public Button FacebookButton => View?.FindViewById<Button>(Resource.Id.button_facebook);
        public Button GoogleButton => View?.FindViewById<Button>(Resource.Id.button_google);
        public EditText Username => View?.FindViewById<EditText>(Resource.Id.et_username);
        public ImageView UsernameIcon => View?.FindViewById<ImageView>(Resource.Id.img_username);
        public TextView UsernameError => View?.FindViewById<TextView>(Resource.Id.error_username);

        public EditText Password => View?.FindViewById<EditText>(Resource.Id.et_password);
        public ImageView PasswordIcon => View?.FindViewById<ImageView>(Resource.Id.img_password);
        public TextView PasswordError => View?.FindViewById<TextView>(Resource.Id.error_password);

        public EditText Email => View?.FindViewById<EditText>(Resource.Id.et_email);
        public TextView EmailError => View?.FindViewById<TextView>(Resource.Id.error_email);
        public ImageView EmailIcon => View?.FindViewById<ImageView>(Resource.Id.img_email);
        public CheckBox OptInNewsletter => View?.FindViewById<CheckBox>(Resource.Id.cb_optin);
        public TextView LoginLink => View?.FindViewById<TextView>(Resource.Id.tv_login_link);
        public TextView PrivacyLink => View?.FindViewById<TextView>(Resource.Id.tv_privacy_link);

        public LinearLayout BlockMainForm => View?.FindViewById<LinearLayout>(Resource.Id.c_block_main_form);
        public LinearLayout BlockConfirmMessage => View?.FindViewById<LinearLayout>(Resource.Id.c_block_confirm_message);
        public TextView SignInConfirmLink => View?.FindViewById<TextView>(Resource.Id.tv_signin_confirm_link);
        public LinearLayout MainContentBlock => View?.FindViewById<LinearLayout>(Resource.Id.c_block_content);

        /// <summary>
        /// Calls ClearData each time the fragment is created, then binds the view model to
        /// UserDialogsHelper.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ViewModel = ServiceLocator.Current.GetInstance<RegisterViewModel>();
            ViewModel.ClearData();
            UserDialogsHelper.Instance.Bind(ViewModel);
        }

        /// <summary>
        /// Removes the three handlers that OnViewCreated adds. The view model outlives the view, so
        /// without this a recreated view would register the handler again and the old view would
        /// stay referenced.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ViewModel.Password.ValidationChanged -= ViewModel_ValidationChanged;
            ViewModel.Username.ValidationChanged -= ViewModel_ValidationChanged;
            ViewModel.Email.ValidationChanged -= ViewModel_ValidationChanged;
        }

        /// <summary>
        /// Supplies an empty Arguments bundle so the fragment never has null arguments.
        /// </summary>
        public static Register NewInstance()
        {
            return new Register { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passes the register layout to the base Initialise, which produces the root view.
            return Initialise(inflater, container, Resource.Layout.register);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Exactly one of the two blocks is visible. For example, IsRegistrationComplete = true
            // gives the form Gone and the confirmation Visible.
            BlockMainForm.Visibility = ViewModel.IsRegistrationComplete ? ViewStates.Gone : ViewStates.Visible;
            BlockConfirmMessage.Visibility = ViewModel.IsRegistrationComplete ? ViewStates.Visible : ViewStates.Gone;
            InitBindings();
            // The same handler is attached to all three fields, so a validation change on any one
            // of them refreshes the styling of all three controls.
            ViewModel.Password.ValidationChanged += ViewModel_ValidationChanged;
            ViewModel.Username.ValidationChanged += ViewModel_ValidationChanged;
            ViewModel.Email.ValidationChanged += ViewModel_ValidationChanged;

            MainContentBlock.Touch += (s, e) =>
            {
                // Only the Up action hides the keyboard, so one tap dismisses it once instead of
                // on every down or move event.
                if (e.Event.Action != Android.Views.MotionEventActions.Up)
                    return;

                UIHelper.HideKeyboard();
            };

            OptInNewsletter.CheckedChange += (s, e) =>
            {
                
            };

            // A non-null bundle means the view is being restored, for example after rotation, so
            // the analytics screen view is sent only on the first creation.
            if (savedInstanceState != null)
                return;

            AnalyticsHelper.SendView(ViewModel.GetScreenName());
        }

        /// <summary>
        /// Hide the loading indicator when returning. This is not
        /// attached to a view model so is manually hidden here.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            UserDialogs.Instance.HideLoading();
        }

        private void InitBindings()
        {
            // Input fields and the newsletter checkbox bind both ways; error messages bind one way
            // from the view model. Every binding goes into _bindings.
            _bindings.Add(this.SetBinding(() => ViewModel.Username.Value, () => Username.Text, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Email.Value, () => Email.Text, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Password.Value, () => Password.Text, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.OptInNewsletter, () => OptInNewsletter.Checked, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Username.ErrorMessage, () => UsernameError.Text, BindingMode.OneWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Email.ErrorMessage, () => EmailError.Text, BindingMode.OneWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Password.ErrorMessage, () => PasswordError.Text, BindingMode.OneWay));

            // Shows a loading dialog, which OnResume hides when the user comes back from the
            // Custom Tab, and then launches the registration URL.
            RegisterButton.Click += async (s, e) =>
            {
                Settings.LoginMethod = Settings.LoginMethodType.Email;
                UIHelper.HideKeyboard();
                UserDialogs.Instance.ShowLoading("Registering...");

                WebRegister(BuildIntent());   

                // Update confirmation message
                BlockMainForm.Visibility = ViewModel.IsRegistrationComplete ? ViewStates.Gone : ViewStates.Visible;
                BlockConfirmMessage.Visibility = ViewModel.IsRegistrationComplete ? ViewStates.Visible : ViewStates.Gone;
            };
            // Must exist before any click handler calls BuildIntent, which reads
            // customTabs.Session.
            customTabs = new CustomTabsActivityManager(base.Activity);
            // Uses the same toolbar, title, close icon and animation settings as BuildIntent.
            CustomTabsIntent customTabsIntent = new CustomTabsIntent.Builder(customTabs.Session)
                                                                                 .SetToolbarColor(Color.Argb(255, 20, 96, 96))
                                                 .SetShowTitle(true)
                                                 .SetCloseButtonIcon(BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.arrow_back))
                                                 .SetStartAnimations(Context, Resource.Animation.slide_in, Resource.Animation.slide_out)
                                                 .SetExitAnimations(Context, 2130772002, 2130772005)
                                                 .Build();
            FacebookButton.Click += (sender, e) =>
            {
                // Stores the chosen method before WebLogin runs.
                Settings.LoginMethod = Settings.LoginMethodType.Facebook;
                WebLogin(BuildIntent());
            };

            GoogleButton.Click += (sender, e) =>
            {
                Settings.LoginMethod = Settings.LoginMethodType.Google;
                WebLogin(BuildIntent());
            };

            LoginLink.Touch += (s, e) =>
            {
                // TouchLinkStyle decides whether the touch counts as a link activation; navigation
                // happens only when it returns true.
                if (UIHelper.TouchLinkStyle(LoginLink, e))
                    NavigationHelper.NavigateLoginPage();
            };

            PrivacyLink.Touch += (s, e) =>
            {
                // The second argument to OpenBrowser is false for this link.
                if (UIHelper.TouchLinkStyle(PrivacyLink, e))
                    NavigationHelper.OpenBrowser("https://policies.example/privacy", false);
            };

            SignInConfirmLink.Touch += (s, e) =>
            {
                if (UIHelper.TouchLinkStyle(SignInConfirmLink, e))
                    NavigationHelper.NavigateLoginPage();
            };
        }

        /// <summary>
        /// Ignores which field raised the event and refreshes all three controls with their
        /// matching TextFieldType.
        /// </summary>
        private void ViewModel_ValidationChanged(object sender, EventArgs e)
        {
            UIHelper.UpdateControlValidation(Username, UsernameIcon, ViewModel.Username, TextFieldType.Name);
            UIHelper.UpdateControlValidation(Email, EmailIcon, ViewModel.Email, TextFieldType.Email);
            UIHelper.UpdateControlValidation(Password, PasswordIcon, ViewModel.Password, TextFieldType.Password);
        }
        /// <summary>
        /// Creates a new tab manager on MainActivity.Instance for each call, launches the login
        /// request URL with the given intent, and then binds the service.
        /// </summary>
        private void WebLogin(CustomTabsIntent intent)
        {
            Settings.LoginMethod = Settings.LoginMethodType.Email;
            var client = new CustomTabsActivityManager(MainActivity.Instance);
            client.LaunchUrl(AuthenticationService.CreateLoginRequest(), intent);
            client.BindService();
        }
        /// <summary>
        /// Mirrors WebLogin but launches the URL from CreateRegisterRequest.
        /// </summary>
        private void WebRegister(CustomTabsIntent intent)
        {
            Settings.LoginMethod = Settings.LoginMethodType.Email;
            CustomTabsActivityManager client = new CustomTabsActivityManager(MainActivity.Instance);
            client.LaunchUrl(AuthenticationService.CreateRegisterRequest(), intent);
            client.BindService();
        }
        /// <summary>
        /// Builds a new intent on each click, tied to the customTabs session. The toolbar colour
        /// Argb(255, 20, 96, 96) is fully opaque because alpha is 255.
        /// </summary>
        private CustomTabsIntent BuildIntent()
        {
            return new CustomTabsIntent.Builder(customTabs.Session)
                                                                                 .SetToolbarColor(Color.Argb(255, 20, 96, 96))
                                                 .SetShowTitle(true)
                                                 .SetCloseButtonIcon(BitmapFactory.DecodeResource(Context.Resources, Resource.Drawable.arrow_back))
                                                 .SetStartAnimations(Context, Resource.Animation.slide_in, Resource.Animation.slide_out)
                                                 .SetExitAnimations(Context, 2130772002, 2130772005)
                                                 .Build();
        }
    }
}

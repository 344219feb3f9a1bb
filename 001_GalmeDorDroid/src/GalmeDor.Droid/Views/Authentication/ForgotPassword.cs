/*
 * Runs the password reset screen: a username field that is two-way bound to
 * ForgotPasswordViewModel, a submit button and a link back to login. OnCreate resolves and clears
 * the view model. OnViewCreated sets up the bindings and subscribes to its Success and validation
 * events, and OnDestroyView unsubscribes them. On success it returns to the landing page and shows
 * a toast.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Helpers;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.ViewModels;
using GalmeDor.ViewModels.Data;
using System;

namespace GalmeDor.Droid.Views
{
    public class ForgotPassword : FragmentBase
    {
        public override string DefaultPageTitle => string.Empty;
        public override string Key => "forgotpassword";
        public override string SelectedTabKey => string.Empty;

        private ForgotPasswordViewModel ViewModel { get; set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The view model is resolved from the service locator and cleared, so earlier input or
            // errors are not shown again.
            ViewModel = ServiceLocator.Current.GetInstance<ForgotPasswordViewModel>();
            ViewModel.ClearData();
            UserDialogsHelper.Instance.Bind(ViewModel);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // These are paired with the subscriptions in OnViewCreated. Without them, a recreated
            // view would add a second handler and react twice.
            ViewModel.Success -= ViewModel_Success;
            ViewModel.Username.ValidationChanged -= ViewModel_ValidationChanged;
        }

        public static ForgotPassword NewInstance()
        {
            return new ForgotPassword { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.ForgotPassword);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitBindings();
            ViewModel.Success += ViewModel_Success;
            ViewModel.Username.ValidationChanged += ViewModel_ValidationChanged;

            // Lifting a finger anywhere on the main block hides the soft keyboard.
            MainContentBlock.Touch += (s, e) => {
                if (e.Event.Action == MotionEventActions.Up)
                    UIHelper.HideKeyboard(null);
            };

            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendView(ViewModel.GetScreenName());
            }
        }

        private void InitBindings()
        {
            // Bindings are kept in _bindings. The username is two-way bound so typing updates the
            // view model; the error text only flows from the view model to the label.
            _bindings.Add(this.SetBinding(() => ViewModel.Username.Value, () => Username.Text, BindingMode.TwoWay));
            _bindings.Add(this.SetBinding(() => ViewModel.Username.ErrorMessage, () => UsernameError.Text, BindingMode.OneWay));
            SubmitButton.Click += async (s, e) => await ViewModel.Submit();
            // Navigation happens only when TouchLinkStyle returns true for this touch event.
            LoginLink.Touch += (s, e) => {
                if (UIHelper.TouchLinkStyle(LoginLink, e))
                {
                    NavigationHelper.NavigateLoginPage();
                }
            };
        }

        private void ViewModel_Success(object sender, EventArgs e)
        {
            NavigationHelper.NavigateLandingPage(false);
            Messaging.ShowToast("Password has been reset, please check your email for instructions", Messaging.Icon.Success);
        }

        /// <summary>
        /// Redraws the username field and its icon from the view model's validation state each time
        /// that state changes.
        /// </summary>
        private void ViewModel_ValidationChanged(object sender, EventArgs e)
        {
            UIHelper.UpdateControlValidation(Username, UsernameIcon, ViewModel.Username, TextFieldType.Standard);
        }

        /// <summary>
        /// Each property looks up the widget again on every access and is null while the fragment
        /// has no view.
        /// </summary>
        public Button SubmitButton => View?.FindViewById<Button>(Resource.Id.btnSubmit);
        public EditText Username => View?.FindViewById<EditText>(Resource.Id.txtUsername);
        public TextView UsernameError => View?.FindViewById<TextView>(Resource.Id.txtUsernameError);
        public ImageView UsernameIcon => View?.FindViewById<ImageView>(Resource.Id.imgUsernameAccessory);
        public TextView LoginLink => View?.FindViewById<TextView>(Resource.Id.txtLoginLink);
        public LinearLayout MainContentBlock => View?.FindViewById<LinearLayout>(Resource.Id.txtLoginPoster);
    }
}

/*
 * Builds one radio option per reason from UIConstants and keeps Continue disabled until one is
 * checked. Continue records the checked reason as a subscription-management event under the view
 * model's screen name, then moves on through NavigationHelper. The view model is the container's
 * cached CancellationViewModel.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using CommonServiceLocator;
using GalmeDor.Driod.Helpers;
using GalmeDor.Models;
using GalmeDor.ViewModels;

namespace GalmeDor.Droid.Views
{
    // Cancelling a subscription, first step: why the user wants to cancel. Continue goes on to the confirmation.
    public class CancellationReasonView : FragmentBase
    {
        public override string DefaultPageTitle => "Cancel subscription";
        public override string Key => "cancellationReason";
        public override string SelectedTabKey => "settings";

        private CancellationViewModel ViewModel { get; set; }
        /// <summary>
        /// Null until an option is checked. It lives only in the fragment and is not written to
        /// saved state.
        /// </summary>
        private string _selectedReason;

        public static CancellationReasonView NewInstance()
        {
            return new CancellationReasonView { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel = ServiceLocator.Current.GetInstance<CancellationViewModel>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_cancellation_reason);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var continueButton = view.FindViewById<Button>(Resource.Id.cancellation_reason_continue_button);
            // Disabled until a reason is checked, so _selectedReason is set before Continue's
            // Click handler can run.
            continueButton.Enabled = false;

            var reasons = view.FindViewById<RadioGroup>(Resource.Id.cancellation_reasons);
            foreach (var reason in UIConstants.Instance.CancelationReasons)
            {
                // Each option's handler captures its own reason, because C# scopes a foreach
                // variable per iteration.
                var option = new RadioButton(Context) { Text = reason };
                option.CheckedChange += (s, e) =>
                {
                    // Checking one option unchecks the previous one, which raises CheckedChange
                    // with IsChecked false. That event is ignored.
                    if (!e.IsChecked)
                        return;
                    _selectedReason = reason;
                    continueButton.Enabled = true;
                };
                // Adding the options to the RadioGroup is what makes them mutually exclusive.
                reasons.AddView(option);
            }

            continueButton.Click += (s, e) =>
            {
                AnalyticsHelper.SendEventSubscriptionManagement("Cancellation reason", _selectedReason, ViewModel.GetScreenName());
                NavigationHelper.NavigateToCancellationPage();
            };

            // Recorded only on first creation, not on restore.
            if (savedInstanceState == null)
                AnalyticsHelper.SendView(ViewModel.GetScreenName());
        }
    }
}

/*
 * Lists what the user would lose as bullet lines from UIConstants, then offers two exits. Keep
 * returns to subscription management. Cancel opens the Play Store subscriptions page in a browser,
 * since the app does not cancel anything itself. Both buttons first record their own text as a
 * subscription-management event under the cached CancellationViewModel's screen name.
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
    // Cancelling a subscription, second step: what the user would lose; cancel in the Play Store, or keep it.
    public class CancellationView : FragmentBase
    {
        public override string DefaultPageTitle => "Cancel subscription";
        public override string Key => "cancellation";
        public override string SelectedTabKey => "settings";

        private CancellationViewModel ViewModel { get; set; }

        public static CancellationView NewInstance()
        {
            return new CancellationView { Arguments = new Bundle() };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel = ServiceLocator.Current.GetInstance<CancellationViewModel>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_cancellation);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var bullets = view.FindViewById<LinearLayout>(Resource.Id.cancellation_bullets);
            foreach (var bullet in UIConstants.Instance.CancellationBullets)
                bullets.AddView(new TextView(Context) { Text = "• " + bullet });

            var keepButton = view.FindViewById<Button>(Resource.Id.cancellation_keep_button);
            keepButton.Click += (s, e) =>
            {
                // The label is the button's text, so relabelling it changes the reported event.
                AnalyticsHelper.SendEventSubscriptionManagement("Button click", keepButton.Text, ViewModel.GetScreenName());
                NavigationHelper.NaviageToManageSubscription();
            };

            var cancelButton = view.FindViewById<Button>(Resource.Id.cancellation_cancel_button);
            cancelButton.Click += (s, e) =>
            {
                AnalyticsHelper.SendEventSubscriptionManagement("Button click", cancelButton.Text, ViewModel.GetScreenName());
                // Cancellation happens on Play's page. Nothing here checks whether the user
                // actually cancelled.
                NavigationHelper.OpenBrowser("https://play.google.com/store/account/subscriptions", false);
            };

            // Recorded only on first creation, not on restore.
            if (savedInstanceState == null)
                AnalyticsHelper.SendView(ViewModel.GetScreenName());
        }
    }
}

/*
 * Confirms the new account. Its one button records an onboarding click, labelled with the button's
 * own text, and then starts the app shell. The screen view is recorded only on first creation.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalmeDor.Driod.Helpers;

namespace GalmeDor.Droid.Views
{
    // Confirms that the account was created; Continue goes on into the app.
    public class AccountCreatedPage : FragmentBase
    {
        public override string DefaultPageTitle => "";
        public override string Key => "accountcreated";
        public override string SelectedTabKey => "";

        public static AccountCreatedPage NewInstance()
        {
            return new AccountCreatedPage { Arguments = new Bundle() };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return Initialise(inflater, container, Resource.Layout.fragment_account_created);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var continueButton = view.FindViewById<Button>(Resource.Id.account_created_continue_button);
            continueButton.Click += (s, e) =>
            {
                // The analytics label is the button's text, so relabelling the button changes the
                // reported event.
                AnalyticsHelper.SendEventOnboarding("Button click", continueButton.Text, "Account created");
                NavigationHelper.InitAppShell(false);
            };

            // savedInstanceState is null only on first creation, so a restore after recreation
            // records no second view.
            if (savedInstanceState == null)
                AnalyticsHelper.SendView("Account created");
        }
    }
}

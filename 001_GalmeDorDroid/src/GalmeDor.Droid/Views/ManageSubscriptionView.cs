/*
 * Shows the user's current subscription plan on a settings-tab page and lets them open an edit
 * page or start cancellation, reporting each tap to analytics. OnCreateView inflates the layout,
 * wires both click handlers and fills the plan heading, billing date and price with fixed text
 * picked by Settings.IsYearlyPlan. OnViewCreated then awaits the matching SKU from
 * SubscriptionHelper and replaces the price and date line with the store price and the latest
 * purchase's expiry. The two view fields carry views from OnCreateView to these later updates, so
 * OnCreateView must run first.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Java.Interop;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.ViewModels;
using Android.BillingClient.Api;
using Settings = GalmeDor.Settings;

namespace GalmeDor.Droid.Views
{
	public class ManageSubscriptionView : FragmentBase
	{
		public override string DefaultPageTitle => "";
		public override string Key => "manageSubscription";
		public override string SelectedTabKey => "settings";

		/// <summary>
		/// Resolves the shared AppShellViewModel from the MvvmLight SimpleIoc container on every
		/// access.
		/// </summary>
		public static AppShellViewModel AppShell => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<AppShellViewModel>();

		/// <summary>
		/// Layout holding the heading, date and price text views; both fill-in methods search
		/// inside it, so it must be assigned before either runs.
		/// </summary>
		private View editSubscriptionContainer;
		/// <summary>
		/// Kept so the later price update can show or hide the button once the purchase is known.
		/// </summary>
		private Button _btnCancelSubscription;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public static ManageSubscriptionView NewInstance()
		{
			var frag = new ManageSubscriptionView { Arguments = new Bundle() };
			return frag;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.FragmentManageSubscription, container, false);


			ShowToolbarBackButton();

			editSubscriptionContainer = view.FindViewById(Resource.Id.editSubscriptionMainLayout);
			editSubscriptionContainer.Click += (s, e) =>
			{
				NavigationHelper.NavigateToEditSubscriptionPage();
				AnalyticsHelper.SendEventSubscriptionManagement("Link click", "Edit Subscription", "Manage Subscription");
			};

			var btnCancelRenewal = view.FindViewById<Button>(Resource.Id.btnCancelSubscription);
			_btnCancelSubscription = btnCancelRenewal;
			btnCancelRenewal.Click += (s, e) => {
				NavigationHelper.NavigateToCancellationReason();
				AnalyticsHelper.SendEventSubscriptionManagement("Button click", btnCancelRenewal.Text, "Manage Subscription");
			};


			// Fixed heading, date and price shown until the SKU loads; AssignSubscriptionPrice
			// later overwrites the date and price, while the heading stays.
			if (Settings.IsYearlyPlan)
			{
				AssignSubscriptionTypeValues("SybeRel Yearly Subscription","Sep 8, 2021","£24.99");
			}
			else
			{
				AssignSubscriptionTypeValues("SybeRel Monthly Subscription", "Sep 8, 2021", "£2.99");
			}
			return view;
		}

		public override async void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			SetToolbarTitle("Manage subscription");

			// Awaiting lets the page show the fixed text while the SKU is fetched, then swaps in
			// the store price.
			if (Settings.IsYearlyPlan)
            {
				var yearlySku = await SubscriptionHelper.Instance.GetAnnualSku();
				AssignSubscriptionPrice(yearlySku.Price);
			}
            else
            {
				var monthlySku = await SubscriptionHelper.Instance.GetMonthlySku();
				AssignSubscriptionPrice(monthlySku.Price);
			}

			// A null state means a fresh open rather than a restore, so the page view is logged
			// once per open.
			if (savedInstanceState == null)
				AnalyticsHelper.SendView("Manage Subscription");
		}

		private void AssignSubscriptionTypeValues(string subscriptionHeading, string billingDate, string price)
        {
			var tvSubscriptionHeading = editSubscriptionContainer.FindViewById<TextView>(Resource.Id.tvSubscriptionHeading);
			var tvBillingDate = editSubscriptionContainer.FindViewById<TextView>(Resource.Id.tvBillingDate);
			var tvPrice = editSubscriptionContainer.FindViewById<TextView>(Resource.Id.tvPrice);

			tvSubscriptionHeading.Text = subscriptionHeading;
			tvBillingDate.Text = "Next billing date: " + billingDate;
			tvPrice.Text = price;
		}

		private void AssignSubscriptionPrice(string price)
		{
			var tvBillingDate = editSubscriptionContainer.FindViewById<TextView>(Resource.Id.tvBillingDate);
			var tvPrice = editSubscriptionContainer.FindViewById<TextView>(Resource.Id.tvPrice);

			var latestPurchase = SubscriptionHelper.Instance.GetLatestPurchase();
			// Auto-renewing purchases get the next-billing label and others the expiry label; each
			// is followed by a space and the date from GetCurrentExpiryDate.
			tvBillingDate.Text = (latestPurchase.IsAutoRenewing ? Resources.GetString(Resource.String.nextBillingDate) : Resources.GetString(Resource.String.expiryDate))
				+ " " + SubscriptionHelper.Instance.GetCurrentExpiryDate(latestPurchase);
			tvPrice.Text = price;
			if (_btnCancelSubscription != null)
			{
				// Cancelling only applies while renewal is on; Gone also removes the button's
				// layout space.
				_btnCancelSubscription.Visibility = latestPurchase.IsAutoRenewing ? ViewStates.Visible : ViewStates.Gone;
			}
		}
	}
}

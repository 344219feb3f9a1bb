/*
 * Shows the user's current plan next to the other plan as two expandable panels and lets them
 * switch plans through SubscriptionHelper. OnCreate registers PurchaseSuccessful with
 * SubscriptionHelper and OnDestroy unregisters it. OnCreateView finds the widgets, wires the click
 * handlers, fills headings and perk lists and marks the current plan. OnViewCreated then swaps in
 * the store SKU prices and writes the billing date into the current plan's panel. A choose button
 * records the chosen plan in _isYearlySelected and starts the purchase, and PurchaseSuccessful
 * copies that choice into Settings.IsYearlyPlan before redrawing the plan markers.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using GalmeDor.Contracts.Models;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Helpers;
using GalmeDor.Droid.UI;
using GalmeDor.Models;
using System;
using System.Collections.Generic;

namespace GalmeDor.Droid.Views
{
    public class EditSubscriptionView : FragmentBase
    {
        /// <summary>
        /// Open state of each panel. Each panel's click handler toggles its own flag and clears the
        /// other one, so both flags are never true at once.
        /// </summary>
        bool yearlySubscriptionExpanderOpen = false;
        bool monthlySubscriptionExpanderOpen = false;
        View yearlyExpanderView, monthlyExpanderView;
        ConstraintLayout yearlyExpanderLayout, monthlyExpanderLayout;
        LinearLayout yearlySubscriptionContainer, monthlySubscriptionContainer;
        LinearLayout yearlyPlanTag, monthlyPlanTag;
        Button yearlyChooseSubscriptionButton, monthlyChooseSubscriptionButton, cancelSubscription;
        /// <summary>
        /// Used only as text in the choose buttons' analytics labels. The price the user sees is
        /// replaced by the store SKU price in OnViewCreated.
        /// </summary>
        private string annualPrice = "£24.99";
        private string monthlyPrice = "£2.99";
        /// <summary>
        /// The plan the user last picked, seeded from Settings.IsYearlyPlan in OnViewCreated.
        /// PurchaseSuccessful stores it, so the click handlers set it before the purchase starts.
        /// </summary>
        private bool _isYearlySelected;
        public override string DefaultPageTitle => "";
        public override string Key => "editSubscription";
        public override string SelectedTabKey => "settings";

        /// <summary>
        /// Resolved from the SimpleIoc default container on every access; nothing is cached here.
        /// </summary>
        public static GalmeDor.ViewModels.AppShellViewModel AppShell => GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<GalmeDor.ViewModels.AppShellViewModel>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Registers the success callback for purchases started on this screen. OnDestroy calls
            // UnbindActions to undo this, so the two calls must stay paired if either one moves.
            SubscriptionHelper.Instance.BindActions(PurchaseSuccessful, null);
        }
        /// <summary>
        /// Runs after a purchase succeeds. It persists the plan chosen in the click handler, then
        /// redraws the plan tags and choose buttons from that stored value.
        /// </summary>
        private void PurchaseSuccessful()
        {
            Settings.IsYearlyPlan = _isYearlySelected;

            // Widget changes are posted to the UI thread because Android allows view updates only
            // there. Re-enabling both buttons reverses the disable done in the choose-button click
            // handlers.
            Activity.RunOnUiThread(new Action(() => {
                AssignSubscriptionTypeVisibility();
                yearlyChooseSubscriptionButton.Enabled = true;
                monthlyChooseSubscriptionButton.Enabled = true;
            }));

        }
        public static EditSubscriptionView NewInstance()
        {
            var view = new EditSubscriptionView { Arguments = new Bundle() };

            return view;
        }



        /// <summary>
        /// Builds the view in a fixed order: bind widgets, collapse the panels, attach handlers,
        /// fill text and perks, then apply the current-plan markers.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.EditSubscriptionView, container, false);

            // Perk lists are copied into arrays for AssignSubscriptionListItems, which adds one
            // row per entry.
            var yearlySubscriptionPerksArray = UIConstants.Instance?.YearlySubscriptionPerks.ToArray();
            var monthlySubscriptionPerksArray = UIConstants.Instance?.MonthlySubscriptionPerks.ToArray();

            BindElements(view);
            // Both panels start collapsed, which matches the two expander flags starting as false.
            yearlyExpanderLayout.Visibility = ViewStates.Gone;
            monthlyExpanderLayout.Visibility = ViewStates.Gone;
            // Must run after BindElements because the handlers use the bound fields. Its
            // visibility checks on the choose buttons run before AssignSubscriptionTypeVisibility
            // below, so they see the visibility set in the layout file.
            OnClickBinder();

            // The billing date is passed as empty, so the given subtitle is kept. The price text
            // shown here stays on screen only until OnViewCreated replaces it.
            AssignSubscriptionTitles(yearlyExpanderView, "Yearly Subscription (Best value)", "", "", "£24.99");
            AssignSubscriptionTitles(monthlyExpanderView, "Monthly Subscription", "Our most flexible SybeRel subscription", "", "£2.99");
            AssignSubscriptionListItems(yearlyExpanderView, yearlySubscriptionPerksArray);
            AssignSubscriptionListItems(monthlyExpanderView, monthlySubscriptionPerksArray);
            AssignSubscriptionTypeVisibility();

            return view;
        }

        /// <summary>
        /// The method is async void, so the lifecycle continues at the first await. The prices, the
        /// cancel button and the billing date are filled in only after both SKU lookups finish.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            ShowToolbarBackButton();
            SetToolbarTitle("Edit my subscription");

            // savedInstanceState is null only on first creation, so restoring the screen does not
            // log a second view.
            if (savedInstanceState == null)
            {
                AnalyticsHelper.SendView("Edit Subscription");
            }

            _isYearlySelected = Settings.IsYearlyPlan;

            // The two SKU lookups run one after the other; the monthly lookup starts only after
            // the annual price is written.
            AssignSubscriptionPrice(yearlyExpanderView, (await SubscriptionHelper.Instance.GetAnnualSku()).Price);
            AssignSubscriptionPrice(monthlyExpanderView, (await SubscriptionHelper.Instance.GetMonthlySku()).Price);

            var latestPurchase = SubscriptionHelper.Instance.GetLatestPurchase();

            // The cancel button is shown only when the latest purchase auto-renews.
            if (cancelSubscription != null)
                cancelSubscription.Visibility = latestPurchase.IsAutoRenewing ? ViewStates.Visible : ViewStates.Gone;

            // The billing date goes to the panel of the stored plan. For example, with
            // IsYearlyPlan false it is written into the monthly panel's subtitle.
            AssignBillingDate(_isYearlySelected ? yearlyExpanderView : monthlyExpanderView, SubscriptionHelper.Instance.GetCurrentExpiryDate(latestPurchase), latestPurchase.IsAutoRenewing);
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            
            SubscriptionHelper.Instance.UnbindActions();
        }

        /// <summary>
        /// Both panels use the same inner layout, so the same resource ids are looked up inside
        /// each panel view to get that panel's own widgets.
        /// </summary>
        private void BindElements(View view)
        {
            yearlyExpanderView = view.FindViewById<View>(Resource.Id.lytYearlyExpanderView);
            monthlyExpanderView = view.FindViewById<View>(Resource.Id.llytMonthlyExpanderView);
            yearlyExpanderLayout = yearlyExpanderView.FindViewById<ConstraintLayout>(Resource.Id.cltrBtnExpanderTop);
            monthlyExpanderLayout = monthlyExpanderView.FindViewById<ConstraintLayout>(Resource.Id.cltrBtnExpanderTop);
            yearlySubscriptionContainer = yearlyExpanderView.FindViewById<LinearLayout>(Resource.Id.llBtnExpanderOuter);
            monthlySubscriptionContainer = monthlyExpanderView.FindViewById<LinearLayout>(Resource.Id.llBtnExpanderOuter);
            yearlyPlanTag = yearlyExpanderView.FindViewById<LinearLayout>(Resource.Id.llplanTag);
            monthlyPlanTag = monthlyExpanderView.FindViewById<LinearLayout>(Resource.Id.llplanTag);
            cancelSubscription = view.FindViewById<Button>(Resource.Id.btnCancelSubscription);
            yearlyChooseSubscriptionButton = yearlyExpanderView.FindViewById<Button>(Resource.Id.btnChooseSubscroption);
            monthlyChooseSubscriptionButton = monthlyExpanderView.FindViewById<Button>(Resource.Id.btnChooseSubscroption);
        }
        private void OnClickBinder()
        {
            // Tapping a panel toggles it and always closes the other one. Tapping the open panel
            // again collapses it, so neither is expanded.
            yearlyExpanderView.Click += delegate
            {
                yearlySubscriptionExpanderOpen = !yearlySubscriptionExpanderOpen;
                monthlySubscriptionExpanderOpen = false;
                yearlyExpanderLayout.Visibility = yearlySubscriptionExpanderOpen ? ViewStates.Visible : ViewStates.Gone;
                monthlyExpanderLayout.Visibility = ViewStates.Gone;

                SetResourcesStatus();
            };
            monthlyExpanderView.Click += delegate
            {
                monthlySubscriptionExpanderOpen = !monthlySubscriptionExpanderOpen;
                yearlySubscriptionExpanderOpen = false;
                monthlyExpanderLayout.Visibility = monthlySubscriptionExpanderOpen ? ViewStates.Visible : ViewStates.Gone;
                yearlyExpanderLayout.Visibility = ViewStates.Gone;
                SetResourcesStatus();
            };

            if (yearlyChooseSubscriptionButton.Visibility != ViewStates.Gone)
            {
                // The button stays disabled until PurchaseSuccessful re-enables it.
                // _isYearlySelected is set before the await so the success callback stores the
                // right plan.
                yearlyChooseSubscriptionButton.Click += async delegate
                {
                    yearlyChooseSubscriptionButton.Enabled = false;
                    _isYearlySelected = true;
                    await SubscriptionHelper.Instance.PurchaseSubscription(true);
                    // The analytics event is sent only after the purchase call returns, and the
                    // label ends with the fixed price text from the field.
                    AnalyticsHelper.SendEventSubscriptionManagement("Button click", yearlyChooseSubscriptionButton.Text + " -annual " + annualPrice, "Edit Subscription");
                };
            }

            if (monthlyChooseSubscriptionButton.Visibility != ViewStates.Gone)
            {
                monthlyChooseSubscriptionButton.Click += async delegate
                {
                    monthlyChooseSubscriptionButton.Enabled = false;
                    _isYearlySelected = false;
                    await SubscriptionHelper.Instance.PurchaseSubscription(false);
                    AnalyticsHelper.SendEventSubscriptionManagement("Button click", monthlyChooseSubscriptionButton.Text + " -monthly " + monthlyPrice, "Edit Subscription");

                };
            }

            // Opens the store's subscription page in a browser and logs the tap. No cancellation
            // is done inside the app.
            cancelSubscription.Click += delegate
            {
                NavigationHelper.OpenBrowser("https://play.google.com/store/account/subscriptions", false);
                AnalyticsHelper.SendEventSubscriptionManagement("Button click", cancelSubscription.Text, "Edit Subscription");
            };
        }
        /// <summary>
        /// Restyles both panels from the expanded sections' current visibility, so it must run
        /// after the click handlers change that visibility. Only the open panel gets the expanded
        /// background and the up chevron. When both are closed, both panels get the plain style.
        /// </summary>
        private void SetResourcesStatus()
        {
            var yearlyView = yearlyExpanderView.FindViewById<ImageView>(Resource.Id.imgTopChevron);
            var monthlyView = monthlyExpanderView.FindViewById<ImageView>(Resource.Id.imgTopChevron);

            if (yearlyExpanderLayout.Visibility == ViewStates.Visible)
            {
                yearlySubscriptionContainer.SetBackgroundResource(Resource.Drawable.background_expanded_box);
                monthlySubscriptionContainer.SetBackgroundResource(Resource.Drawable.background_bordered_rounded_corner_restored);
                yearlyView.SetImageResource(Resource.Drawable.ic_chevron_up_small);
                monthlyView.SetImageResource(Resource.Drawable.ic_chevron_down_small);
            }
            else if (monthlyExpanderLayout.Visibility == ViewStates.Visible)
            {
                yearlySubscriptionContainer.SetBackgroundResource(Resource.Drawable.background_bordered_rounded_corner_restored);
                monthlySubscriptionContainer.SetBackgroundResource(Resource.Drawable.background_expanded_box);
                yearlyView.SetImageResource(Resource.Drawable.ic_chevron_down_small);
                monthlyView.SetImageResource(Resource.Drawable.ic_chevron_up_small);
            }
            else
            {
                yearlySubscriptionContainer.SetBackgroundResource(Resource.Drawable.background_bordered_rounded_corner_restored);
                monthlySubscriptionContainer.SetBackgroundResource(Resource.Drawable.background_bordered_rounded_corner_restored);
                yearlyView.SetImageResource(Resource.Drawable.ic_chevron_down_small);
                monthlyView.SetImageResource(Resource.Drawable.ic_chevron_down_small);
            }
        }
        /// <summary>
        /// If billingDate is non-empty, it replaces the given subtitle with a "Next billing date: "
        /// line. Every call in this file passes "", so the given subtitle is always kept.
        /// </summary>
        private void AssignSubscriptionTitles(View view, string headingTitle, string subtitle, string billingDate, string price)
        {
            var headingView = view.FindViewById<TextView>(Resource.Id.tvHeadingTitle);
            var subtitleView = view.FindViewById<TextView>(Resource.Id.tvHeadingSubTitle);
            var priceView = view.FindViewById<TextView>(Resource.Id.tvSubPriceValue);

            if (!string.IsNullOrEmpty(billingDate))
            {
                subtitle = "Next billing date: " + billingDate;
            }

            headingView.Text = headingTitle;
            subtitleView.Text = subtitle;
            priceView.Text = price;
        }
        private void AssignSubscriptionPrice(View view, string price)
        {
            var priceView = view.FindViewById<TextView>(Resource.Id.tvSubPriceValue);
            priceView.Text = price;
        }
        /// <summary>
        /// Does nothing when billingDate is null or empty, which keeps the subtitle set earlier.
        /// Otherwise it writes the resource text chosen by auto-renew status, a space, then the
        /// date.
        /// </summary>
        private void AssignBillingDate(View view, string billingDate, bool isAutoRenewing)
        {
            if (!string.IsNullOrEmpty(billingDate))
            {
                var subtitleView = view.FindViewById<TextView>(Resource.Id.tvHeadingSubTitle);
                subtitleView.Text = (isAutoRenewing ? Resources.GetString(Resource.String.yearlyView_SubTitle) : Resources.GetString(Resource.String.montlyView_noAutoRenew_SubTitle))
                    + " " + billingDate;
            }
        }

        /// <summary>
        /// Adds one inflated row per perk to the panel's bullet list. An empty array adds nothing.
        /// Rows are appended, so calling this twice on the same view would list each perk twice.
        /// </summary>
        private void AssignSubscriptionListItems(View view, string[] arrayItems)
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            var bulletPointList = view.FindViewById<LinearLayout>(Resource.Id.llBulletPointList);
            List<View> bulletPointViews = new List<View>();
            for (int i = 0; i < arrayItems.Length; i++)
            {
                // Rows are inflated with no parent and attached later by AddView below.
                View itemRow = inflater.Inflate(Resource.Layout.SubscriptionFragmentItem, null);
                var textView = itemRow.FindViewById<TextView>(Resource.Id.tvBulletPoint);
                textView.Text = arrayItems[i];
                bulletPointViews.Add(itemRow);
            }

            foreach (var textView in bulletPointViews)
            {
                bulletPointList.AddView(textView);
            }
        }
        /// <summary>
        /// The current plan shows its tag and hides its own choose button, leaving only the other
        /// plan's button. For example, IsYearlyPlan true shows the yearly tag and only the monthly
        /// button. Tags use Invisible, so they keep their space, while buttons use Gone, so they
        /// take no space.
        /// </summary>
        private void AssignSubscriptionTypeVisibility()
        {
            if (Settings.IsYearlyPlan)
            {
                yearlyPlanTag.Visibility = ViewStates.Visible;
                monthlyPlanTag.Visibility = ViewStates.Invisible;
                yearlyChooseSubscriptionButton.Visibility = ViewStates.Gone;
                monthlyChooseSubscriptionButton.Visibility = ViewStates.Visible;
                return;
            }

            yearlyPlanTag.Visibility = ViewStates.Invisible;
            monthlyPlanTag.Visibility = ViewStates.Visible;
            yearlyChooseSubscriptionButton.Visibility = ViewStates.Visible;
            monthlyChooseSubscriptionButton.Visibility = ViewStates.Gone;
        }
    }
}

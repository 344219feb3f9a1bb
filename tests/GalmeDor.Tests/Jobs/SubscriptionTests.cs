/*
 * Drives the paygate, the welcome page, and the manage, edit and cancel subscription pages through
 * a Device, with purchases made only through BillingStandIn. Each test gets a new instance, so its
 * ApiFixture and Device are created with the instance and released in Dispose. Paygate waits for
 * the onboarding content and then signs in without a purchase. Buy adds a purchase to the running
 * app. ManageSubscription signs in already owning one and opens the manage page. Assertions read
 * screen text, view state, recorded SDK calls and Settings.
 */
using System;
using Android.App;
using Android.BillingClient.Api;
using Android.Widget;
using AndroidHost;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Services;
using GalmeDor.Droid;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // The paygate and the subscription jobs behind it. Billing answers unpaid; a purchase exists only when a test adds it.
    public sealed class SubscriptionTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        /// <summary>
        /// Not readonly, because a test can dispose the device partway through and start a new one
        /// here for Dispose to release.
        /// </summary>
        private Device _device = new Device();

        public void Dispose()
        {
            // The device is released before the fixture resets billing and deletes the data
            // folder.
            _device.Dispose();
            _api.Dispose();
        }

        // Signed in (jamie) without a subscription: the paygate, once the onboarding document is in.
        private string Paygate()
        {
            _device.Start();
            // The paygate texts come from the onboarding document, so sign-in waits until the
            // service has loaded it.
            _device.Eventually(() => SimpleIoc.Default.GetInstance<IGalmeDorService>().IsOnboardingContentLoaded);
            return _device.Step("tap btnlandingLogin", "#startTrial");
        }

        // The billing flow ends with a purchase of that plan.
        private string Buy(string sku)
        {
            // The purchase is added while the app runs; the screen read afterwards shows how the
            // app reacted.
            BillingStandIn.AddPurchase(sku);
            return _device.Send("screen");
        }

        // A test's purchase is owned when the app starts: sign-in passes the paygate straight to home.
        private string ManageSubscription(string sku, bool autoRenewing = true)
        {
            _device.SignInSubscribed(sku: sku, autoRenewing: autoRenewing);
            _device.Send("tap settings");
            return _device.Send("tap settings_manage_subscription_button");
        }

        /// <summary>
        /// Computed when read. The format is an abbreviated month, a day without padding and a
        /// four-digit year, which is the form the billing date line is checked against.
        /// </summary>
        private static string NextMonth => DateTime.UtcNow.AddMonths(1).ToString("MMM d, yyyy");

        [Fact]
        public void Paygate_ShowsPlansFromBillingAndOnboarding_AndAPurchaseGoesOn()
        {
            var onboarding = _api.Store.Documents["onboarding"];
            // The placeholders are filled from the billing product prices and offer: {yearlyPrice}
            // from annual1, {monthlyPrice} from monthly1.
            onboarding["YearlyHeader"] = "{yearlyPrice} a year";
            onboarding["YearlyContext"] = "First {yearlyOffer} free";
            onboarding["MonthlyHeader"] = "{monthlyPrice} a month";
            var annual = BillingStandIn.Products["annual1"];
            // Replaces only the price of the tuple, keeping the title and period; the finally
            // restores the entry because Products is static and shared with later tests.
            BillingStandIn.Products["annual1"] = ("£19.99", annual.Title, annual.Period);
            try
            {
                var screen = Paygate();
                Assert.Contains("#subs_title TextView \"£19.99 a year\"", screen);
                // The asserted text shows {yearlyOffer} filled as "3 months" and an asterisk added
                // after the context text.
                Assert.Contains("#subs_description TextView \"First 3 months free*\"", screen);
                Assert.Contains("#subs_title TextView \"£4.49 a month\"", screen);
            }
            finally
            {
                BillingStandIn.Products["annual1"] = annual;
            }

            var volume = (ImageView)_device.FindView("volume_button");
            // The paygate starts on the unmute icon, and one tap on the container switches it to
            // mute.
            Assert.Equal(Resource.Drawable.icon_unmute, volume.ImageResource);
            _device.Send("tap volume_button_container");
            Assert.Equal(Resource.Drawable.icon_mute, volume.ImageResource);

            Assert.Contains("browser: GET https://www.recipe-site.example/app-terms-conditions", _device.Send("tap termsAndCondition"));
            _device.Send("back");
            // After the purchase the paygate gives way to the welcome page's continue button.
            Assert.Contains("#continueBtn", Buy("annual1"));
            Assert.True(Settings.IsSubscribed);
        }

        [Fact]
        public void NoThanks_GoesBackToThePaygate_OrToTheWebsite()
        {
            Paygate();
            // No thanks leads to a page offering the website, while allRight returns to the
            // paygate.
            Assert.Contains("#lostCase Button \"Continue to the website\"", _device.Send("tap noThanks"));
            Assert.Contains("browser: GET https://www.recipe-site.example/ ", _device.Send("tap lostCase"));
            _device.Send("back");
            Assert.Contains("#startTrial", _device.Send("tap allRight"));
        }

        [Fact]
        public void Welcome_AfterSubscribing_ThenHome()
        {
            Paygate();
            Assert.Contains("#continueBtn Button \"Get started\"", Buy("annual1"));
            var screen = _device.Send("tap continueBtn");
            Assert.Contains("#home_search_field", screen);
            Assert.Contains("#home RadioButton \"Home\" checked", screen);
        }

        [Fact]
        public void Home_SendsTheReceiptOn_AndACancelledSubscriptionRunsToItsExpiry_ThenThePaygate()
        {
            var claims = _api.Store.UserByName("jamie").Settings; // seed: free, none
            _device.SignInSubscribed(sku: "monthly1", autoRenewing: false);
            // Waits for home to send the receipt, because the claims change on the server some
            // time after sign-in.
            _device.Eventually(() => claims["entitlement"] != "none");   // home sends them once loaded, if still shown
            Assert.Equal("subscriber", claims["memberStatus"]);
            Assert.Equal("premium", claims["entitlement"]);
            _device.Send("tap settings");
            var screen = _device.Send("tap settings_manage_subscription_button");
            // A purchase that does not renew shows an expiry date instead of a next billing date
            // and no cancel button.
            Assert.Contains("#tvBillingDate TextView \"Expiry date: " + NextMonth + "\"", screen);
            Assert.DoesNotContain("#btnCancelSubscription", screen);
            _device.Dispose();

            // Two months on, the cancelled subscription has run out; the app starts again.
            BillingStandIn.Reset();
            // The purchase is dated two months back, so its single month has already run out when
            // the app starts.
            BillingStandIn.AddPurchase("monthly1", false, DateTimeOffset.UtcNow.AddMonths(-2));
            _device = new Device();
            _device.Start();

            // The expired purchase is not accepted: the start falls back to the paygate and clears
            // IsSubscribed.
            _device.Step("screen", "#startTrial");
            Assert.False(Settings.IsSubscribed);
        }

        [Fact]
        public void ManageSubscription_ShowsPlanPriceAndNextBillingDate()
        {
            var screen = ManageSubscription("monthly1");
            Assert.Contains("#tvSubscriptionHeading TextView \"SybeRel Monthly Subscription\"", screen);
            Assert.Contains("#tvPrice TextView \"£4.49\"", screen);
            // The default autoRenewing of true gives the next billing date and the cancel button.
            Assert.Contains("#tvBillingDate TextView \"Next billing date: " + NextMonth + "\"", screen);
            Assert.Contains("#btnCancelSubscription", screen);
        }

        [Fact]
        public void EditSubscription_SwitchesYearlyToMonthly_OnlyWithAPurchase()
        {
            ManageSubscription("annual1");
            _device.Send("tap editSubscriptionMainLayout");
            _device.Send("tap llytMonthlyExpanderView");
            _device.Send("tap llytMonthlyExpanderView/btnChooseSubscroption");
            // Launching the billing flow without a purchase leaves the yearly plan tagged as
            // current.
            Assert.Contains("Billing.LaunchBillingFlow monthly1", AndroidDevice.SdkCalls);
            Assert.NotNull(_device.FindView("lytYearlyExpanderView/llplanTag")); // unpaid: still yearly

            // The monthly purchase completes the flow, and the current-plan tag moves to the
            // monthly view.
            Buy("monthly1");
            Assert.NotNull(_device.FindView("llytMonthlyExpanderView/llplanTag"));
            Assert.Null(_device.FindView("lytYearlyExpanderView/llplanTag"));
            Assert.Contains("\"SybeRel Monthly Subscription\"", _device.Send("back"));
        }

        [Fact]
        public void CancelSubscription_AsksWhy_ThenConfirms()
        {
            ManageSubscription("annual1");
            var screen = _device.Send("tap btnCancelSubscription");
            // Continue stays disabled until a reason is chosen.
            Assert.Contains("#cancellation_reason_continue_button Button \"Continue\" enabled=false", screen);
            _device.Send("tap \"Other\"");
            screen = _device.Send("tap cancellation_reason_continue_button");
            Assert.Contains("\"• Totally ad-free experience\"", screen);

            // Cancelling opens the store's subscription page, and keeping returns to the manage
            // page.
            Assert.Contains("browser: GET https://play.google.com/store/account/subscriptions", _device.Send("tap cancellation_cancel_button"));
            _device.Send("back");
            Assert.Contains("#toolbar_title TextView \"Manage subscription\"", _device.Send("tap cancellation_keep_button"));
        }

        // The rules the jobs rest on.

        [Fact]
        public void Paygate_StartWaitsForTheTerms_AndUnpaidBillingDoesNotPass()
        {
            Paygate();
            // A tap while the terms are unaccepted leaves the button disabled and starts nothing.
            Assert.Contains("#startTrial Button \"Start free trial\" enabled=false", _device.Send("tap startTrial"));
            _device.Send("tap acceptTermsAndConditions");
            Assert.True(_device.FindView("startTrial").Enabled);
            // A second tap unticks the terms and disables the button again.
            _device.Send("tap acceptTermsAndConditions");
            Assert.False(_device.FindView("startTrial").Enabled);

            _device.Send("tap acceptTermsAndConditions");
            _device.Send("tap monthly_container");
            // The billing flow is launched for the chosen monthly plan, but with no purchase the
            // paygate stays and IsSubscribed stays false.
            var screen = _device.Send("tap startTrial");
            Assert.Contains("Billing.LaunchBillingFlow monthly1", AndroidDevice.SdkCalls);
            Assert.Contains("#startTrial", screen);
            Assert.False(Settings.IsSubscribed);
        }

        [Fact]
        public void Paygate_PurchaseWhenSignedOut_SignsInFirst()
        {
            Paygate();
            // The tokens are cleared on the UI thread so the app sees the change as its own
            // settings update.
            _device.OnUiThread(() => { Settings.AccessToken = null; Settings.RefreshToken = null; }); // the session ended
            Assert.Contains("browser: GET https://identity.foodhub.example/connect/authorize", Buy("annual1"));
            // Sign-in comes first, and once it completes the purchase goes on to the welcome page.
            _device.Step("screen", "#continueBtn");
        }
    }
}

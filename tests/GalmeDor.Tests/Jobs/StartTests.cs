using Android.BillingClient.Api;
using AndroidHost;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // The app's start picks the first screen: the landing page signed out, the paygate signed in without a
    // subscription, home for a subscriber.
    public class StartTests
    {
        /// <summary>
        /// The checked home tab marks home as the screen in front.
        /// </summary>
        private const string Home = "#home RadioButton \"Home\" checked";

        [Fact]
        public void Start_ShowsLanding_SignInComesBackToThePaygate_WhichARestartKeeps_UntilASubscriptionOpensHome()
        {
            using (var api = new ApiFixture())
            {
                using (var device = new Device())
                {
                    // A fresh fixture starts signed out, so Start shows the landing page.
                    Assert.Contains("#btnlandingLogin Button \"Sign in\"", device.Start());
                    Assert.Contains("browser: GET https://identity.foodhub.example/connect/authorize", device.Send("tap btnlandingLogin"));
                    Assert.DoesNotContain("#toolbar_back", device.Step("screen", "#startTrial"));   // signed in, not subscribed: the paygate, the first page
                    Assert.Equal("jamie", Settings.UserName);
                }
                // A second start with the saved session comes back to the paygate, because nothing
                // was bought.
                using (var device = new Device())
                {
                    device.Start();
                    device.Step("screen", "#startTrial");
                }

                // The purchase is added while no app runs, so the next start finds it at billing.
                BillingStandIn.AddPurchase("annual1", true);
                using (var device = new Device())
                {
                    device.Start();
                    device.Step("screen", Home);
                }
                using (var device = new Device())
                {
                    // Start's own screen is checked, without waiting, so home must be there at
                    // once with no paygate on the way.
                    var screen = device.Start();
                    Assert.Contains(Home, screen);
                    Assert.DoesNotContain("#startTrial", screen);
                }
            }
        }

        // A content link opens nothing past the start's checks: signed out the landing page stays, unsubscribed the paygate.
        [Fact]
        public void ARecipeLink_LeavesTheLandingPageAndThePaygateInFront()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                const string link = "open https://elsavex.com/recipes?id=110";
                device.Start();
                device.Send(link);
                // The screen is read after the link, so anything the link opened would be in
                // front.
                var screen = device.Send("screen");
                Assert.Contains("#btnlandingLogin", screen);
                Assert.DoesNotContain("#RecipeTitle", screen);

                device.Step("tap btnlandingLogin", "#startTrial");
                device.Send(link);
                screen = device.Send("screen");
                Assert.Contains("#startTrial", screen);
                Assert.DoesNotContain("#RecipeTitle", screen);
            }
        }
    }
}

using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.BillingClient.Api;
using AndroidHost;
using Xunit;

namespace GalmeDor.Tests.Services
{
    // The steps the job tests take on the device. A step ends once the app has been idle a moment, so what waits on the
    // servers may show a step or more later: these look again ("screen") until it shows.
    public static class DeviceSteps
    {
        // Runs the command (none: looks at the screen shown now), then looks again until the screen is done (120 steps at
        // most); returns the last screen.
        public static string Step(this Device device, string command, Func<string, bool> done)
        {
            // A null command reads the current screen without sending anything.
            var screen = command == null ? device.Screen : device.Send(command);
            // `done` is checked on the first screen too, so nothing more is sent when it already
            // holds. After 120 looks the last screen comes back whether or not `done` held.
            for (var i = 0; i < 120 && !done(screen); i++)
                screen = device.Send("screen");
            return screen;
        }

        // Runs the command, then looks again until the screen shows the text; returns that screen.
        public static string Step(this Device device, string command, string shows)
        {
            var screen = device.Step(command, s => s.Contains(shows));
            // Step also returns when it gives up, so the text is asserted here.
            Assert.Contains(shows, screen);
            return screen;
        }

        // Lets the app run until the condition holds, as for what it sends to the server in the background.
        public static bool Eventually(this Device device, Func<bool> condition)
        {
            // Step's result is ignored and the condition is checked once more, since Step may have
            // stopped after 120 looks with it still false.
            device.Step("screen", _ => condition());
            return condition();
        }

        // From the app's start, owning a plan (the billing stand-in): the landing page's sign-in passes the paygate on to
        // home; returns home once it shows the text.
        public static string SignInSubscribed(this Device device, string shows = "#home_search_field", string sku = "annual1", bool autoRenewing = true)
        {
            // Added before Start, so the app finds the plan owned when it starts.
            BillingStandIn.AddPurchase(sku, autoRenewing);
            device.Start();
            return device.Step("tap btnlandingLogin", shows);
        }

        // The recipe or collection titles the screen lists, in order.
        public static string[] Titles(string screen) =>
            Regex.Matches(screen, "#(?:recipe_title|collection_card_text_title) TextView \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
    }
}

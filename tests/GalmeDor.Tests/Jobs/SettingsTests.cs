/*
 * Checks the settings tab and the rating prompt against the local API server that ApiFixture
 * starts, driving a Device by text commands and asserting on the screen text each command returns.
 * SignedIn opens a device whose sign-in owns a subscription. Reopen closes that device and starts
 * a new one inside the same fixture, so the stored session, the settings and the purchase carry
 * over. A Device is disposed before its ApiFixture, which then clears the purchases and deletes
 * the data folder.
 */
using System;
using System.Text.RegularExpressions;
using AndroidHost;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // Issue 15: the settings tab and the in-app rating prompt. Both sit behind the paygate: each test buys through the
    // billing stand-in itself, and the purchase is dropped again with the test's ApiFixture.
    public class SettingsTests
    {
        // Signs in from the landing page owning an annual subscription: the paygate finds it and opens home.
        private static Device SignedIn()
        {
            // SignInSubscribed adds the purchase before signing in, so the paygate passes straight
            // to home.
            var device = new Device();
            device.SignInSubscribed();
            return device;
        }

        // The app closed and opened again by the signed-in subscriber.
        private static Device Reopen(Device device)
        {
            // The old device is disposed before the new one starts, so only one app instance is
            // running at a time.
            device.Dispose();
            var again = new Device();
            // Start, not a new sign-in: the session and settings saved by the first device are
            // what put the second one past the landing page.
            again.Start();
            return again;
        }

        [Fact]
        public void SettingsTab_ShowsVersion_AndOpensPreferencesFeedbackAndAdminLog()
        {
            // The device is declared inside the fixture's using, so it is disposed first while the
            // server and data folder still exist.
            using (new ApiFixture())
            using (var device = SignedIn())
            {
                var screen = device.Send("tap settings");
                // The pattern accepts any two non-empty parts joined by " - " inside the brackets
                // after the fixed 1.0.0.
                Assert.Matches("#settings_app_version TextView \"Version 1\\.0\\.0 \\(.+ - .+\\)\"", screen);

                Assert.Contains("browser: GET https://www.recipecorner.example/user-settings", device.Send("tap settings_email_preferences_open_website_button"));
                device.Send("back");

                // Only the subject's start up to "(" is matched, because the bracketed part
                // changes in the same way as the version line.
                Assert.Contains("intent: SEND message/rfc822 EMAIL=\"feedback@recipes.example\" SUBJECT=\"Feedback from Recipe Corner app 1.0.0 (",
                    device.Send("tap settings_send_feedback_button"));

                // The log's first message is the sign-in entry written during SignedIn.
                Assert.Contains("#admin_log_message TextView \">>>>> Signed in jamie\"", device.Send("tap settings_admin_log_button"));
                // Checked last, so that an error raised by any of the taps above fails the test.
                Assert.Empty(device.Errors);
            }
        }

        [Fact]
        public void EmailPreferences_WhileAccountSettingsAreDisabled_ShowTheMaintenanceMessageAndItsLink()
        {
            using (var api = new ApiFixture())
            {
                // The flag is set before SignedIn, so the app sees it when it first loads the
                // maintenance document.
                api.Store.Documents["maintenance"]["DisableAccountSettings"] = true;
                using (var device = SignedIn())
                {
                    var screen = device.Send("tap settings");
                    Assert.Contains("#settings_email_preferences_more_info_text TextView \"We're making a few changes so we're unable to process email updates at the moment.\"", screen);
                    Assert.Contains("#settings_email_preferences_open_website_button Button \"Find out more\"", screen);
                    // With the flag set, the same button opens the FAQ article instead of the user
                    // settings page.
                    Assert.Contains("browser: GET https://www.recipes.example/article/faq", device.Send("tap settings_email_preferences_open_website_button"));
                }
            }
        }

        [Fact]
        public void LogOut_ReturnsToLanding_AndTheNextUserSeesNoneOfTheSavedRecipes()
        {
            using (var api = new ApiFixture())
            {
                using (var device = SignedIn())
                {
                    // Waits until the popular cuisine list has a first item before that item is
                    // tapped.
                    device.Step("screen", "#shop_popularCuisine_recyclerView RecyclerView\n    [0]");
                    device.Step("tap shop_popularCuisine_recyclerView[0]", "\"Got it\"");   // Spaghetti carbonara, with the cook mode note
                    device.Send("tap \"Got it\"");                           // the cook mode note
                    device.Send("tap btnSaveRecipeIcon");
                    device.Send("back");
                    // Two backs leave the recipe page and return to home.
                    device.Send("back");
                    // \s+ lets the match run across the line break and indentation between the
                    // list and its first item.
                    const string savedFirst = "#shop_YouSavedRecipesRecyclerView RecyclerView\\s+\\[0\\]";
                    Assert.Matches(savedFirst, device.Step("screen", s => Regex.IsMatch(s, savedFirst)));   // once the save has reached home
                    device.Send("tap settings");

                    device.Step("tap settings_logout_button", "#btnlandingLogin Button \"Sign in\"");
                    // Concatenating null gives an empty string in C#, so this passes only when all
                    // four values are null or empty.
                    Assert.Equal("", Settings.UserName + Settings.UserSub + Settings.AccessToken + Settings.RefreshToken);

                    // The second seed user is moved to index 0 so that the next browser sign-in
                    // signs in as that user.
                    var priya = api.Store.UserByName("priya");   // the identity stand-in signs in its first user
                    api.Store.Users.Remove(priya);
                    api.Store.Users.Insert(0, priya);
                    var screen = device.Step("tap btnlandingLogin", "#shop_popularCuisine_recyclerView RecyclerView\n    [0]");   // home loaded, saved recipes first
                    Assert.Equal("priya", Settings.UserName);
                    // The saved list belongs to the first user, so it must not appear for the new
                    // one.
                    Assert.DoesNotMatch(savedFirst, screen);
                }
            }
        }

        [Fact]
        public void RatingPrompt_OnAReturningStart_FourStarsOpenTheStorePage_AndItAsksOnlyOnce()
        {
            using (new ApiFixture())
            {
                // Not in a using, because Reopen replaces the variable; the finally disposes
                // whichever device is current.
                var device = SignedIn();
                // The prompt appears only on a later start, not on the start that signs in.
                Assert.DoesNotContain("#appRatingsBar", device.Screen);   // not on the first sign-in
                try
                {
                    device = Reopen(device);
                    Assert.Contains("#tvDialogRow1 TextView \"Enjoying the app? Tap a star to rate it\"", device.Screen);

                    // Four stars switch the dialog's button to the store rating action.
                    Assert.Contains("#btnOk Button \"Rate the app\"", device.Send("rate appRatingsBar 4"));
                    Assert.Contains("intent: VIEW market://details?id=uk.co.evledex.syberel2", device.Send("tap btnOk"));
                    Assert.DoesNotContain("#appRatingsBar", device.Screen);

                    device = Reopen(device);
                    // Waits for home before checking, so the absence is not read from a screen
                    // that is still loading.
                    device.Step("screen", "#home_search_field");
                    Assert.DoesNotContain("#appRatingsBar", device.Screen);
                }
                finally
                {
                    device.Dispose();
                }
            }
        }

        [Fact]
        public void RatingPrompt_ThreeStarsSendTheFeedbackByMailgun_AndStartTheCoolingOff()
        {
            using (var api = new ApiFixture())
            {
                // The second start of a subscriber, where the prompt is shown.
                var device = Reopen(SignedIn());
                try
                {
                    var screen = device.Send("rate appRatingsBar 3");
                    Assert.Contains("#tvDialogRow2 TextView \"Looks like we missed the mark. How can we make it better?\"", screen);
                    // The cooling-off is set when three stars are given, just before this check.
                    // It must therefore fall within the five minutes before UtcNow.AddMonths(3),
                    // which is read after it was set.
                    Assert.InRange(Settings.InAppRatingCoolingOff, DateTime.UtcNow.AddMonths(3).AddMinutes(-5), DateTime.UtcNow.AddMonths(3));

                    device.Send("type etFeedback More vegetarian dinners please");
                    // Below four stars, submitting sends mail and does not open the store.
                    Assert.DoesNotContain("intent: VIEW market:", device.Send("tap \"Submit feedback\""));
                    device.Step(null, "snackbar \"Thanks, we value your feedback\"");   // once Mailgun has answered

                    // Assert.Single also fails if the rating sent more than one mail.
                    var mail = Assert.Single(api.Store.Mails);
                    Assert.Equal("feedback@recipes.example", mail.To);
                    Assert.Contains("3 out of 5", mail.Subject);
                    Assert.Contains("More vegetarian dinners please", mail.Text);
                }
                finally
                {
                    device.Dispose();
                }
            }
        }

        [Fact]
        public void ShowAppRatingDialog_WaitsOutTheCoolingOff_AndStopsOnceRatedOrShown()
        {
            using (var api = new ApiFixture())
            {
                // A fresh data folder has no cooling-off and no rated or shown flag, so the dialog
                // is allowed.
                Assert.True(Settings.ShowAppRatingDialog);

                // A cooling-off set in the future blocks the dialog until that moment has passed.
                api.NewGalmeDorService().SetInAppRatingCoolingOff();
                Assert.False(Settings.ShowAppRatingDialog);
                // One minute in the past is enough to allow the dialog again.
                Settings.InAppRatingCoolingOff = DateTime.UtcNow.AddMinutes(-1);
                Assert.True(Settings.ShowAppRatingDialog);

                Settings.AppRated = true;
                Assert.False(Settings.ShowAppRatingDialog);
                // AppRated is cleared first so that HasShownAppRatingsDialog is tested on its own.
                Settings.AppRated = false;
                Settings.HasShownAppRatingsDialog = true;
                Assert.False(Settings.ShowAppRatingDialog);
            }
        }

        [Fact]
        public void RatingPrompt_StaysAwayFromThePaygate()
        {
            using (new ApiFixture())
            {
                var device = new Device();
                try
                {
                    device.Start();
                    // No purchase is added, so sign-in stops at the paygate.
                    device.Step("tap btnlandingLogin", "#startTrial");   // signed in, no subscription

                    device = Reopen(device);
                    device.Step("screen", "#startTrial");
                    Assert.DoesNotContain("#appRatingsBar", device.Screen);
                    // The prompt was never shown, so the flag stays true; the paygate alone keeps
                    // the prompt from appearing.
                    Assert.True(Settings.ShowAppRatingDialog);
                }
                finally
                {
                    device.Dispose();
                }
            }
        }
    }
}

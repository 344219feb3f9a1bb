/*
 * Exercises the recipe details screen end to end. Each test signs in through the device, opens
 * recipes by deep link, and checks both the textual screen dump and the fixture's Store (saved
 * items, ratings, reactions, likes) to confirm the app sent what it shows. After a recipe opens,
 * most tests close its dialog with btnOk before using the screen. Expected counts rest on the
 * Store's seed data, for example one rating on 102 and four reactions in all. Reflection reaches
 * the cook mode timer so the 30-minute reminder can fall due at once.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using AndroidHost;
using GalmeDor.Droid.Activities;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // The recipe screen's jobs, behind the paygate: each test owns the annual plan (the billing stand-in), signs in as
    // jamie through the app's own flow (landing, browser, home) and opens recipes by their deep links.
    public sealed class RecipeTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly Device _device = new Device();

        public void Dispose()
        {
            _device.Dispose();
            _api.Dispose();
        }

        /// <summary>
        /// If FindView gives null, the cast keeps null and ?. returns null text instead of
        /// throwing.
        /// </summary>
        private string Text(string target) => ((Android.Widget.TextView)_device.FindView(target))?.Text;

        private string Open(int recipeId, string path = "recipes") => _device.Step($"open https://elsavex.com/{path}?id={recipeId}", "#RecipeTitle TextView \"");

        private void SignIn() => _device.SignInSubscribed();

        [Fact]
        public void RecipeDetails_ShowsTheRecipe()
        {
            SignIn();
            Open(102);
            // Waits until the goes-well-with title shows, so the checks read a screen that already
            // includes it.
            var screen = _device.Step("screen", "Overnight oats");

            Assert.Contains("#RecipeTitle TextView \"Vegan chickpea curry\"", screen);
            Assert.Contains("#RecipeAuthor TextView \"By Meera Shah\"", screen);
            Assert.Contains("#RecipePreparationTime TextView \"10 minutes\"", screen);
            Assert.Contains("#RecipeCookingTime TextView \"30 minutes\"", screen);
            Assert.Contains("#RecipeServes TextView \"Serves 4\"", screen);
            Assert.Contains("#RecipeDifficulty TextView \"Easy\"", screen);
            Assert.Contains("TextView \"400ml coconut milk \"", screen);
            Assert.Contains("TextView \"Add the chickpeas and coconut milk and simmer for 20 minutes.\"", screen);
            Assert.Contains("#RecipeKcal TextView \"380 kcal\"", screen);
            Assert.Contains("#ItemRecipeVegan LinearLayout", screen);
            Assert.DoesNotContain("#ItemRecipeGlutenFree", screen);
            // The substring from the goes-well-with list onward ensures the oats title is inside
            // that list; if the list is missing, IndexOf gives -1 and Substring throws.
            Assert.Contains("#recipe_title TextView \"Overnight oats\"", screen.Substring(screen.IndexOf("#lstGoesWellWith")));
            // SdkCalls records the image-loading calls; one of them must load from the images host
            // into RecipeImage.
            Assert.Contains(AndroidDevice.SdkCalls, c => c.StartsWith("Glide.Load https://images.recipes.example/") && c.EndsWith(" into RecipeImage"));

            // Closes the dialog that is still open from the first recipe before the next deep
            // link.
            _device.Send("tap btnOk");
            screen = Open(501, "recipes/user");   // a member recipe: its times come from another mapping
            Assert.Contains("#RecipeTitle TextView \"Grandma's shepherd's pie\"", screen);
            Assert.Contains("#RecipePreparationTime TextView \"20 minutes\"", screen);
            Assert.Contains("#RecipeCookingTime TextView \"55 minutes\"", screen);
        }

        // A saved recipe opens from the copy the sync downloaded; a recipe that is not saved cannot open without the servers.
        [Fact]
        public void RecipeDetails_WithoutTheServers_OpensOnlyTheSavedCopy()
        {
            SignIn();
            Open(102);
            _device.Send("tap btnOk");
            // Step waits for the save dialog's cancel button, which is then tapped to close it.
            _device.Step("tap btnSaveRecipeIcon", "#btnCancel");
            _device.Send("tap btnCancel");
            Assert.True(_device.Eventually(() => _api.Store.SavedItems.Any(s => s.ClientId == "102")));   // the save uploaded before the sync
            _device.Step("back", "#home_search_field");
            // Refreshing home starts a full sync; the test waits until the shell records a sync
            // time, so the saved copy is on the device before the server stops.
            _device.Send("refresh home_search_field");
            Assert.True(_device.Eventually(() => _device.OnUiThread(() => MainActivity.AppShell.LastFullSyncTime != null)));
            // From here on, every request to the API fails.
            _api.StopServer();

            // Recipe 103 was never saved, so only a toast shows and no title.
            var screen = _device.Step("open https://elsavex.com/recipes?id=103", "toast");
            Assert.Contains("toast \"Data is not available.\"", screen);
            Assert.DoesNotContain("#RecipeTitle TextView \"", screen);

            // 102 still opens from the local copy, with its ingredients and the Saved state.
            screen = Open(102);
            Assert.Contains("#RecipeTitle TextView \"Vegan chickpea curry\"", screen);
            Assert.Contains("TextView \"400ml coconut milk \"", screen);
            Assert.Contains("#btnSaveRecipeText TextView \"Saved\"", screen);
        }

        [Fact]
        public void RateRecipe_WithTheStars_StoresTheRatingAndShowsTheNewAverageAndCount()
        {
            SignIn();
            // In the seed data, 102 has one rating.
            Assert.Contains("#tvRatingCount TextView \"1 rating\"", Open(102));
            _device.Send("tap btnOk");

            // Step waits until the count reaches two.
            var screen = _device.Step("rate rbRateRecipe 2", "\"2 ratings\"");

            Assert.Contains("#rbRating RatingBar rating=3/5", screen);   // (4 + 2) / 2
            Assert.Contains("#tvRatingCount TextView \"2 ratings\"", screen);
            // Two stars are stored as 40, twenty per star, under the signed-in user.
            Assert.Contains(_api.Store.Ratings, r => r.EntityId == 102 && r.Value == 40 && r.Author == Settings.UserSub);
        }

        // The dialog rates once: a rated recipe shows the thanks with the stars fixed.
        [Fact]
        public void RateDialog_RatesOnce()
        {
            SignIn();
            Open(104);
            _device.Send("tap btnOk");
            // Before any rating, the dialog has no thanks text.
            Assert.DoesNotContain("Thanks for rating", _device.Send("tap btnRateRecipe"));

            // Three stars give an average of 3 from "1 rating", so 104 starts with no ratings in
            // the seed data.
            var screen = _device.Step("rate btnStarRecipeRating 3", "Thanks for rating");
            Assert.Contains("#rbRating RatingBar rating=3/5", screen);
            Assert.Contains("#tvRatingCount TextView \"1 rating\"", screen);
            Assert.Contains("#txtRateRecipeMessage TextView \"Thanks for rating this recipe\"", screen);

            _device.Send("tap closeRateRecipeDialog");
            // Reopened, the dialog shows the thanks, and the stars can no longer be changed.
            Assert.Contains("Thanks for rating this recipe", _device.Send("tap btnRateRecipe"));
            Assert.False(_device.FindView("btnStarRecipeRating").Enabled);
        }

        [Fact]
        public void RateDialog_IsDisabledByTheMaintenanceDocument()
        {
            // Set before sign-in, so the flag is already in the maintenance document when the app
            // first reads it.
            _api.Store.Documents["maintenance"]["DisableRateRecipe"] = true;
            SignIn();
            Open(104);
            _device.Send("tap btnOk");

            var screen = _device.Send("tap btnRateRecipe");

            Assert.Contains("#tvDialogMessage TextView \"We're making a few changes", screen);
            // The dialog shows the maintenance message instead of the stars.
            Assert.DoesNotContain("btnStarRecipeRating", screen);
        }

        [Fact]
        public void Reactions_PostACommentAQuestionAndATip()
        {
            SignIn();
            Open(102);
            _device.Send("tap btnOk");
            foreach (var (button, text) in new[] { ("btnNewComment", "Lovely"), ("btnNewQuestion", "Can I freeze it?"), ("btnNewTip", "Add lime") })
            {
                _device.Send("tap " + button);
                _device.Send("type etCommentReaction " + text);
                // Each Step waits for the posted text to show in the list before the next reaction
                // is posted.
                _device.Step("tap btnPostReaction", $"#tv_content TextView \"{text}\"");
            }

            // Reads the dump from the reactions list onward, so [0] to [2] refer to the list's
            // items.
            var list = _device.Screen.Substring(_device.Screen.IndexOf("#rvReactions"));
            // Newest first: the tip, posted last, is at [0], and the comment, posted first, is at
            // [2]; [^\[]* cannot cross a '[', so each pattern must match inside one item.
            Assert.Matches("\\[0\\][^\\[]*\"Jamie\"[^\\[]*#tvReactionType TextView \"Tip\"[^\\[]*\"Add lime\"", list);
            Assert.Matches("\\[1\\][^\\[]*\"Jamie\"[^\\[]*#tvReactionType TextView \"Question\"[^\\[]*\"Can I freeze it\\?\"", list);
            Assert.Matches("\\[2\\][^\\[]*\"Jamie\"[^\\[]*#tv_content TextView \"Lovely\"", list);
            // The input box shows its hint again once the posting is done.
            Assert.Contains("#etCommentReaction EditText hint=", _device.Screen);
            // The tuple comparison checks the stored comment's type, text, entity, source and
            // author in one step.
            Assert.Contains(_api.Store.Reactions, r => (r.Type, r.Body, r.EntityId, r.Source, r.Author) == ("Comment", "Lovely", 102, "content-api", Settings.UserSub));
        }

        // Jamie likes Priya's comment on 101 in the seed data: a tap takes the like back, the next gives it again.
        [Fact]
        public void Reactions_LikeUnlikeReplyAndReport()
        {
            SignIn();
            Open(101);
            _device.Send("tap btnOk");
            // The predicate reads the likes label itself, so the step returns once the count has
            // dropped to 0.
            _device.Step("tap rvReactions[1]/ivLike", _ => Text("rvReactions[1]/tv_likes") == "0 likes");
            Assert.Equal("0 likes", Text("rvReactions[1]/tv_likes"));
            // Unliking removes the like on reaction 1 from the Store.
            Assert.DoesNotContain(_api.Store.Likes, l => l.ReactionId == 1);
            Assert.Contains("#et_reply", _device.Send("tap rvReactions[1]/btn_reply"));   // its holder bound again: one tap opens the box
            _device.Send("tap rvReactions[1]/btnCancel");
            _device.Step("tap rvReactions[1]/ivLike", _ => Text("rvReactions[1]/tv_likes") == "1 likes");
            Assert.Equal("1 likes", Text("rvReactions[1]/tv_likes"));
            // Liking again stores a like on reaction 1 by the signed-in user.
            Assert.Contains(_api.Store.Likes, l => l.ReactionId == 1 && l.Author == Settings.UserSub);

            _device.Send("tap rvReactions[1]/btn_reply");
            _device.Send("type rvReactions[1]/et_reply Thanks!");
            var screen = _device.Step("tap rvReactions[1]/btnAdd", "#tv_content TextView \"Thanks!\"");
            // The new reply follows the seed reply: inside rvReplies, [1] comes after [0].
            Assert.Matches("#rvReplies RecyclerView\\s+\\[0\\][^\\[]*\\[1\\][^\\[]*#tv_content TextView \"Thanks!\"", screen);
            Assert.DoesNotContain("#et_reply", screen);
            Assert.Single(_api.Store.Reactions, r => r.Body == "Thanks!" && r.ParentId == 1);   // posted once

            screen = _device.Send("tap rvReactions[1]/btn_report");
            // Report opens a mail intent; in the body, %0D%0A is a URL-encoded line break that
            // separates ID, Entity and Type.
            Assert.Contains("intent: VIEW mailto:comments@kitchen.example?subject=Report%20a%20comment&body=", screen);
            Assert.Contains("ID:/api/comments/1%0D%0AEntity:101%0D%0AType:Comment", screen);
            Assert.Single(Regex.Matches(screen, "intent: VIEW mailto:"));   // one mail

            _device.Send("tap rvReactions[1]/rvReplies[0]/ivLike");   // the reply from the seed data
            // Eventually waits until the like on reply 2 reaches the Store.
            Assert.True(_device.Eventually(() => _api.Store.Likes.Any(l => l.ReactionId == 2 && l.Author == Settings.UserSub)));
            Assert.Single(AndroidDevice.SdkCalls, c => c == "Analytics.Send t=event, ec=Comments, ea=Like Comment, el=Recipe Details - 2");   // liked once
        }

        [Fact]
        public void Reactions_EmptyTextsAreNotPosted()
        {
            SignIn();
            Open(101);
            _device.Send("tap btnOk");
            // Taps post with the box empty and keeps that screen for the comparison below.
            var before = _device.Send("tap btnPostReaction");
            _device.Send("tap rvReactions[0]/btn_reply");
            var screen = _device.Send("tap rvReactions[0]/btnAdd");

            // Still the four reactions of the seed data, so neither the empty comment nor the
            // empty reply was sent.
            Assert.Equal(4, _api.Store.Reactions.Count);
            Assert.Empty(_device.Errors);
            // The reactions part of the screen is unchanged by the empty reply.
            Assert.Equal(before.Substring(before.IndexOf("#rvReactions")), screen.Substring(screen.IndexOf("#rvReactions")));
        }

        // 31 more comments on 101 than the preview holds: "View all" lists them, 30 a page.
        [Fact]
        public void AllComments_ArePaged()
        {
            // Creation times run from 59 minutes ago (i = 1) to 29 minutes ago (i = 31); ids come
            // from the Store's reaction counter.
            for (var i = 1; i <= 31; i++)
                _api.Store.Reactions.Add(new GalmeDorApi.Reaction { Id = _api.Store.Next("reaction"), Type = "Comment", EntityId = 101, EntityType = "recipe",
                    Source = "content-api", Body = "Comment " + i, Author = Settings.UserSub, Created = DateTime.UtcNow.AddMinutes(i - 60) });
            SignIn();
            Open(101);
            _device.Send("tap btnOk");

            // The indented "[29]" marks the 30th top-level item, which is the end of a full first
            // page.
            var screen = _device.Step("tap btnViewAll", "    [29]");
            // 33 is the 31 comments added plus the two comments already on 101.
            Assert.Contains("#reactions_count TextView \"33 Comments\"", screen);
            Assert.Contains("    [29]", screen);
            // The first page holds 30 items, indices 0 to 29.
            Assert.DoesNotContain("    [30]", screen);

            // The second page brings the last three, [30] to [32], including the seed comment, and
            // the show more button disappears with nothing left to load.
            screen = _device.Step("tap reactions_show_more_button", "    [32]");
            Assert.Contains("    [32]", screen);
            Assert.Contains("\"Made this tonight and the whole family loved it.\"", screen);
            Assert.DoesNotContain("#reactions_show_more_button", screen);
        }

        [Fact]
        public void CookMode_IntroductionOnce_ScreenKeptOn_ReminderAfter30Minutes_Finish()
        {
            SignIn();
            // The introduction shows on the first recipe opened and, once dismissed, does not show
            // on the next.
            Assert.Contains("#tvModeIntroductionText", Open(101));
            _device.Send("tap btnOk");
            Assert.DoesNotContain("#tvModeIntroductionText", Open(105));

            var screen = _device.Send("tap btnStartCooking");
            Assert.Contains("#btnFinishCooking Button \"Finish cooking\"", screen);
            Assert.DoesNotContain("#tvWarningText", screen);
            // Starting cook mode turns on KeepScreenOn for the page's view.
            Assert.True(KeepScreenOn());
            // Shortens the timer so the warning shows without a 30-minute wait.
            ReminderFallsDue();
            Assert.Contains("#tvWarningText TextView \"Please remember: cook mode keeps your screen on for 30 minutes.\"", _device.Step("screen", "#tvWarningText"));

            screen = _device.Send("tap btnFinishCooking");
            Assert.Contains("#btnStartCooking Button \"Start cooking\"", screen);
            Assert.DoesNotContain("#tvWarningText", screen);
            // Finishing cook mode clears the warning and turns KeepScreenOn off again.
            Assert.False(KeepScreenOn());
        }

        /// <summary>
        /// Reads the flag on the UI thread from the current page fragment's root view.
        /// </summary>
        private bool KeepScreenOn() => _device.OnUiThread(() => MainActivity.Instance.GetCurrentPageFragment().View.KeepScreenOn);

        // The cook mode reminder is a 30-minute System.Timers.Timer in the screen: checked, then made to fall due now.
        private void ReminderFallsDue()
        {
            // Runs on the UI thread because it reaches into the page fragment.
            _device.OnUiThread(() =>
            {
                var page = MainActivity.Instance.GetCurrentPageFragment();
                // Reflection reads the private _cookModeTimer field; if the field is not found,
                // GetField returns null and GetValue throws.
                var timer = (System.Timers.Timer)page.GetType().GetField("_cookModeTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                // Checks the 30-minute interval, 1,800,000 ms, before changing it.
                Assert.Equal(TimeSpan.FromMinutes(30).TotalMilliseconds, timer.Interval);
                // On a running System.Timers.Timer, setting Interval restarts the count, so the
                // timer elapses after about one millisecond.
                timer.Interval = 1;
            });
        }
    }
}

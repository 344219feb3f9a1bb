/*
 * Drives the home screen end to end against an in-process API fixture. Each test builds its own
 * ApiFixture and Device, then edits the fixture's Store (documents, playlists, member recipes)
 * before or between steps so that sources fail or recover. It sends text commands to the device
 * and checks the textual screen dump that comes back. Sources that a test removes are copied first
 * and put back before a retry or refresh, so one test covers both the error view and the recovery.
 * For the notification bar, the Settings expiry times are moved into the past so that reopening
 * home reads the changed documents.
 */
using System;
using System.Linq;
using Android.Webkit;
using AndroidHost;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // Home and what it opens: its lists and error views, the notification bar, the how-to videos, the masterclasses,
    // the video player and the deep links. Each test signs in through the browser owning a subscription (the billing
    // stand-in), so the app's own paygate lets it on to home.
    public class HomeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets a fresh fixture and
        /// device, and Store edits do not carry over into other tests.
        /// </summary>
        private readonly ApiFixture _api = new ApiFixture();
        private readonly Device _device = new Device();

        /// <summary>
        /// Disposes in the reverse of construction order: the device first, then the API.
        /// </summary>
        public void Dispose()
        {
            _device.Dispose();
            _api.Dispose();
        }

        // From the landing page to home; returns home once it shows text.
        private string Home(string text = "\"Pasta masterclass\"") => _device.SignInSubscribed(text);

        // Home again once it shows text and no error view.
        private string Filled(string text) => _device.Step("screen", s => s.Contains(text) && !s.Contains("ErrorView"));

        // Saved recipes and my collections come from the local database, which a pull to refresh syncs from the servers.
        [Fact]
        public void Home_ShowsEachList_OpensTheChosenInspiration_AndPullToRefreshSyncsSavedRecipes()
        {
            // Waits for the "Dinners" collection card instead of the default masterclass title, so
            // the checks below read a home whose lists have filled.
            var screen = Home("\"Dinners\"");
            // The collection is added only after home has loaded, so "Weekend bakes" showing later
            // proves that the pull to refresh fetched it.
            _api.AddCollection("jamie", "Weekend bakes", 103);

            // Before any tap, the selected inspiration is the traybake.
            Assert.Contains("#shop_selectedInspiration_textView TextView \"Salmon and vegetable traybake\"", screen);
            foreach (var shown in new[] { "Quick weeknight dinners", "Spaghetti carbonara", "Grandma's shepherd's pie", "How to chop an onion", "Pasta masterclass" })
                Assert.Contains($"\"{shown}\"", screen);
            Assert.Contains("#shop_embedFeatured_videoLayout", screen);
            Assert.DoesNotContain("#YourSavedRecipesLayout", screen);

            // Tapping item index 4 of the inspiration list makes it the selected one; the chevron
            // then opens that same collection.
            Assert.Contains("#shop_selectedInspiration_textView TextView \"Quick weeknight dinners\"", _device.Send("tap shop_inspiration_recyclerView[4]"));
            _device.Step("tap shop_inspiration_chevronBtn", "#collection_name TextView \"Quick weeknight dinners\"");

            // Back returns to home, where refreshing the main content view starts the sync; Step
            // waits for the user collection list to appear.
            _device.Send("back");
            screen = _device.Step("refresh HomeMainContentView", "#shop_userCollectionRecyclerView");
            // Saved recipes were absent on first load and now show after the sync.
            Assert.Contains("#YourSavedRecipesLayout", screen);
            Assert.Contains("\"Classic Victoria sponge\"", screen);
            Assert.Contains("\"Weekend bakes\"", screen);
        }

        // Nothing loads: the page gives way to the take-over error view, whose "try again" loads every section.
        [Fact]
        public void Home_TakeOverErrorView_WhenEverySourceFails_TryAgainLoadsEverySection()
        {
            // The carousel document and member recipes are kept so they can be restored; ToList
            // takes a copy before Clear empties the live list.
            var carousel = _api.Store.Documents["carousel"];
            var members = _api.Store.MemberRecipes.ToList();
            _api.Store.Documents.Remove("carousel");
            _api.Store.MemberRecipes.Clear();

            // With both sources gone, there is no content to wait for, so home is awaited by its
            // error button.
            var screen = Home("#ErrorButton");
            Assert.Contains("#takeOverErrorView", screen);
            Assert.DoesNotContain("#HomeMainContentView", screen);

            // Both sources are restored before try again is tapped, so the retry has data to load.
            _api.Store.Documents["carousel"] = carousel;
            _api.Store.MemberRecipes.AddRange(members);
            _device.Send("tap ErrorButton");
            // Filled waits until "Dinners" shows and no error view is left, since sections can
            // fill one after another.
            screen = Filled("\"Dinners\"");
            Assert.DoesNotContain("ErrorView", screen);
            foreach (var shown in new[] { "Quick weeknight dinners", "Spaghetti carbonara", "Grandma's shepherd's pie", "Pasta masterclass" })
                Assert.Contains($"\"{shown}\"", screen);
        }

        // A failed source shows its sections' error views while the others fill; a pull to refresh fills them again.
        [Fact]
        public void Home_SectionErrorViews_WhenTheirSourceFails_RefreshFillsThem()
        {
            // Only the carousel and playlists fail this time; member recipes stay, so their
            // section still fills.
            var carousel = _api.Store.Documents["carousel"];
            var playlists = _api.Store.Playlists.ToList();
            _api.Store.Documents.Remove("carousel");
            _api.Store.Playlists.Clear();

            // The masterclass error view is the marker used to wait for the failed sections to
            // render.
            var screen = Home("#shop_Master_class_ErrorView");
            // All six section error layouts are expected on the same screen.
            foreach (var error in new[] { "shop_noInspirationLayout", "shop_CollectionOfTheMonthErrorLayout", "shop_latest_recipe_with_picture_ErrorView",
                         "shop_popularCuisene_ErrorView", "shop_Feature_ErrorView", "shop_How_to_how_many_ErrorView" })
                Assert.Contains("#" + error, screen);
            // The inspiration block is replaced by its no-inspiration layout instead of showing
            // empty.
            Assert.DoesNotContain("#shop_InspirationBlock", screen);
            // A section whose source did not fail still fills beside the error views.
            Assert.Contains("\"Grandma's shepherd's pie\"", screen);

            _api.Store.Documents["carousel"] = carousel;
            _api.Store.Playlists.AddRange(playlists);
            // Here the recovery comes from the pull to refresh, not from a try again button.
            _device.Send("refresh HomeMainContentView");
            screen = Filled("\"Dinners\"");
            Assert.DoesNotContain("ErrorView", screen);
            Assert.Contains("\"Quick weeknight dinners\"", screen);
            Assert.Contains("\"How to chop an onion\"", screen);
        }

        // The maintenance bar, else the server message for the app versions it names; each opens its own page.
        [Fact]
        public void NotificationBar_ShowsFromTheDocuments_FindOutMoreOpensItsPage_SwipeDismisses()
        {
            // The maintenance document is changed in place through the Store, so the app gets the
            // new values the next time it reads it.
            var maintenance = _api.Store.Documents["maintenance"];
            maintenance["ShowNotificationBar"] = true;
            maintenance["NotificationContent"] = "Planned works tonight";

            Assert.Contains("#tbMaintenanceMessage TextView \"Planned works tonight\"", Home());
            // Find out more opens the FAQ page in the browser; back returns to home with the bar
            // still shown.
            Assert.Contains("browser: GET https://www.recipes.example/article/faq", _device.Send("tap tbMaintenanceFindOutMore"));
            Assert.Contains("#maintenance_message_block", _device.Send("back"));
            // Swiping the bar right dismisses it.
            Assert.DoesNotContain("#maintenance_message_block", _device.Send("swipe maintenance_message_block right"));

            // With the maintenance bar off, the server message is the one that can show.
            maintenance["ShowNotificationBar"] = false;
            var message = _api.Store.Documents["servermessage"];
            message["ShowNotification"] = true;
            message["NotificationContent"] = "New videos this week";
            message["NotificationUrl"] = "https://www.recipes.example/article/videos";
            // A comma-separated list of the app versions the message is meant for.
            message["ShowNotificationVersions"] = "0.9.0,1.0.0";
            // Both expiry times are set one second in the past, so they have already passed when
            // home reopens and the changed documents are read again.
            Settings.MaintenanceConfigExpires = Settings.ServerMessageConfigExpires = DateTime.UtcNow.AddSeconds(-1);
            Assert.Contains("#tbMaintenanceMessage TextView \"New videos this week\"", _device.Send("open https://elsavex.com/home"));

            var opened = _device.Send("tap tbMaintenanceFindOutMore");
            Assert.Contains("browser: GET https://www.recipes.example/article/videos", opened);
            // The link now comes from the server message, not from the maintenance document.
            Assert.DoesNotContain("article/faq", opened);

            _device.Send("back");
            foreach (var versions in new[] { "1.0.0", "0.9.0-1.0.0" })   // this version alone, or as a range's bound
            {
                message["ShowNotificationVersions"] = versions;
                // Only the server message expiry is reset here, because the maintenance document
                // no longer changes.
                Settings.ServerMessageConfigExpires = DateTime.UtcNow.AddSeconds(-1);
                Assert.Contains("#tbMaintenanceMessage TextView \"New videos this week\"", _device.Send("open https://elsavex.com/home"));
            }
        }

        [Fact]
        public void HowToVideos_SplitThePlaylistsIntoLists_AndWatchNowOpensOne()
        {
            Home();
            var screen = _device.Send("tap shop_videos_GoToHowtoVideoLayout");

            // Five videos counted across the how-to playlists.
            Assert.Contains("#tvVideoCount TextView \"5 Videos\"", screen);
            // Ordinal IndexOf compares raw characters; the second list's tag must lie between a
            // video of the first list and a video of the second, which proves the split keeps
            // order.
            var second = screen.IndexOf("#collection2_tag TextView \"Baking techniques\"", StringComparison.Ordinal);
            Assert.True(second > screen.IndexOf("\"How to poach an egg\"", StringComparison.Ordinal));
            Assert.True(second < screen.IndexOf("\"How to line a cake tin\"", StringComparison.Ordinal));

            // rvVideoList2[1] is the second item of the second list; its button opens the player,
            // whose toolbar shows the video title.
            Assert.Contains("#toolbar_title TextView \"How to make buttercream\"", _device.Send("tap rvVideoList2[1]/content_stream_item_button"));
        }

        [Fact]
        public void MasterclassPlaylist_ListsItsVideos_AndSharesItsLink()
        {
            Home();
            var screen = _device.Send("tap shop_videos_GoToMasterClassesLayout");

            // This count label is upper case, unlike the how-to page's "5 Videos".
            Assert.Contains("#TotalRecipeUserCollection TextView \"3 VIDEOS\"", screen);
            Assert.Contains("\"Bread masterclass\"", screen);
            // Share sends a plain-text intent; only the start of its text, the playlist URL, is
            // checked.
            Assert.Contains("intent: SEND text/plain SUBJECT=\"Masterclasses\" TEXT=\"https://cdn.jwplayer.com/v2/playlists/MASTER01", _device.Send("tap toolbar_share"));
            // Index 2 is the third video in the playlist.
            Assert.Contains("#toolbar_title TextView \"Curry masterclass\"", _device.Send("tap recipeListUserCollection[2]/content_stream_item_button"));
        }

        [Fact]
        public void PlayVideo_LoadsTheMediaIntoJwPlayer_AndSharesIt()
        {
            Home();
            var screen = _device.Send("tap shop_embedFeatured_videoLayout");

            Assert.Contains("#toolbar_title TextView \"How to make buttercream\"", screen);
            // The player page is read from the webPlayer view on the UI thread, where Android
            // views have to be accessed.
            var page = _device.OnUiThread(() => ((WebView)_device.FindView("webPlayer")).Data);
            Assert.Contains("jwplayer(\"myElement\").setup({\"file\": \"https://cdn.jwplayer.com/videos/Bk4Tz2Mb-720p.mp4\"", page);
            Assert.Contains("\"image\": \"https://images.recipes.example/videos/Bk4Tz2Mb.jpg\"", page);
            // Sharing from the player sends the same media URL that was loaded into the player.
            Assert.Contains("TEXT=\"https://cdn.jwplayer.com/videos/Bk4Tz2Mb-720p.mp4\"", _device.Send("tap toolbar_share"));
        }

        [Fact]
        public void DeepLinks_OpenTheirScreens()
        {
            // Each link below is opened from whatever screen the previous link left open, so the
            // links also test being opened from any screen.
            Home();
            (string Link, string Shown)[] links =
            {
                ("recipes?id=103", "#RecipeTitle TextView \"Classic Victoria sponge\""),
                ("home", "#shop_selectedInspiration_textView"),
                ("recipes/user?id=502", "#RecipeTitle TextView \"Spiced red lentil soup\""),
                ("recipes/collection/?id=204", "#collection_name TextView \"Afternoon tea\""),
                ("videos", "#collection2_tag TextView \"Baking techniques\""),
                ("videos?id=Kb7Qx3Rc", "#toolbar_title TextView \"How to poach an egg\""),
                ("howto", "#tvVideoCount TextView \"5 Videos\""),
                ("masterclasses", "#TotalRecipeUserCollection TextView \"3 VIDEOS\""),
                ("masterclasses?id=Ms9Wc3Pc", "#toolbar_title TextView \"Bread masterclass\""),
            };
            foreach (var (link, shown) in links)
            {
                // Step waits for that link's marker, so the test cannot move on until the right
                // screen shows.
                _device.Step("open https://elsavex.com/" + link, shown);
            }
        }

        // With no playlist to be had, the videos link says there are no videos, and a masterclasses link shows the playlist's
        // error view, which "try again" keeps until it loads it.
        [Fact]
        public void MasterclassesLink_WithThePlaylistMissing_ShowsTheErrorView_TryAgainLoadsIt()
        {
            // Playlists are removed before sign-in, so home already comes up with the masterclass
            // error view.
            var playlists = _api.Store.Playlists.ToList();
            _api.Store.Playlists.Clear();
            Home("#shop_Master_class_ErrorView");
            Assert.DoesNotContain("#btnErrorRetry", _device.Step("open https://elsavex.com/videos", "#llNoVideosView"));   // no videos, no error

            // The masterclasses link shows the error view with its try again button.
            _device.Step("open https://elsavex.com/masterclasses", "#tryAgainButtonHome");
            Assert.Contains("#tryAgainButtonHome", _device.Send("tap tryAgainButtonHome"));   // still none: the error view stays
            // With the playlists restored, the next tap loads the playlist.
            _api.Store.Playlists.AddRange(playlists);
            _device.Step("tap tryAgainButtonHome", "\"Bread masterclass\"");
        }
    }
}

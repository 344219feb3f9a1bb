/*
 * Checks how the service keeps the remote JSON documents from the fixture's store. A sync fetches
 * a document once, then serves its local copy until the expiry setting passes. A new service
 * restores the last copies when the API address reaches nothing. The home lists and playlists are
 * built from the carousel document. Each test edits the store's documents or the expiry settings
 * between calls, so a fresh fetch can be told from a cached copy.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using GalmeDor.Models;
using GalmeDor.Repositories;
using GalmeDor.Repositories.Base;
using GalmeDor.Repositories.New;
using GalmeDor.Services;
using Plugin.Settings;
using Xunit;

namespace GalmeDor.Tests.Services
{
    // The remote JSON documents: downloaded to a local copy, restored from it, refetched when they expire.
    public class RemoteDocumentTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        [Theory]
        [InlineData("maintenance")]
        [InlineData("servermessage")]
        public async Task ADocument_IsReadFromTheLocalCopy_UntilItExpires(string name)
        {
            var service = _api.NewGalmeDorService();
            var maintenance = name == "maintenance";
            // Both documents share the same sync-and-expire behaviour, so one theory covers both
            // and picks the sync call and the reader by name.
            Func<Task> sync = maintenance ? service.SyncMaintenanceConfig : service.SyncServerMessageConfig;
            // Reads what the service holds now, so each assert compares against whatever the last
            // sync kept.
            Func<string> shown = () => maintenance ? ((MaintenanceConfig)service.MaintenanceConfig).NotificationContent : service.ServerMessageConfig.NotificationContent;
            var first = (string)_api.Store.Documents[name]["NotificationContent"];

            await sync();
            Assert.Equal(first, shown());
            var expires = maintenance ? Settings.MaintenanceConfigExpires : Settings.ServerMessageConfigExpires;
            // The expiry must be about an hour ahead: at most 3600 seconds from now, and at least
            // 3590 to allow for the time the sync took.
            Assert.InRange(expires, DateTime.UtcNow.AddSeconds(3590), DateTime.UtcNow.AddSeconds(3600));

            // The server copy changes while the local copy is still fresh, so the second sync must
            // still show the first text, proving it did not fetch again.
            _api.Store.Documents[name]["NotificationContent"] = "Changed on the server";
            await sync();
            Assert.Equal(first, shown());

            // Setting the expiry one second in the past is what makes the next sync fetch again
            // and pick up the changed text.
            if (maintenance)
                Settings.MaintenanceConfigExpires = DateTime.UtcNow.AddSeconds(-1);
            else
                Settings.ServerMessageConfigExpires = DateTime.UtcNow.AddSeconds(-1);
            await sync();
            Assert.Equal("Changed on the server", shown());
        }

        [Fact]
        public async Task TheLastCopies_AreRestoredInANewSession_WithTheServerGone()
        {
            var before = _api.NewGalmeDorService();
            await before.SyncMaintenanceConfig();
            await before.SyncServerMessageConfig();
            await before.SyncOnboardingContent();
            // Port 1 on loopback is an address where nothing is expected to answer, so the values
            // asserted below can only come from what the first service stored.
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, "http://127.0.0.1:1");

            // A fresh service stands for a new app session.
            var after = _api.NewGalmeDorService();
            await after.RestoreMaintenanceConfig();
            await after.RestoreServerMessageConfig();
            await after.RestoreOnboardingContent();

            Assert.Equal((string)_api.Store.Documents["maintenance"]["FindOutMoreUrl"], after.MaintenanceConfig.FindOutMoreUrl);
            Assert.Equal((string)_api.Store.Documents["servermessage"]["NotificationContent"], after.ServerMessageConfig.NotificationContent);
            Assert.Equal((string)_api.Store.Documents["onboarding"]["YearlyHeader"], after.OnboardingContent.YearlyHeader);
        }

        [Fact]
        public async Task HomeLists_FollowTheCarousel_AndAreCachedUntilTheyExpire()
        {
            var recipes = _api.NewRecipeService();
            // The ids follow the seed carousel's order, and asking for 5 collections still yields
            // only the three shown.
            Assert.Equal(new[] { 101, 102, 103 }, (await recipes.PopularRecipes(3)).Select(r => r.Id));
            Assert.Equal(new[] { 201, 204, 206 }, (await recipes.CollectionOfTheMonth(5)).Select(c => c.Id));
            Assert.Equal(new[] { 301, 302 }, (await recipes.GetPopularCategories(2)).Select(c => c.Id));

            // The popular list on the server now holds only recipe 112, yet a brand-new service
            // still returns 101 to 103, so the cached list outlives the service object.
            _api.Store.Documents["carousel"]["mostPopularRecipes"] = new JsonArray(new JsonObject { ["contentType"] = "recipe", ["clientId"] = 112 });
            Assert.Equal(new[] { 101, 102, 103 }, (await _api.NewRecipeService().PopularRecipes(3)).Select(r => r.Id));

            // Expiring the popular list's settings key directly makes the first service fetch
            // again and return only 112.
            CrossSettings.Current.AddOrUpdateValue("popularrecipe_expires", DateTime.UtcNow.AddSeconds(-1));
            Assert.Equal(new[] { 112 }, (await recipes.PopularRecipes(3)).Select(r => r.Id));
        }

        [Fact]
        public async Task Playlists_AreTheOnesTheCarouselNames()
        {
            var recipes = _api.NewRecipeService();

            // Both lists come from playlists the carousel names: two regular ones, in order, and
            // exactly one special one.
            var all = await recipes.GetAllPlaylists();
            var special = Assert.Single(await recipes.GetSpecialPlaylists());

            Assert.Equal(new[] { "Kitchen basics", "Baking techniques" }, all.Select(p => p.Name));
            Assert.Equal("Masterclasses", special.Name);
            // Every media file in the regular playlists must be the 720p rendition.
            Assert.All(all.SelectMany(p => p.Medias), m => Assert.EndsWith("-720p.mp4", m.File));
        }
    }
}

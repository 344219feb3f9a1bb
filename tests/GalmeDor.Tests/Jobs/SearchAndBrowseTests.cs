/*
 * Drives search and browsing through the device. The Search helper types a keyword into the home
 * search field, presses enter and waits for the result count; Titles then takes result titles from
 * the dump so they can be checked exactly. Tests change the fixture's Store, the shared display
 * metrics and an environment variable to bring about tablet layout, missing items and an
 * unreachable server. Dispose puts the metrics back to 1080 by 1920 at density 3, so a tablet test
 * does not carry over into the next test.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using AndroidHost;
using GalmeDor.Repositories.Base;
using GalmeDor.Tests.Services;
using Xunit;
using static GalmeDor.Tests.Services.DeviceSteps;
using Metrics = Android.Content.Res.Resources;

namespace GalmeDor.Tests.Jobs
{
    // Search (keyword, result tabs and paging, facets) and browsing collections, categories and cookbooks, driven
    // through the device from the start: the user owns a subscription (the billing stand-in) and signs in as jamie.
    public sealed class SearchAndBrowseTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly Device _device = new Device();

        private void Home() => _device.SignInSubscribed("#collection_card_text_title TextView \"Dinners\"");   // home, loaded

        /// <summary>
        /// The waited text has no plural ending, so it matches both forms; for example, found = 12
        /// matches "Found 12 results", and found = 1 matches "Found 1 result".
        /// </summary>
        private string Search(string keyword, int found)
        {
            _device.Send("type home_search_field " + keyword);
            return _device.Step("enter home_search_field search", $"Found {found} result");
        }

        [Fact]
        public void Search_FromHome_NothingFound_TryAnotherOnTheSearchPage_BackShowsEachSearch()
        {
            Home();
            var none = Search("zzzq", 0);
            // The dump escapes the quotes around the keyword, so the expected text has
            // backslash-quote.
            Assert.Contains("Found 0 results for \\\"zzzq\\\"", none);
            Assert.Contains("#tryAnotherSearchLinkRecipe TextView \"No results. Try another search\"", none);

            // The tabs are switched and switched back before leaving the page, so the later back
            // checks show that this adds no extra pages.
            _device.Step("tap ButtonCollection", "\"Collections\" checked");
            _device.Step("tap ButtonRecipe", "\"Recipes\" checked");
            _device.Step("tap tryAnotherSearchLinkRecipe", "#search_button");
            _device.Send("type search_field curry");
            var found = _device.Step("tap search_button", "Found 2 results for \\\"curry\\\"");
            Assert.Equal(new[] { "Vegan chickpea curry", "Thai green curry" }, Titles(found));

            Assert.Contains("#search_button", _device.Send("back"));   // one search page, however often the tabs were shown
            // A second back returns to the first search and its empty results.
            _device.Step("back", "Found 0 results for \\\"zzzq\\\"");
            Assert.Empty(_device.Errors);
        }

        [Fact]
        public void ResultTabs_ShowTheirCounts_AndShowMorePagesToTheLastWithoutRepeats()
        {
            Home();
            // Twelve recipe results, of which the first page shows 10.
            var first = Search("a", 12);
            Assert.Contains("Found 12 results for \\\"a\\\"", first);
            Assert.Equal(10, Titles(first).Length);
            Assert.Contains("#btnShowMoreResults Button \"Show more\"", first);

            // Each tab shows its own count: 6 collections and 3 member recipes.
            Assert.Contains("\"Curry night\"", _device.Step("tap ButtonCollection", "Found 6 results"));
            Assert.Contains("\"Grandma's shepherd's pie\"", _device.Step("tap ButtonMember", "Found 3 results"));

            _device.Step("tap ButtonRecipe", "\"Recipes\" checked");
            Assert.Contains("#btnShowMoreResults", _device.Send("screen"));   // no listener left from the tab's first showing hides the box
            var all = _device.Step("tap btnShowMoreResults", "\"Mushroom risotto\"");
            // Show more adds the last two: 12 titles, none repeated.
            Assert.Equal(12, Titles(all).Length);
            Assert.Equal(12, Titles(all).Distinct().Count());
            Assert.DoesNotContain("#btnShowMoreResults", all);
        }

        [Fact]
        public void Facets_OnPhone_TheDialogFiltersCountsAndResets()
        {
            Home();
            Assert.DoesNotContain("#facetElvTablet", Search("a", 12));   // a phone: no panel beside the results
            _device.Step("tap btnSearchFilter", "#labelSelectedFacetCountMobile TextView \"Filters (0 selected)\"");
            // Expands the first facet group; its option shows with a count of 7 and unchecked.
            _device.Step("tap facetElvMobile[0]", "\"Vegetarian  (7)\" unchecked");

            // Tapping the option applies the filter straight away.
            var filtered = _device.Step("tap facetElvMobile[1]/rdbItem", "Found 7 results");
            Assert.DoesNotContain("\ndialog", filtered);                 // applying closes the dialog
            Assert.Equal(7, Titles(filtered).Length);
            // Seven results fit on one page, so there is no show more button.
            Assert.DoesNotContain("#btnShowMoreResults", filtered);

            var dialog = _device.Step("tap btnSearchFilter", "\"Filters (1 selected)\"");
            Assert.Contains("#tvSelectedItem TextView \"1 selected\"", dialog);
            // Reset brings back all 12 results, and then the show more button.
            _device.Step("tap linkFacetResetMobile", "Found 12 results");
            _device.Step("screen", "#btnShowMoreResults");
        }

        [Fact]
        public void Facets_OnTablet_ThePanelBesideTheResultsFiltersAndResets()
        {
            // 2560 by 1600 pixels at density 2 is 1280 by 800 dp, which the app lays out with its
            // tablet views, as the checks below show.
            var metrics = Metrics.System.DisplayMetrics;
            (metrics.WidthPixels, metrics.HeightPixels, metrics.Density) = (2560, 1600, 2f);
            Home();
            Assert.Contains("#labelSelectedFacetCountTablet TextView \"Filters (0 selected)\"", Search("curry", 2));
            _device.Step("tap facetElvTablet[0]", "\"Gluten-free  (1)\" unchecked");

            // Filtering the curry search leaves only Thai green curry.
            var filtered = _device.Step("tap facetElvTablet[2]/rdbItem", "Found 1 result for \\\"curry\\\"");
            Assert.Equal(new[] { "Thai green curry" }, Titles(filtered));
            Assert.Contains("\"Filters (1 selected)\"", filtered);
            // Reset clears the selection and restores both curry results.
            Assert.Contains("\"Filters (0 selected)\"", _device.Step("tap linkFacetResetTablet", "Found 2 results"));
        }

        [Fact]
        public void Browse_AllCategoriesCategoryCollectionAndCookbook_OpenARecipeFromEach()
        {
            // Replaces the categories in the carousel document before sign-in, so home loads with
            // only category 302.
            _api.Store.Documents["carousel"]["categories"] = new JsonArray(new JsonObject { ["contentType"] = "category", ["clientId"] = 302 });
            _device.SignInSubscribed("#collection_card_text_title TextView \"Baking\"");   // home's one popular category; the categories screen lists all
            Assert.Contains("#toolbar_title TextView \"Categories\"", _device.Step("tap shop_all_categoriesLayout", "\"Vegetarian\""));
            _device.Step("tap all_categories_list[0]", "#category_description TextView \"Easy mid-week meals and weekend dinners.\"");
            // The category's second collection has 3 recipes.
            var collection = _device.Step("tap category_collections_list[1]", "#collection_recipe_count TextView \"3 Recipes\"");
            Assert.Contains("#collection_description TextView \"Our favourite curries, from mild to fiery.\"", collection);
            _device.Step("tap collection_recipes_list[0]", "#RecipeTitle TextView \"Vegan chickpea curry\"");

            _device.Send("back");   // the recipe's cook mode introduction
            // Step waits for the cookbooks tab after galmedor is tapped.
            _device.Step("tap galmedor", "#tabCookbooks");
            _device.Step("tap tabCookbooks", "#cookBooksList");
            _device.Step("tap cookBooksList[0]", "#cookbook_recipe_count TextView \"5 Recipes\"");
            _device.Step("tap cookbook_recipes_list[2]", "#RecipeTitle TextView \"Chilli con carne\"");
            Assert.Empty(_device.Errors);
        }

        [Fact]
        public void Errors_GoneCollectionOrCookbook_EmptyKeyword_UnreachableServer()
        {
            Home();
            _device.Step("tap popularCuisinesAllCategoriesOnHomePageRecyclerView[0]", "\"Curry night\"");
            // Collection 202 is removed while its link is on screen, so the tap asks for an item
            // the server no longer has.
            _api.Store.Lists.RemoveAll(l => l.Id == 202);
            _device.Step("tap category_collections_list[1]", "message \"Could not load this collection, please try again\"");

            _device.Step("tap galmedor", "#tabCookbooks");
            _device.Step("tap tabCookbooks", "#cookBooksList");
            // Cookbook 401 is removed the same way just before it is opened.
            _api.Store.Cookbooks.RemoveAll(c => c.Id == 401);
            _device.Step("tap cookBooksList[0]", "message \"Could not load this cookbook, please try again\"");

            _device.Send("tap search");
            // A keyword of only spaces.
            _device.Send("type search_field \"  \"");
            Assert.Contains("#search_button", _device.Send("tap search_button"));   // nothing to search for: stays
            // Points the API URL at port 1 on loopback, so the next search cannot reach the
            // server.
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, "http://127.0.0.1:1");
            _device.Send("type search_field curry");
            // The failed search shows the no-results view along with its message.
            Assert.Contains("#searchRecipeNoResults", _device.Step("tap search_button", "message \"Could not search, please try again"));
        }

        public void Dispose()
        {
            _device.Dispose();
            _api.Dispose();
            // Restores the phone metrics that the tablet test changes.
            var metrics = Metrics.System.DisplayMetrics;
            (metrics.WidthPixels, metrics.HeightPixels, metrics.Density) = (1080, 1920, 3f);
        }
    }
}

using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.BillingClient.Api;
using AndroidHost;
using GalmeDor.Repositories.Base;
using GalmeDor.Tests.Services;
using Xunit;
using Metrics = Android.Content.Res.Resources;

namespace GalmeDor.Tests.Jobs
{
    // Search (keyword, result tabs and paging, facets) and browsing collections, categories and cookbooks, driven
    // through the device from the start: the user owns a subscription (the billing stand-in) and signs in as jamie.
    public sealed class SearchAndBrowseTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly Device _device = new Device();

        private void Home()
        {
            BillingStandIn.AddPurchase("annual1", true);
            _device.Start();
            Send("tap btnlandingLogin", "#collection_card_text_title TextView \"Dinners\"");   // home, loaded
        }

        // Runs the command, then looks again until the screen shows what is expected (a step ends after 0.5 s without
        // work, so a slow answer shows a step later); returns that screen.
        private string Send(string command, string expected)
        {
            var screen = _device.Send(command);
            for (var i = 0; i < 10 && !screen.Contains(expected); i++)
                screen = _device.Send("screen");
            Assert.Contains(expected, screen);
            return screen;
        }

        private string Search(string keyword, int found)
        {
            _device.Send("type home_search_field " + keyword);
            return Send("enter home_search_field search", $"Found {found} result");
        }

        private static string[] Titles(string screen)
            => Regex.Matches(screen, "#recipe_title TextView \"([^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void Search_FromHome_NothingFound_TryAnotherOnTheSearchPage_BackShowsEachSearch()
        {
            Home();
            var none = Search("zzzq", 0);
            Assert.Contains("Found 0 results for \\\"zzzq\\\"", none);
            Assert.Contains("#tryAnotherSearchLinkRecipe TextView \"No results. Try another search\"", none);

            Send("tap ButtonCollection", "\"Collections\" checked");
            Send("tap ButtonRecipe", "\"Recipes\" checked");
            Send("tap tryAnotherSearchLinkRecipe", "#search_button");
            _device.Send("type search_field curry");
            var found = Send("tap search_button", "Found 2 results for \\\"curry\\\"");
            Assert.Equal(new[] { "Vegan chickpea curry", "Thai green curry" }, Titles(found));

            Assert.Contains("#search_button", _device.Send("back"));   // one search page, however often the tabs were shown
            Send("back", "Found 0 results for \\\"zzzq\\\"");
            Assert.Empty(_device.Errors);
        }

        [Fact]
        public void ResultTabs_ShowTheirCounts_AndShowMorePagesToTheLastWithoutRepeats()
        {
            Home();
            var first = Search("a", 12);
            Assert.Contains("Found 12 results for \\\"a\\\"", first);
            Assert.Equal(10, Titles(first).Length);
            Assert.Contains("#btnShowMoreResults Button \"Show more\"", first);

            Assert.Contains("\"Curry night\"", Send("tap ButtonCollection", "Found 6 results"));
            Assert.Contains("\"Grandma's shepherd's pie\"", Send("tap ButtonMember", "Found 3 results"));

            Send("tap ButtonRecipe", "\"Recipes\" checked");
            var all = Send("tap btnShowMoreResults", "\"Mushroom risotto\"");
            Assert.Equal(12, Titles(all).Length);
            Assert.Equal(12, Titles(all).Distinct().Count());
            Assert.DoesNotContain("#btnShowMoreResults", all);
        }

        [Fact]
        public void Facets_OnPhone_TheDialogFiltersCountsAndResets()
        {
            Home();
            Assert.DoesNotContain("#facetElvTablet", Search("a", 12));   // a phone: no panel beside the results
            Send("tap btnSearchFilter", "#labelSelectedFacetCountMobile TextView \"Filters (0 selected)\"");
            Send("tap facetElvMobile[0]", "\"Vegetarian  (7)\" unchecked");

            var filtered = Send("tap facetElvMobile[1]/rdbItem", "Found 7 results");
            Assert.DoesNotContain("\ndialog", filtered);                 // applying closes the dialog
            Assert.Equal(7, Titles(filtered).Length);
            Assert.DoesNotContain("#btnShowMoreResults", filtered);

            var dialog = Send("tap btnSearchFilter", "\"Filters (1 selected)\"");
            Assert.Contains("#tvSelectedItem TextView \"1 selected\"", dialog);
            Send("tap linkFacetResetMobile", "Found 12 results");
            Send("screen", "#btnShowMoreResults");
        }

        [Fact]
        public void Facets_OnTablet_ThePanelBesideTheResultsFiltersAndResets()
        {
            var metrics = Metrics.System.DisplayMetrics;
            (metrics.WidthPixels, metrics.HeightPixels, metrics.Density) = (2560, 1600, 2f);
            Home();
            Assert.Contains("#labelSelectedFacetCountTablet TextView \"Filters (0 selected)\"", Search("curry", 2));
            Send("tap facetElvTablet[0]", "\"Gluten-free  (1)\" unchecked");

            var filtered = Send("tap facetElvTablet[2]/rdbItem", "Found 1 result for \\\"curry\\\"");
            Assert.Equal(new[] { "Thai green curry" }, Titles(filtered));
            Assert.Contains("\"Filters (1 selected)\"", filtered);
            Assert.Contains("\"Filters (0 selected)\"", Send("tap linkFacetResetTablet", "Found 2 results"));
        }

        [Fact]
        public void Browse_AllCategoriesCategoryCollectionAndCookbook_OpenARecipeFromEach()
        {
            Home();
            Assert.Contains("#toolbar_title TextView \"Categories\"", Send("tap shop_all_categoriesLayout", "\"Vegetarian\""));
            Send("tap all_categories_list[0]", "#category_description TextView \"Easy mid-week meals and weekend dinners.\"");
            var collection = Send("tap category_collections_list[1]", "#collection_recipe_count TextView \"3 Recipes\"");
            Assert.Contains("#collection_description TextView \"Our favourite curries, from mild to fiery.\"", collection);
            Send("tap collection_recipes_list[0]", "#RecipeTitle TextView \"Vegan chickpea curry\"");

            _device.Send("back");   // the recipe's cook mode introduction
            Send("tap galmedor", "#tabCookbooks");
            Send("tap tabCookbooks", "#cookBooksList");
            Send("tap cookBooksList[0]", "#cookbook_recipe_count TextView \"5 Recipes\"");
            Send("tap cookbook_recipes_list[2]", "#RecipeTitle TextView \"Chilli con carne\"");
            Assert.Empty(_device.Errors);
        }

        [Fact]
        public void Errors_GoneCollectionOrCookbook_EmptyKeyword_UnreachableServer()
        {
            Home();
            Send("tap popularCuisinesAllCategoriesOnHomePageRecyclerView[0]", "\"Curry night\"");
            _api.Store.Lists.RemoveAll(l => l.Id == 202);
            Send("tap category_collections_list[1]", "message \"Could not load this collection, please try again\"");

            Send("tap galmedor", "#tabCookbooks");
            Send("tap tabCookbooks", "#cookBooksList");
            _api.Store.Cookbooks.RemoveAll(c => c.Id == 401);
            Send("tap cookBooksList[0]", "message \"Could not load this cookbook, please try again\"");

            _device.Send("tap search");
            _device.Send("type search_field \"  \"");
            Assert.Contains("#search_button", _device.Send("tap search_button"));   // nothing to search for: stays
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, "http://127.0.0.1:1");
            _device.Send("type search_field curry");
            Assert.Contains("#searchRecipeNoResults", Send("tap search_button", "message \"Could not search, please try again"));
        }

        public void Dispose()
        {
            _device.Dispose();
            _api.Dispose();
            BillingStandIn.Reset();
            var metrics = Metrics.System.DisplayMetrics;
            (metrics.WidthPixels, metrics.HeightPixels, metrics.Density) = (1080, 1920, 3f);
        }
    }
}

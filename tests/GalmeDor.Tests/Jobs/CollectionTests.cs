using System;
using System.Linq;
using Android.BillingClient.Api;
using AndroidHost;
using GalmeDor.Droid.Activities;
using GalmeDor.Repositories.Base;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    // Saving recipes into collections, My GalmeDor, one of my collections and the offline sync, driven through the device
    // as jamie with a subscription bought through the billing stand-in.
    public sealed class CollectionTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly Device _device = new Device { IdleMillis = 200 };

        public void Dispose()
        {
            _device.Dispose();
            BillingStandIn.Reset();
            _api.Dispose();
        }

        // From the app's start: sign in from the landing page; the purchase lets the app go on to home.
        private void StartSignedIn()
        {
            BillingStandIn.AddPurchase("annual1", true);
            _device.Start();
            Step("tap btnlandingLogin", "#recipe_title TextView \"Spaghetti carbonara\"");
            Assert.True(Eventually(() => !_device.Screen.Contains("\nloading \"")), "home did not finish loading");
        }

        // Runs the command, then looks again until the screen shows the text (a few seconds at most); returns the screen.
        private string Step(string command, string expected = null)
        {
            var screen = _device.Send(command);
            for (var i = 0; i < 25 && expected != null && !screen.Contains(expected); i++)
                screen = _device.Send("screen");
            return screen;
        }

        // Lets the app run (ten seconds at most) until the condition holds, as for what it sends to the server in the background.
        private bool Eventually(Func<bool> condition)
        {
            for (var i = 0; i < 50 && !condition(); i++)
                _device.Send("screen");
            return condition();
        }

        // Pull to refresh on home: the app's full sync of saved recipes and collections, up and down.
        private void FullSync()
        {
            var last = MainActivity.AppShell.LastFullSyncTime;
            _device.Send("refresh home_search_field");
            Assert.True(Eventually(() => MainActivity.AppShell.LastFullSyncTime != last), "the full sync did not finish");
        }

        private string[] ServerSaved() => _api.Store.SavedItems.Select(s => s.ClientId).OrderBy(id => id).ToArray();

        private string[] ServerCollectionRecipes(string title) =>
            _api.Store.Connections.Where(c => c.CollectionId == _api.Store.Collections.Single(x => x.Title == title).Id)
                .Select(c => _api.Store.SavedItems.Single(s => s.Id == c.SavedItemId).ClientId).OrderBy(id => id).ToArray();

        [Fact]
        public void SaveRecipe_AddsItToACollectionCreatedInTheDialog()
        {
            StartSignedIn();
            Step("tap shop_popularCuisine_recyclerView[0]", "#RecipeTitle TextView \"Spaghetti carbonara\"");
            Step("tap btnOk");   // the cook mode note shown with the first recipe

            var screen = Step("tap btnSaveRecipeIcon", "#addCollectionField");
            Assert.Contains("#btnSaveRecipeText TextView \"Saved\"", screen);
            Step("type addCollectionField Weeknight");
            screen = Step("enter addCollectionField", "\"Added\"");

            Assert.Contains("#collection_card_text_title TextView \"Weeknight\"", screen);
            Assert.Contains("#collection_card_recipe_count TextView \"1 Recipe\"", screen);
            Assert.True(Eventually(() => _api.Store.Connections.Count == 1));
            Assert.Equal(new[] { "101" }, ServerCollectionRecipes("Weeknight"));
        }

        [Fact]
        public void MyGalmeDor_SavedRecipes_FilterSortShareAndRemove()
        {
            _api.AddCollection("jamie", "Sunday", 101);
            _api.AddSavedItem("jamie", 102);
            _api.AddSavedItem("jamie", 103);
            StartSignedIn();
            FullSync();

            Step("tap galmedor");
            var screen = Step("tap tabRecipes", "Classic Victoria sponge");   // the page opens on the tab last shown
            Assert.Equal(new[] { "Classic Victoria sponge", "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(screen));   // recently saved first
            Step("type savedRecipesList[0]/searchKeywords curry");
            Assert.Equal(new[] { "Vegan chickpea curry" }, Titles(Step("enter savedRecipesList[0]/searchKeywords search")));
            Step("tap savedRecipesList[0]/searchKeywordsClear");
            screen = Step("tap savedRecipesList[0]/sortOrder[2]");
            Assert.Equal(new[] { "Classic Victoria sponge", "Spaghetti carbonara", "Vegan chickpea curry" }, Titles(screen));   // name A-Z

            Step("tap savedRecipesList[2]/recipe_card_menu_button");
            Assert.Contains("intent: SEND text/plain SUBJECT=\"Spaghetti carbonara\" TEXT=\"https://www.recipes.example/recipes/spaghetti-carbonara\"",
                Step("tap \"Share recipe\""));
            Step("tap savedRecipesList[2]/recipe_card_menu_button");
            Step("tap \"Remove recipe\"");
            screen = Step("tap btnRemove", "toast");
            Assert.Contains("toast \"Recipe removed from GalmeDor\"", screen);
            Assert.Equal(new[] { "Classic Victoria sponge", "Vegan chickpea curry" }, Titles(screen));
            Assert.True(Eventually(() => ServerSaved().SequenceEqual(new[] { "102", "103" })));
            Assert.Contains("#collection_card_recipe_count TextView \"No recipes\"", Step("tap tabCollections", "Sunday"));   // nor in its collection
        }

        [Fact]
        public void MyGalmeDor_Collections_ShareCreateRenameDelete_AndCookbooks()
        {
            var sunday = _api.AddCollection("jamie", "Sunday", 101);
            StartSignedIn();
            FullSync();
            Step("tap galmedor");

            Assert.Equal(new[] { "Sunday" }, Titles(Step("tap tabCollections", "Sunday")));
            Step("tap userCollectionsList[1]/collection_card_menu_button");
            Assert.Contains($"intent: SEND text/plain SUBJECT=\"Sunday\" TEXT=\"https://www.recipes.example/user/10000001/collections/{sunday.VanityRef}\"",
                Step("tap \"Share collection\""));

            Step("tap btnCreateNewCollection");
            Step("type createCollectionField Baking");
            Assert.Equal(new[] { "Baking", "Sunday" }, Titles(Step("tap btnSave", "Baking")));
            Step("tap userCollectionsList[1]/collection_card_menu_button");
            Step("tap \"Rename collection\"");
            Step("type renameCollectionField Cakes");
            Assert.Equal(new[] { "Cakes", "Sunday" }, Titles(Step("tap btnSave", "Cakes")));
            Step("tap userCollectionsList[2]/collection_card_menu_button");
            Step("tap \"Delete collection\"");
            Assert.Equal(new[] { "Cakes" }, Titles(Step("tap btnRemove", "toast")));
            Assert.True(Eventually(() => _api.Store.Collections.Select(c => c.Title).SequenceEqual(new[] { "Cakes" })));

            var screen = Step("tap tabCookbooks", "Weeknight cookbook");
            Assert.Equal(new[] { "Weeknight cookbook", "Baking cookbook", "Vegetarian cookbook" }, Titles(screen));
            screen = Step("tap cookBooksList[1]", "#cookbook_name TextView \"Baking cookbook\"");
            Assert.Contains("#cookbook_recipe_count TextView \"3 Recipes\"", screen);
        }

        [Fact]
        public void MyCollection_ShowsItsRecipes_AddsOneToAnother_RemovesOne_AndShares()
        {
            var weeknight = _api.AddCollection("jamie", "Weeknight", 101, 102);
            _api.AddCollection("jamie", "Baking");
            StartSignedIn();
            FullSync();
            Step("tap galmedor");
            Step("tap tabCollections", "Weeknight");

            var screen = Step("tap userCollectionsList[2]", "#TotalRecipeUserCollection");
            Assert.Contains("#toolbar_title TextView \"Weeknight\"", screen);
            Assert.Contains("#TotalRecipeUserCollection TextView \"2 Recipes\"", screen);
            Assert.Equal(new[] { "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(screen));
            Assert.Contains($"TEXT=\"https://www.recipes.example/user/10000001/collections/{weeknight.VanityRef}\"", Step("tap toolbar_share"));

            Step("tap recipeListUserCollection[1]/recipe_card_menu_button_user_collection");
            Step("tap \"Add to another collection\"", "#lstCollections");
            Step("tap lstCollections[0]");
            Step("tap btnCancel");
            Step("tap recipeListUserCollection[1]/recipe_card_menu_button_user_collection");
            Step("tap \"Remove from collection\"");
            screen = Step("tap btnRemove", "toast");
            Assert.Contains("#TotalRecipeUserCollection TextView \"1 Recipe\"", screen);
            Assert.Equal(new[] { "Spaghetti carbonara" }, Titles(screen));
            Assert.True(Eventually(() => ServerCollectionRecipes("Weeknight").SequenceEqual(new[] { "101" })
                && ServerCollectionRecipes("Baking").SequenceEqual(new[] { "102" })));
        }

        [Fact]
        public void OfflineChanges_AreKeptAndUploaded_ServerChangesComeDown_AndSavedRecipesReadOffline()
        {
            var sunday = _api.AddCollection("jamie", "Sunday", 101);
            StartSignedIn();
            FullSync();   // also keeps a copy of each saved recipe for reading offline
            Step("tap shop_popularCuisine_recyclerView[1]", "#RecipeTitle TextView \"Vegan chickpea curry\"");
            Step("tap btnOk");
            var online = Environment.GetEnvironmentVariable(ApiRepository.ApiUrlVariable);
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, "http://127.0.0.1:1");   // the servers are out of reach

            Step("tap btnSaveRecipeIcon", "#addCollectionField");
            Step("type addCollectionField Offline");
            Step("enter addCollectionField", "\"Added\"");
            Step("tap btnCancel");
            Step("tap galmedor");
            Assert.Equal(new[] { "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(Step("tap tabRecipes", "Vegan chickpea curry")));
            var screen = Step("tap savedRecipesList[2]", "STEP ONE");
            Assert.Contains("#RecipeTitle TextView \"Spaghetti carbonara\"", screen);
            Assert.Contains("Cook the spaghetti in salted boiling water until al dente.", screen);
            Assert.Equal(new[] { "101" }, ServerSaved());
            Assert.Equal(new[] { "Sunday" }, _api.Store.Collections.Select(c => c.Title));

            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, online);
            _api.AddSavedItem("jamie", 103);   // meanwhile on another device
            (sunday.Title, sunday.Updated) = ("Sunday lunch", DateTime.UtcNow);
            Step("tap home", "#home_search_field");
            FullSync();

            Assert.Equal(new[] { "101", "102", "103" }, ServerSaved());
            Assert.Equal(new[] { "102" }, ServerCollectionRecipes("Offline"));
            Step("tap galmedor");
            Assert.Equal(new[] { "Classic Victoria sponge", "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(Step("tap tabRecipes", "Classic Victoria sponge")));
            Assert.Equal(new[] { "Offline", "Sunday lunch" }, Titles(Step("tap tabCollections", "Sunday")));
        }

        [Fact]
        public void BlankCollectionNames_AreRefused_InTheSaveNewAndRenameDialogs()
        {
            _api.AddCollection("jamie", "Sunday", 101);
            StartSignedIn();
            FullSync();
            Step("tap galmedor");
            Step("tap tabRecipes", "Spaghetti carbonara");

            Step("tap savedRecipesList[1]/recipe_card_menu_button");
            Step("tap \"Add to collection\"", "#lstCollections");
            Step("type addCollectionField \"   \"");
            Assert.Equal(new[] { "Sunday" }, Titles(Step("enter addCollectionField").Split("dialog\n")[1]));
            Step("tap btnCancel");

            Step("tap tabCollections", "Sunday");
            Step("tap btnCreateNewCollection");
            Step("type createCollectionField \"  \"");
            Assert.Contains("#createCollectionField", Step("tap btnSave"));   // the dialog stays open
            Step("tap btnCancel");
            Step("tap userCollectionsList[1]/collection_card_menu_button");
            Step("tap \"Rename collection\"");
            Step("type renameCollectionField \"\"");
            Assert.Contains("#renameCollectionField", Step("tap btnSave"));
            Step("tap btnCancel");

            Assert.Equal(new[] { "Sunday" }, Titles(Step("screen")));
            Assert.Equal(new[] { "Sunday" }, _api.Store.Collections.Select(c => c.Title));
        }

        [Fact]
        public void MaintenanceSwitches_StopSavingAndCollectionChanges()
        {
            var maintenance = _api.Store.Documents["maintenance"];
            maintenance["IgnoreMaintenanceMode"] = false;
            foreach (var name in new[] { "DisableSaveRecipe", "DisableNewCollection", "DisableRenameCollection", "DisableDeleteCollection" })
                maintenance[name] = true;
            _api.AddCollection("jamie", "Sunday");
            StartSignedIn();
            FullSync();

            Step("tap shop_popularCuisine_recyclerView[1]", "#RecipeTitle TextView \"Vegan chickpea curry\"");
            Step("tap btnOk");
            var screen = Step("tap btnSaveRecipeIcon");
            Assert.Contains("#tvDialogMessage", screen);
            Assert.DoesNotContain("#addCollectionField", screen);
            Step("tap imgDialogCancel");
            Step("tap galmedor");
            Step("tap tabCollections", "Sunday");
            Assert.Contains("#tvDialogMessage", Step("tap btnCreateNewCollection"));
            Step("tap imgDialogCancel");
            Assert.Contains("popup [Share collection] [Rename collection enabled=false] [Delete collection enabled=false]",
                Step("tap userCollectionsList[1]/collection_card_menu_button"));
            Assert.Empty(_api.Store.SavedItems);
        }

        // The recipe or collection titles the screen lists, in order.
        private static string[] Titles(string screen) =>
            System.Text.RegularExpressions.Regex.Matches(screen, "#(?:recipe_title|collection_card_text_title) TextView \"([^\"]*)\"")
                .Select(m => m.Groups[1].Value).ToArray();
    }
}

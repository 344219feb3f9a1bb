/*
 * Checks saving recipes and managing collections end to end. Each test seeds the ApiFixture's
 * store with jamie's saved items and collections, signs in, runs the app's full sync, then drives
 * the screens through the device. It compares the titles on screen with the store's saved items,
 * collections and connections. On the server a collection's recipes are its connections, each
 * joining a collection id to a saved item whose client id is the recipe's id. The offline test
 * points the API URL variable at an unreachable address and back; the maintenance test sets the
 * maintenance switches before the app starts.
 */
using System;
using System.Linq;
using AndroidHost;
using GalmeDor.Droid.Activities;
using GalmeDor.Repositories.Base;
using GalmeDor.Tests.Services;
using Xunit;
using static GalmeDor.Tests.Services.DeviceSteps;

namespace GalmeDor.Tests.Jobs
{
    // Saving recipes into collections, My GalmeDor, one of my collections and the offline sync, driven through the device
    // as jamie with a subscription bought through the billing stand-in.
    public sealed class CollectionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds the class anew for each test, so each test has its own fixture and device;
        /// Dispose ends the device before the fixture it talks to.
        /// </summary>
        private readonly ApiFixture _api = new ApiFixture();
        private readonly Device _device = new Device { IdleMillis = 200 };

        public void Dispose()
        {
            _device.Dispose();
            _api.Dispose();
        }

        // From the app's start: sign in from the landing page; the purchase lets the app go on to home.
        private void StartSignedIn()
        {
            // Sign-in waits for the first home recipe, then the check waits until no loading line
            // is left on the screen.
            _device.SignInSubscribed("#recipe_title TextView \"Spaghetti carbonara\"");
            Assert.True(_device.Eventually(() => !_device.Screen.Contains("\nloading \"")), "home did not finish loading");
        }

        // Pull to refresh on home: the app's full sync of saved recipes and collections, up and down.
        private void FullSync()
        {
            // The sync's end shows only as a new LastFullSyncTime, so the time before the pull is
            // kept to compare with.
            var last = MainActivity.AppShell.LastFullSyncTime;
            _device.Send("refresh home_search_field");
            Assert.True(_device.Eventually(() => MainActivity.AppShell.LastFullSyncTime != last), "the full sync did not finish");
        }

        /// <summary>
        /// The client ids are sorted, so comparisons do not depend on the store's order.
        /// </summary>
        private string[] ServerSaved() => _api.Store.SavedItems.Select(s => s.ClientId).OrderBy(id => id).ToArray();

        /// <summary>
        /// Single throws unless exactly one collection has the title; its connections lead to saved
        /// items and their client ids, sorted.
        /// </summary>
        private string[] ServerCollectionRecipes(string title) =>
            _api.Store.Connections.Where(c => c.CollectionId == _api.Store.Collections.Single(x => x.Title == title).Id)
                .Select(c => _api.Store.SavedItems.Single(s => s.Id == c.SavedItemId).ClientId).OrderBy(id => id).ToArray();

        [Fact]
        public void SaveRecipe_AddsItToACollectionCreatedInTheDialog()
        {
            StartSignedIn();
            // Popular recipe 0 is 101, Spaghetti carbonara.
            _device.Step("tap shop_popularCuisine_recyclerView[0]", "#RecipeTitle TextView \"Spaghetti carbonara\"");
            _device.Send("tap btnOk");   // the cook mode note shown with the first recipe

            // Saving marks the recipe Saved and opens the add-to-collection dialog at once.
            var screen = _device.Step("tap btnSaveRecipeIcon", "#addCollectionField");
            Assert.Contains("#btnSaveRecipeText TextView \"Saved\"", screen);
            _device.Send("type addCollectionField Weeknight");
            // Entering a new name creates the collection with this recipe in it.
            screen = _device.Step("enter addCollectionField", "\"Added\"");

            Assert.Contains("#collection_card_text_title TextView \"Weeknight\"", screen);
            Assert.Contains("#collection_card_recipe_count TextView \"1 Recipe\"", screen);
            // The upload is awaited: one connection, from Weeknight to recipe 101.
            Assert.True(_device.Eventually(() => _api.Store.Connections.Count == 1));
            Assert.Equal(new[] { "101" }, ServerCollectionRecipes("Weeknight"));
        }

        [Fact]
        public void MyGalmeDor_SavedRecipes_FilterSortShareAndRemove()
        {
            // 101 is in Sunday, while 102 and 103 are saved on their own; by title, 101 is
            // Spaghetti carbonara, 102 Vegan chickpea curry and 103 Classic Victoria sponge.
            _api.AddCollection("jamie", "Sunday", 101);
            _api.AddSavedItem("jamie", 102);
            _api.AddSavedItem("jamie", 103);
            StartSignedIn();
            FullSync();

            _device.Send("tap galmedor");
            var screen = _device.Step("tap tabRecipes", "Classic Victoria sponge");   // the page opens on the tab last shown
            Assert.Equal(new[] { "Classic Victoria sponge", "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(screen));   // recently saved first
            // Entry 0 of savedRecipesList holds the search and sort controls; the keyword search
            // narrows the list to the one curry.
            _device.Send("type savedRecipesList[0]/searchKeywords curry");
            Assert.Equal(new[] { "Vegan chickpea curry" }, Titles(_device.Send("enter savedRecipesList[0]/searchKeywords")));
            _device.Send("tap savedRecipesList[0]/searchKeywordsClear");
            Assert.Equal(new[] { "Spaghetti carbonara", "Vegan chickpea curry", "Classic Victoria sponge" }, Titles(_device.Send("tap savedRecipesList[0]/sortOrder[1]")));   // oldest saved first
            Assert.Equal(new[] { "Vegan chickpea curry", "Spaghetti carbonara", "Classic Victoria sponge" }, Titles(_device.Send("tap savedRecipesList[0]/sortOrder[3]")));   // name Z-A
            screen = _device.Send("tap savedRecipesList[0]/sortOrder[2]");
            Assert.Equal(new[] { "Classic Victoria sponge", "Spaghetti carbonara", "Vegan chickpea curry" }, Titles(screen));   // name A-Z

            // After the A-Z sort, entry 1 is Classic Victoria sponge and entry 2 is Spaghetti
            // carbonara, the recipe shared and then removed.
            _device.Send("tap savedRecipesList[2]/recipe_card_menu_button");
            Assert.Contains("intent: SEND text/plain SUBJECT=\"Spaghetti carbonara\" TEXT=\"https://www.recipes.example/recipes/spaghetti-carbonara\"",
                _device.Send("tap \"Share recipe\""));
            _device.Send("tap savedRecipesList[2]/recipe_card_menu_button");
            _device.Send("tap \"Remove recipe\"");
            screen = _device.Step("tap btnRemove", "toast");
            Assert.Contains("toast \"Recipe removed from GalmeDor\"", screen);
            Assert.Equal(new[] { "Classic Victoria sponge", "Vegan chickpea curry" }, Titles(screen));
            // Removal reaches the store, leaving 102 and 103.
            Assert.True(_device.Eventually(() => ServerSaved().SequenceEqual(new[] { "102", "103" })));
            Assert.Contains("#collection_card_recipe_count TextView \"No recipes\"", _device.Step("tap tabCollections", "Sunday"));   // nor in its collection
        }

        [Fact]
        public void MyGalmeDor_Collections_ShareCreateRenameDelete_AndCookbooks()
        {
            // The shared link ends with this collection's VanityRef from the store.
            var sunday = _api.AddCollection("jamie", "Sunday", 101);
            StartSignedIn();
            FullSync();
            _device.Send("tap galmedor");

            Assert.Equal(new[] { "Sunday" }, Titles(_device.Step("tap tabCollections", "Sunday")));
            // In userCollectionsList the collections start at entry 1, so entry 1 is Sunday here.
            _device.Send("tap userCollectionsList[1]/collection_card_menu_button");
            Assert.Contains($"intent: SEND text/plain SUBJECT=\"Sunday\" TEXT=\"https://www.recipes.example/user/10000001/collections/{sunday.VanityRef}\"",
                _device.Send("tap \"Share collection\""));

            _device.Send("tap btnCreateNewCollection");
            _device.Send("type createCollectionField \" Baking \"");   // saved trimmed
            // The new collection is listed first, ahead of Sunday.
            Assert.Equal(new[] { "Baking", "Sunday" }, Titles(_device.Step("tap btnSave", "Baking")));
            // Entry 1 is now Baking, renamed to Cakes; entry 2 is Sunday, deleted next.
            _device.Send("tap userCollectionsList[1]/collection_card_menu_button");
            _device.Send("tap \"Rename collection\"");
            _device.Send("type renameCollectionField Cakes");
            Assert.Equal(new[] { "Cakes", "Sunday" }, Titles(_device.Step("tap btnSave", "Cakes")));
            _device.Send("tap userCollectionsList[2]/collection_card_menu_button");
            _device.Send("tap \"Delete collection\"");
            Assert.Equal(new[] { "Cakes" }, Titles(_device.Step("tap btnRemove", "toast")));
            // The deletion reaches the store as well, leaving only Cakes.
            Assert.True(_device.Eventually(() => _api.Store.Collections.Select(c => c.Title).SequenceEqual(new[] { "Cakes" })));

            // The cookbooks tab lists three cookbooks.
            var screen = _device.Step("tap tabCookbooks", "Weeknight cookbook");
            Assert.Equal(new[] { "Weeknight cookbook", "Baking cookbook", "Vegetarian cookbook" }, Titles(screen));
            // cookBooksList counts from 0, so entry 1 is the Baking cookbook.
            screen = _device.Step("tap cookBooksList[1]", "#cookbook_name TextView \"Baking cookbook\"");
            Assert.Contains("#cookbook_recipe_count TextView \"3 Recipes\"", screen);
        }

        [Fact]
        public void MyCollection_ShowsItsRecipes_AddsOneToAnother_RemovesOne_AndShares()
        {
            // Weeknight holds 101 and 102 and Baking none; Baking is listed at entry 1, so
            // Weeknight is entry 2.
            var weeknight = _api.AddCollection("jamie", "Weeknight", 101, 102);
            _api.AddCollection("jamie", "Baking");
            StartSignedIn();
            FullSync();
            _device.Send("tap galmedor");
            _device.Step("tap tabCollections", "Weeknight");

            var screen = _device.Step("tap userCollectionsList[2]", "#TotalRecipeUserCollection");
            Assert.Contains("#toolbar_title TextView \"Weeknight\"", screen);
            Assert.Contains("#TotalRecipeUserCollection TextView \"2 Recipes\"", screen);
            Assert.Equal(new[] { "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(screen));
            Assert.Contains($"TEXT=\"https://www.recipes.example/user/10000001/collections/{weeknight.VanityRef}\"", _device.Send("tap toolbar_share"));

            // Entry 1 of the collection is the curry, 102; lstCollections entry 0 is Baking, so
            // the curry goes there and btnCancel closes the dialog.
            _device.Send("tap recipeListUserCollection[1]/recipe_card_menu_button_user_collection");
            _device.Step("tap \"Add to another collection\"", "#lstCollections");
            _device.Send("tap lstCollections[0]");
            _device.Send("tap btnCancel");
            _device.Send("tap recipeListUserCollection[1]/recipe_card_menu_button_user_collection");
            // Removing it from Weeknight keeps it saved and in Baking.
            _device.Send("tap \"Remove from collection\"");
            _device.Step("tap btnRemove", "toast");
            // No command is sent here; the step only waits until the count drops to one.
            screen = _device.Step(null, "#TotalRecipeUserCollection TextView \"1 Recipe\"");
            Assert.Equal(new[] { "Spaghetti carbonara" }, Titles(screen));
            Assert.True(_device.Eventually(() => ServerCollectionRecipes("Weeknight").SequenceEqual(new[] { "101" })
                && ServerCollectionRecipes("Baking").SequenceEqual(new[] { "102" })));
            Assert.Contains("102", ServerSaved());   // still saved
        }

        [Fact]
        public void OfflineChanges_AreKeptAndUploaded_ServerChangesComeDown_AndSavedRecipesReadOffline()
        {
            var sunday = _api.AddCollection("jamie", "Sunday", 101);
            StartSignedIn();
            FullSync();   // also keeps a copy of each saved recipe for reading offline
            // The curry, 102, is opened while online and saved only after the servers go out of
            // reach.
            _device.Step("tap shop_popularCuisine_recyclerView[1]", "#RecipeTitle TextView \"Vegan chickpea curry\"");
            _device.Send("tap btnOk");
            // The variable is process-wide, so its online value is kept and restored below.
            var online = Environment.GetEnvironmentVariable(ApiRepository.ApiUrlVariable);
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, "http://127.0.0.1:1");   // the servers are out of reach

            _device.Step("tap btnSaveRecipeIcon", "#addCollectionField");
            _device.Send("type addCollectionField Offline");
            // The save and the new Offline collection stay on the device for now.
            _device.Step("enter addCollectionField", "\"Added\"");
            _device.Send("tap btnCancel");
            _device.Send("tap galmedor");
            Assert.Equal(new[] { "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(_device.Step("tap tabRecipes", "Vegan chickpea curry")));
            // Saved entry 2 is Spaghetti carbonara; it opens with its method from the copy kept by
            // the first sync.
            var screen = _device.Step("tap savedRecipesList[2]", "STEP ONE");
            Assert.Contains("#RecipeTitle TextView \"Spaghetti carbonara\"", screen);
            Assert.Contains("Cook the spaghetti in salted boiling water until al dente.", screen);
            // Nothing reached the server while it was out of reach.
            Assert.Equal(new[] { "101" }, ServerSaved());
            Assert.Equal(new[] { "Sunday" }, _api.Store.Collections.Select(c => c.Title));

            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, online);
            _api.AddSavedItem("jamie", 103);   // meanwhile on another device
            (sunday.Title, sunday.Updated) = ("Sunday lunch", DateTime.UtcNow);
            _device.Step("tap home", "#home_search_field");
            FullSync();

            // The sync uploads 102 and the Offline collection, and brings down 103 and the renamed
            // Sunday.
            Assert.Equal(new[] { "101", "102", "103" }, ServerSaved());
            Assert.Equal(new[] { "102" }, ServerCollectionRecipes("Offline"));
            _device.Send("tap galmedor");
            Assert.Equal(new[] { "Classic Victoria sponge", "Vegan chickpea curry", "Spaghetti carbonara" }, Titles(_device.Step("tap tabRecipes", "Classic Victoria sponge")));
            Assert.Equal(new[] { "Offline", "Sunday lunch" }, Titles(_device.Step("tap tabCollections", "Sunday")));
        }

        [Fact]
        public void BlankCollectionNames_AreRefused_InTheSaveNewAndRenameDialogs()
        {
            _api.AddCollection("jamie", "Sunday", 101);
            StartSignedIn();
            FullSync();
            _device.Send("tap galmedor");
            _device.Step("tap tabRecipes", "Spaghetti carbonara");

            _device.Send("tap savedRecipesList[1]/recipe_card_menu_button");
            _device.Step("tap \"Add to collection\"", "#lstCollections");
            // A name of only spaces must not create a collection.
            _device.Send("type addCollectionField \"   \"");
            // The text after the dialog marker is the dialog's list, which still holds only
            // Sunday.
            Assert.Equal(new[] { "Sunday" }, Titles(_device.Send("enter addCollectionField").Split("dialog\n")[1]));
            _device.Send("tap btnCancel");

            _device.Step("tap tabCollections", "Sunday");
            _device.Send("tap btnCreateNewCollection");
            _device.Send("type createCollectionField \"  \"");
            Assert.Contains("#createCollectionField", _device.Send("tap btnSave"));   // the dialog stays open
            _device.Send("tap btnCancel");
            _device.Send("tap userCollectionsList[1]/collection_card_menu_button");
            _device.Send("tap \"Rename collection\"");
            _device.Send("type renameCollectionField \"\"");
            Assert.Contains("#renameCollectionField", _device.Send("tap btnSave"));
            _device.Send("tap btnCancel");

            // Neither the screen nor the store gained or renamed a collection.
            Assert.Equal(new[] { "Sunday" }, Titles(_device.Send("screen")));
            Assert.Equal(new[] { "Sunday" }, _api.Store.Collections.Select(c => c.Title));
        }

        [Fact]
        public void MaintenanceSwitches_StopSavingAndCollectionChanges()
        {
            var maintenance = _api.Store.Documents["maintenance"];
            maintenance["IgnoreMaintenanceMode"] = false;
            foreach (var name in new[] { "DisableSaveRecipe", "DisableNewCollection", "DisableRenameCollection", "DisableDeleteCollection" })
                maintenance[name] = true;
            // Sunday is created empty, only so that a collection card exists for its menu.
            _api.AddCollection("jamie", "Sunday");
            StartSignedIn();
            FullSync();

            _device.Step("tap shop_popularCuisine_recyclerView[1]", "#RecipeTitle TextView \"Vegan chickpea curry\"");
            _device.Send("tap btnOk");
            // With saving switched off, the save button opens the maintenance dialog instead of
            // the add-to-collection dialog.
            var screen = _device.Send("tap btnSaveRecipeIcon");
            Assert.Contains("#tvDialogMessage", screen);
            Assert.DoesNotContain("#addCollectionField", screen);
            _device.Send("tap imgDialogCancel");
            _device.Send("tap galmedor");
            _device.Step("tap tabCollections", "Sunday");
            // Creating a collection is blocked the same way.
            Assert.Contains("#tvDialogMessage", _device.Send("tap btnCreateNewCollection"));
            _device.Send("tap imgDialogCancel");
            // The collection menu keeps Share enabled but disables Rename and Delete.
            Assert.Contains("popup [Share collection] [Rename collection enabled=false] [Delete collection enabled=false]",
                _device.Send("tap userCollectionsList[1]/collection_card_menu_button"));
            // Nothing was saved on the server.
            Assert.Empty(_api.Store.SavedItems);
        }
    }
}

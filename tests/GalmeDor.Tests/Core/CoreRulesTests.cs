/*
 * Checks the app's data rules without a device. JSON from the content API is read into the
 * NewModels DTOs and mapped into recipe details, cookbooks, collections and categories, and a
 * saved recipe copy is read back through the model's JSON converters. The older DTOs read a single
 * object as a list of one, and the entry field view model validates as its value changes. Each
 * test only deserializes with Newtonsoft.Json, calls the mappers or sets values, and asserts on
 * the result.
 */
using System.Linq;
using GalmeDor.Contracts.Models;
using GalmeDor.Models;
using GalmeDor.Models.DTO;
using GalmeDor.ViewModels.Data;
using Newtonsoft.Json;
using Xunit;

namespace GalmeDor.Tests.Core
{
    public class CoreRulesTests
    {
        /// <summary>
        /// One recipe covers most of the mapping: a title with markup to drop, a total time of 95
        /// minutes, two diet slugs, one nutrition entry with value and unit, one ingredient group
        /// and two method steps.
        /// </summary>
        const string RecipeJson = @"{
            ""clientId"": ""101"", ""slug"": ""lemon-tart"", ""title"": ""Lemon <b>tart</b>"",
            ""description"": [{ ""data"": { ""value"": ""Sharp &amp; sweet"" } }],
            ""headlineImages"": { ""hero"": { ""url"": ""https://images.recipes.example/101.jpg"" } },
            ""primaryCategory"": { ""slug"": ""baking"" }, ""authors"": [{ ""displayName"": ""Sam"" }],
            ""diets"": [{ ""slug"": ""vegetarian"" }, { ""slug"": ""gluten-free"" }],
            ""time"": { ""total"": 95, ""preparationMax"": 20, ""cookingMax"": 75 },
            ""servings"": { ""min"": 6, ""max"": 8 },
            ""ingredients"": [{ ""heading"": ""Pastry"", ""ingredients"": [{ ""quantityText"": ""200g"", ""ingredientText"": ""flour"" }] }],
            ""method"": [{ ""content"": [{ ""data"": { ""value"": ""Rub in the butter."" } }] },
                         { ""content"": [{ ""data"": { ""value"": ""Bake."" } }] }],
            ""nutrition"": { ""data"": [{ ""label"": ""kcal"", ""value"": 310, ""unit"": ""kcal"" }] },
            ""userRatings"": { ""score"": 4.4, ""count"": 12 }
        }";

        [Fact]
        public void RecipeFromContentApi_MapsToDetails_AndOfflineCopyRoundTrips()
        {
            var dto = JsonConvert.DeserializeObject<NewModels.DTO.Recipe>(RecipeJson);
            var detail = dto.ToRecipeDetail();

            Assert.Equal(101, detail.Id);
            // The <b> tags are removed from the title, leaving "Lemon tart".
            Assert.Equal("Lemon tart", detail.Name);
            Assert.Equal("Sam", detail.AuthorName);
            // 95 minutes is 1 hour and 35 minutes, shown as "1h 35min".
            Assert.Equal("1h 35min", detail.TotalTime);
            Assert.True(detail.IsVegetarian && detail.IsGlutenFree && !detail.IsVegan);
            // The nutrition entry's value 310 and unit "kcal" are joined with a space.
            Assert.Equal("310 kcal", detail.KCalories);
            // Steps are labelled in words; comparing them upper-cased keeps the check free of
            // their letter case.
            Assert.Equal(new[] { "STEP ONE", "STEP TWO" }, detail.Method.Select(m => m.Step.ToUpperInvariant()));
            Assert.Contains("flour", detail.Ingredients.Single().Ingredients.Single());
            // The same recipe without its primary category must still map, with the same name.
            var uncategorised = JsonConvert.DeserializeObject<NewModels.DTO.Recipe>(RecipeJson.Replace(@"""primaryCategory"": { ""slug"": ""baking"" }, ", ""));
            Assert.Equal("Lemon tart", uncategorised.ToRecipeDetail()?.Name);

            // The saved copy is JSON of the interface-typed model; it must come back through the converters.
            var copy = JsonConvert.DeserializeObject<RecipeDetail>(JsonConvert.SerializeObject(detail));
            // The group heading "Pastry" comes back as the group's Title, and both method steps
            // survive the round trip.
            Assert.Equal("Pastry", copy.Ingredients.Single().Title);
            Assert.Equal(2, copy.Method.Count);
        }

        [Fact]
        public void ListsAndMemberRecipes_WithoutTheirOptionalParts_StillMap()
        {
            var list = JsonConvert.DeserializeObject<NewModels.DTO.EditorialList>(@"{ ""clientId"": ""201"", ""title"": ""Soups"", ""itemCount"": 0 }");
            // A list with no items and no optional parts reports a count of zero rather than
            // failing.
            Assert.Equal(0, list.ToRecipeCollection()?.RecipeCountSummary);
            Assert.Equal("Soups", list.ToCookbook().Title);
            // A collection holding no lists maps to no category at all.
            Assert.Null(new NewModels.DTO.EditorialListCollection { EditorialLists = new() }.ToRecipeCategory());
            // A member recipe without method steps gets an empty Method list, not null.
            Assert.Empty(JsonConvert.DeserializeObject<NewModels.DTO.UserRecipe>(@"{ ""clientId"": ""501"", ""title"": ""Stew"" }").ToRecipeDetail()?.Method);
        }

        [Fact]
        public void ReactionsPreview_ReadsRepliesLikesAndAuthorsThroughConverters()
        {
            // Replies, likes and the first author are nested objects in each reaction; the
            // converters must read each into the model's types.
            var json = @"{ ""ReactionsPreview"": { ""Reactions"": [ { ""Id"": 5, ""Body"": ""Lovely"", ""PublishStatus"": 1,
                ""FirstAuthor"": { ""DisplayName"": ""Jo"" }, ""Likes"": [ { ""InternalId"": ""/api/likes/9"" } ],
                ""Replies"": [ { ""Id"": 6, ""Body"": ""Thanks"" } ] } ], ""TotalItems"": 1 } }";
            var detail = JsonConvert.DeserializeObject<RecipeDetail>(json);

            var reaction = detail.ReactionsPreview.Reactions.Single();
            Assert.Equal("Jo", reaction.FirstAuthor.DisplayName);
            Assert.Equal("/api/likes/9", reaction.Likes.Single().InternalId);
            Assert.Equal("Thanks", reaction.Replies.Single().Body);
        }

        [Fact]
        public void SingleValueLists_ReadOneObjectAsAListOfOne_AndNullAsNone()
        {
            const string group = @"{ ""ingredientGroups"": { ""title"": ""Pastry"", ""ingredients"": [{ ""text"": ""flour"" }] } }";
            // Here ingredientGroups holds one object, not an array; both recipe DTOs read it as a
            // list of one.
            Assert.Equal("Pastry", JsonConvert.DeserializeObject<Models.DTO.Recipe>(group).ingredientGroups.Single().title);
            Assert.Equal("flour", JsonConvert.DeserializeObject<MemberRecipe>(group).ingredientGroups.Single().ingredients.Single().text);
            // A single ingredient object is read the same way, as a list holding "onion".
            Assert.Equal("onion", JsonConvert.DeserializeObject<Models.DTO.Ingredient>(@"{ ""ingredients"": { ""text"": ""onion"" } }").ingredients.Single().text);
            // An explicit null stays null rather than becoming an empty list.
            Assert.Null(JsonConvert.DeserializeObject<Error>(@"{ ""description"": ""Gone"", ""errors"": null }").errors);
        }

        [Fact]
        public void EntryField_RequiresAValue_AndEmailsNeedTheirForm()
        {
            var name = new EntryFieldDVM("User name", EntryFieldDVM.ValidationType.Text);
            // A new field has not been validated yet, so it is not confirmed valid.
            Assert.False(name.IsConfirmedValid);
            // Whitespace alone counts as no value.
            name.Value = "   ";
            Assert.True(name.HasError);
            name.Value = "jo";
            Assert.True(name.IsConfirmedValid);

            var email = new EntryFieldDVM("Email", EntryFieldDVM.ValidationType.Email);
            // An address without the @ sign is refused.
            email.Value = "jo.example.com";
            Assert.True(email.HasError);
            email.Value = "jo@example.com";
            Assert.True(email.IsConfirmedValid);
            // ResetValues returns the field to its unvalidated state.
            email.ResetValues();
            Assert.False(email.HasValidationRun);
        }
    }
}

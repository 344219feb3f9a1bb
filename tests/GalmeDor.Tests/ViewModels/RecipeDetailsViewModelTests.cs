/*
 * Opens a recipe in RecipeDetailsViewModel, built on the fixture's services, and checks two
 * things: how rating saves land in the store's ratings, and how the comments preview is cut. Open
 * sets the recipe id before it loads the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels;
using GalmeDor.NewModels;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // The recipe screen: the user's star rating, and which comments the preview holds.
    public class RecipeDetailsViewModelTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();
        private readonly RecipeDetailsViewModel _details;

        public RecipeDetailsViewModelTests()
        {
            _details = new RecipeDetailsViewModel(_api.NewRecipeService(), _api.NewGalmeDorService());
        }

        public void Dispose() => _api.Dispose();

        // As the screen opens a recipe.
        private async Task Open(int recipeId)
        {
            _details.SetRecipeId(recipeId, false);
            await _details.LoadData(false, true);
        }

        /// <summary>
        /// These are the signed-in user's values on the recipe, so a save that added a rating
        /// instead of replacing it would show up as a second value.
        /// </summary>
        private IEnumerable<int> RatingsOnServer(int recipeId) =>
            _api.Store.Ratings.Where(r => r.EntityId == recipeId && r.Author == Settings.UserSub).Select(r => r.Value);

        // The device tests rate recipes not rated yet; a rating of the user's own is updated, and no stars is no rating.
        [Fact]
        public async Task StarRatings_UpdateTheUsersOwnRating_AndNoStarsAreRefused()
        {
            await _api.SignIn();   // jamie, who gave recipe 101 80 of 100; priya gave it 100
            await Open(101);
            // The stored 80 of 100 shows as 4 stars, since one star is worth 20.
            Assert.Equal(4f, _details.UserRatingValue);

            _details.UserRatingValue = 1;
            Assert.True(await _details.SaveUsersRating());
            // One star is saved as 20, and it replaces the 80 rather than adding a second rating.
            Assert.Equal(new[] { 20 }, RatingsOnServer(101));
            // The other rating of 100 and the new 20 average to 60, which shows as 3 stars, with
            // the count still at 2.
            Assert.Equal((3, 2), (_details.Recipe.Rating, _details.Recipe.RatingCount));

            _details.UserRatingValue = 0;
            // Zero stars is refused, and the value on the server stays at 20.
            Assert.False(await _details.SaveUsersRating());
            Assert.Equal(new[] { 20 }, RatingsOnServer(101));
        }

        [Fact]
        public void ThePreview_TakesReactionsWhileTheyFitInFiveItems_TheFirstAlways()
        {
            Reaction WithReplies(int id, int replies) =>
                new Reaction { Id = id, Replies = Enumerable.Range(0, replies).Select(_ => (IReply)new Reply()).ToList() };

            // A reaction counts as one item plus one per reply. Reaction 1 (3 items) and reaction
            // 2 (2 items) make 5; adding reaction 3 would make 7, so the cut stops there. The
            // tuple is 5 items, 2 reactions, and true because reactions are left over.
            var cut = _details.LoadPreviewReactionsData(new List<IReaction> { WithReplies(1, 2), WithReplies(2, 1), WithReplies(3, 1), WithReplies(4, 0) });
            Assert.Equal(new[] { 1, 2 }, cut.Item1.Select(r => r.Id));
            Assert.Equal(Tuple.Create(5, 2, true), cut.Item2);

            // The first reaction is kept even when it alone passes five: 1 + 6 = 7 items, from one
            // reaction.
            var big = _details.LoadPreviewReactionsData(new List<IReaction> { WithReplies(1, 6), WithReplies(2, 0) });
            Assert.Equal(Tuple.Create(7, 1, true), big.Item2);

            // When everything fits (2 + 1 = 3 items), both reactions are taken and the flag is
            // false.
            var all = _details.LoadPreviewReactionsData(new List<IReaction> { WithReplies(1, 1), WithReplies(2, 0) });
            Assert.Equal(Tuple.Create(3, 2, false), all.Item2);
        }
    }
}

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
    // The recipe screen: the user's star rating, and the comments with their likes and replies.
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

        private IEnumerable<int> RatingsOnServer(int recipeId) =>
            _api.Store.Ratings.Where(r => r.EntityId == recipeId && r.Author == Settings.UserSub).Select(r => r.Value);

        [Fact]
        public async Task StarRatings_AreTheApis0To100_UpdatedOrCreated_AndRefreshTheAverage()
        {
            await _api.SignIn();   // jamie, who gave recipe 101 80 of 100; priya gave it 100
            await Open(101);
            Assert.Equal(4f, _details.UserRatingValue);
            Assert.Equal((4, 2), (_details.Recipe.Rating, _details.Recipe.RatingCount));

            _details.UserRatingValue = 1;
            Assert.True(await _details.SaveUsersRating());
            Assert.Equal(new[] { 20 }, RatingsOnServer(101));
            Assert.Equal((3, 2), (_details.Recipe.Rating, _details.Recipe.RatingCount));

            await Open(104);   // not rated yet
            Assert.Equal(0f, _details.UserRatingValue);
            _details.UserRatingValue = 0;
            Assert.False(await _details.SaveUsersRating());
            _details.UserRatingValue = 5;
            Assert.True(await _details.SaveUsersRating());

            var created = _api.Store.Ratings.Single(r => r.EntityId == 104);
            Assert.Equal((100, "recipe", "content-api"), (created.Value, created.EntityType, created.Source));
            Assert.Equal(new[] { 20 }, RatingsOnServer(101));
            Assert.Equal((5, 1), (_details.Recipe.Rating, _details.Recipe.RatingCount));
        }

        [Fact]
        public async Task AComment_IsPosted_ThenLikedUnlikedAndRepliedTo()
        {
            await _api.SignIn();
            await Open(102);

            await _details.CreateReaction("Comment", "Lovely with rice");
            var posted = _api.Store.Reactions.Single(r => r.Body == "Lovely with rice");
            Assert.Equal(("Comment", 102, "content-api", Settings.UserSub), (posted.Type, posted.EntityId, posted.Source, posted.Author));
            var reaction = _details.Recipe.ReactionsPreview.Reactions.Single(r => r.Id == posted.Id);

            // The like button, twice, as the screen decides between like and unlike.
            for (var tap = 0; tap < 2; tap++)
            {
                var mine = reaction.Likes.FirstOrDefault(l => l.Author.IdentityId.Equals(Settings.UserSub));
                if (mine != null)
                    await _details.DeleteLike(reaction, mine.InternalId);
                else
                    await _details.CreateLike(reaction);
                Assert.Equal(tap == 0, _api.Store.Likes.Any(l => l.ReactionId == posted.Id && l.Author == Settings.UserSub));
                Assert.Equal(tap == 0 ? 1 : 0, reaction.Likes.Count);
            }

            await _details.CreateReply(reaction, "Thanks!");
            var reply = _api.Store.Reactions.Single(r => r.ParentId == posted.Id);
            Assert.Equal(("Reply", "Thanks!", 102), (reply.Type, reply.Body, reply.EntityId));
            Assert.Equal("Thanks!", Assert.Single(reaction.Replies).Body);
        }

        [Fact]
        public void ThePreview_TakesReactionsWhileTheyFitInFiveItems_TheFirstAlways()
        {
            Reaction WithReplies(int id, int replies) =>
                new Reaction { Id = id, Replies = Enumerable.Range(0, replies).Select(_ => (IReply)new Reply()).ToList() };

            var cut = _details.LoadPreviewReactionsData(new List<IReaction> { WithReplies(1, 2), WithReplies(2, 1), WithReplies(3, 1), WithReplies(4, 0) });
            Assert.Equal(new[] { 1, 2 }, cut.Item1.Select(r => r.Id));
            Assert.Equal(Tuple.Create(5, 2, true), cut.Item2);

            var big = _details.LoadPreviewReactionsData(new List<IReaction> { WithReplies(1, 6), WithReplies(2, 0) });
            Assert.Equal(Tuple.Create(7, 1, true), big.Item2);

            var all = _details.LoadPreviewReactionsData(new List<IReaction> { WithReplies(1, 1), WithReplies(2, 0) });
            Assert.Equal(Tuple.Create(3, 2, false), all.Item2);
        }
    }
}

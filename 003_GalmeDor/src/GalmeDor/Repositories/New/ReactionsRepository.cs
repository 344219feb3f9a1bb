/*
 * Reads and creates reactions, comments, questions, tips, replies and likes, plus ratings, on the
 * reactions service. Listing and creating go through the private Get and Post helpers, which take
 * the endpoint name, so each public method is a one-line wrapper. Replies and likes point at their
 * parent through a path that ToReaction builds from the parent's type and id. Ratings are
 * multiplied by 20 on the way out and divided by 20 on the way back, so the app works on a scale
 * twenty times smaller than the one the service stores.
 */
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.Models.DTO;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories.New
{
    public class ReactionsRepository : ApiRepository, IReactionsRepository
    {
        private ILogRepository Logger { get; }
        public ReactionsRepository(ILogRepository log) : base("https://reactions.api.foodhub.example")
        {
            Logger = log;
        }

        public async Task<IReactionCollection> GetReactions(int entityId, int? page = null, int limit = 30)
        {
            return await Get("reactions", entityId, page, limit);
        }

        public async Task<IReactionCollection> GetComments(int entityId, int? page = null, int limit = 30)
        {
            return await Get("comments", entityId, page, limit);
        }

        public async Task<IReactionCollection> GetQuestions(int entityId, int? page = null, int limit = 30)
        {
            return await Get("questions", entityId, page, limit);
        }

        public async Task<IReactionCollection> GetTips(int entityId, int? page = null, int limit = 30)
        {
            return await Get("tips", entityId, page, limit);
        }

        /// <summary>
        /// Builds api/{endpoint} with the fixed siteId, the entity id, an optional page, the page
        /// size under itemsPerPage and a percent-encoded exists[body] parameter, then maps the
        /// returned DTO to the collection interface.
        /// </summary>
        private async Task<IReactionCollection> Get(string endpoint, int entityId, int? page, int limit)
        {
            string url = $"api/{endpoint}?siteId=bbcsyberel";

            url += $"&entityId={entityId}";

            if (page != null)
            {
                url += $"&page={page}";
            }

            url += $"&itemsPerPage={limit}&exists%5Bbody%5D";

            var dto = await GetAsync<ReactionCollectionDto>(url);

            return dto.ToReactionCollection();
        }

        public async Task<IReaction> CreateComment(int entityId, string entityType, string source, string body)
        {
            return await Post("comments", entityId, entityType, source, body);
        }

        public async Task<IReaction> CreateQuestion(int entityId, string entityType, string source, string body)
        {
            return await Post("questions", entityId, entityType, source, body);
        }

        public async Task<IReaction> CreateTip(int entityId, string entityType, string source, string body)
        {
            return await Post("tips", entityId, entityType, source, body);
        }

        /// <summary>
        /// All posted reactions share the same body shape and differ only in the endpoint path; the
        /// response DTO is mapped with ToReaction.
        /// </summary>
        private async Task<IReaction> Post(string endpoint, int entityId, string entityType, string source, string body)
        {
            string url = $"api/{endpoint}";

            var dto = new ReactionPostDto
            {
                entityId = entityId,
                entityType = entityType,
                source = source,
                siteId = "bbcsyberel",
                body = body
            };

            var reactionDto = await PostAsync<ReactionDto>(url, dto);

            return reactionDto.ToReaction();
        }

        public async Task<RatingDto> GetRating(string entityId, string identityId = null)
        {
            string url = "api/ratings?siteId=bbcsyberel&entityId=" + entityId;

            if (!string.IsNullOrEmpty(identityId))
            {
                url += $"&author.identityId={identityId}";
            }

            var ratingDto = await GetAsync<RatingsCollection>(url);

            // Only the first matching rating is returned, and passing an identityId narrows the
            // match to that author. The stored value is divided by 20, so 80 comes back as 4; the
            // result is null when there is no match.
            var rating = ratingDto.Ratings.FirstOrDefault();
            if (rating != null)
            {
                rating.rating = rating.rating / 20;
            }

            return rating;
        }

        public async Task<RatingDto> CreateRating(RatingPostPutDto dto)
        {
            string url = $"api/ratings?siteId=bbcsyberel";

            // The rating is multiplied by 20 before sending, so 4 is stored as 80, matching the
            // division in GetRating.
            dto.rating = dto.rating * 20;

            return await PostAsync<RatingDto>(url, dto);
        }

        public async Task<RatingDto> UpdateRating(int id, RatingPostPutDto dto)
        {
            string url = $"api/ratings/{id}?siteId=bbcsyberel";

            // Uses the same scaling as CreateRating, so 5 is sent as 100.
            dto.rating = dto.rating * 20;

            return await PutAsync<RatingDto>(url, dto);
        }

        public async Task<IReply> CreateReply(IReaction reaction, string body)
        {
            string url = $"api/replies";

            // The reply copies the parent's entity, type and source and links to the parent by
            // path; a parent with no Type is treated as a comment, so id 12 becomes
            // /api/comments/12.
            var dto = new ReplyPostDto
            {
                entityId = reaction.EntityId,
                entityType = reaction.EntityType,
                source = reaction.Source,
                parent = ToReaction((string.IsNullOrEmpty(reaction.Type) ? "comment" : reaction.Type), reaction.Id.ToString()),
                siteId = "bbcsyberel",
                body = body
            };

            var replyDto = await PostAsync<ReactionDto>(url, dto);

            return replyDto.ToReply();
        }

        public async Task<ILike> CreateLike(IReactionBase reaction)
        {
            string url = $"api/likes";

            // As in CreateReply, the liked item is referenced by path, and an empty Type defaults
            // to comment.
            var dto = new LikePostDto
            {
                entityId = reaction.EntityId,
                entityType = reaction.EntityType,
                source = reaction.Source,
                reaction = ToReaction((string.IsNullOrEmpty(reaction.Type) ? "comment" : reaction.Type), reaction.Id.ToString()),
                siteId = "bbcsyberel"
            };

            var likeDto = await PostAsync<LikeDto>(url, dto);

            return likeDto.ToLike();
        }

        public async Task<bool> DeleteLike(int id)
        {
            string url = $"api/likes/{id}";

            return await DeleteAsync(url);
        }

        /// <summary>
        /// Maps a reaction type and id to its API path. Exactly "Reply" gives /api/replies/{id};
        /// any other type is lower-cased and has an s added, so "Question" with id 7 gives
        /// /api/questions/7.
        /// </summary>
        private string ToReaction(string type, string id)
        {
            if (type.Equals("Reply"))
            {
                return $"/api/replies/{id}";
            }

            return $"/api/{type.ToLower()}s/{id}";
        }
    }
}

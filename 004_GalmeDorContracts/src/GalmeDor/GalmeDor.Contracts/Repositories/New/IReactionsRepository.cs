/*
 * Reaction access on an entity: paged reads of all reactions or of only comments, questions or
 * tips, creation of each kind, replies to a reaction, and adding or removing likes.
 */
using GalmeDor.Contracts.NewModels;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    namespace New
    {
        public interface IReactionsRepository
        {
            /// <summary>
            /// Page defaults to null and limit to 30 on every read.
            /// </summary>
            Task<IReactionCollection> GetReactions(int entityId, int? page = null, int limit = 30);
            Task<IReactionCollection> GetComments(int entityId, int? page = null, int limit = 30);
            Task<IReactionCollection> GetQuestions(int entityId, int? page = null, int limit = 30);
            Task<IReactionCollection> GetTips(int entityId, int? page = null, int limit = 30);

            Task<IReaction> CreateComment(int entityId, string entityType, string source, string body);
            Task<IReaction> CreateQuestion(int entityId, string entityType, string source, string body);
            Task<IReaction> CreateTip(int entityId, string entityType, string source, string body);


            Task<IReply> CreateReply(IReaction reaction, string body);

            Task<ILike> CreateLike(IReactionBase reaction);
            /// <summary>
            /// Deletes a like by an integer ID, whereas IRecipeService.DeleteLike takes the like's
            /// string internal ID.
            /// </summary>
            Task<bool> DeleteLike(int id);            
        }
    }
}

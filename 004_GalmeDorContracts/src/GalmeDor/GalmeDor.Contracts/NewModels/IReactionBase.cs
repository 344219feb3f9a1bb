/*
 * Members shared by reactions and replies: the target entity's ID, type and source, plus body,
 * created and changed times, first author, likes with a separate count, a type string and publish
 * status.
 */
using System;
using System.Collections.Generic;

namespace GalmeDor.Contracts.NewModels
{
    public interface IReactionBase
    {
        int EntityId { get; set; }
        string EntityType { get; set; }
        string Source { get; set; }    

        int Id { get; set; }
        string Body { get; set; }
        DateTime Created { get; set; }
        DateTime Changed { get; set; }
        IAuthor FirstAuthor { get; set; }
        List<ILike> Likes { get; set; }
        int LikesCount { get; set; }
        string Type { get; set; }
        /// <summary>
        /// Read-only, so implementations derive it rather than set it.
        /// </summary>
        string CreatedString { get; }
        int PublishStatus { get; set; }
    }
}

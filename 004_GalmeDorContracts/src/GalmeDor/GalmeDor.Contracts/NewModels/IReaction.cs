/*
 * Top-level reaction: the shared reaction members plus a list of replies.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.NewModels
{
    public interface IReaction : IReactionBase
    {
        List<IReply> Replies { get; set; }
    }
}

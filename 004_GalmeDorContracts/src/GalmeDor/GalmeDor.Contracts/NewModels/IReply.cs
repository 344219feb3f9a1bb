/*
 * A reply: the shared reaction members plus a link back to its parent reaction.
 */
namespace GalmeDor.Contracts.NewModels
{
    public interface IReply : IReactionBase
    {
        IReaction Parent { get; set; }
    }
}

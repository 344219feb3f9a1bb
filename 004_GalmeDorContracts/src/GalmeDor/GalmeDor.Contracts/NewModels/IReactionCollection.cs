/*
 * A list of reactions alongside a separate total item count.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.NewModels
{
    public interface IReactionCollection
    {
        List<IReaction> Reactions { get; set; }
        int TotalItems { get; set; }
    }
}

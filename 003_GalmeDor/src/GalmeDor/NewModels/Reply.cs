/*
 * A reply; JsonIgnore keeps Parent out of JSON in both directions.
 */
using GalmeDor.Contracts.NewModels;
using Newtonsoft.Json;

namespace GalmeDor.NewModels
{
    public class Reply : ReactionBase, IReply
    {
        [JsonIgnore]
        public IReaction Parent { get; set; }
    }
}

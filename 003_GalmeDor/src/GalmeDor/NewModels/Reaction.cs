/*
 * Adds a Replies list to ReactionBase; ConcreteListTypeConverter builds Reply objects for it,
 * since IReply cannot be created directly.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Helper;
using Newtonsoft.Json;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.NewModels
{
    public class Reaction : ReactionBase, IReaction
    {
        [JsonConverter(typeof(ConcreteListTypeConverter<Reply, IReply>))]
        public List<IReply> Replies { get; set; }
    }
}

/*
 * One page of reactions, each read into a Reaction. TotalItems is the total across all pages,
 * which RecipeReactions compares with what it has loaded.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;

namespace GalmeDor.NewModels
{
    public class ReactionCollection : IReactionCollection
    {
        [JsonConverter(typeof(ConcreteListTypeConverter<Reaction, IReaction>))]
        public List<IReaction> Reactions { get; set; }
        public int TotalItems { get; set; }
    }
}

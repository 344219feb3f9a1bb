/*
 * Fields shared by reaction types such as Reply, read from JSON. The author and likes are declared
 * as interfaces, so converters build Author and Like objects for them. LikesCount is a separate
 * number, not derived from Likes, and RecipeReactions updates both when a like is made or removed.
 * RecipeReactions also filters on Type to drop reviews.
 */
using System;
using System.Collections.Generic;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Models.Deserialization;
using GalmeDor.Models.DTO;
using Humanizer.Localisation;
using Newtonsoft.Json;

namespace GalmeDor.NewModels
{
    public abstract class ReactionBase : IReactionBase
    {
        public int EntityId { get; set; }
        public string EntityType { get; set; }
        public string Source { get; set; }
        public int Id { get; set; }
        public string Body { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<Author>))]
        public IAuthor FirstAuthor { get; set; }

        [JsonConverter(typeof(ConcreteListTypeConverter<Like, ILike>))]
        public List<ILike> Likes { get; set; }

        public int LikesCount { get; set; }
        public string Type { get; set; }
        public int PublishStatus { get; set; }

        // How long ago the reaction was posted, e.g. "3 days ago".
        [JsonIgnore]
        public string CreatedString => (DateTime.UtcNow - Created.ToUniversalTime()).SafeHumanize(TimeUnit.Year) + " ago";
    }
}

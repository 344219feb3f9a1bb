/*
 * Shapes for ratings, aggregate ratings, item connections, recommendations and search taxonomies
 * as exchanged in JSON. Hydra wrappers take their list from "hydra:member"; lower-case properties
 * are written with exactly those names under Newtonsoft defaults.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalmeDor.NewModels.DTO
{
	public class RatingDto
    {
	    public string siteId { get; set; }
	    public int entityId { get; set; }
	    public string entityType { get; set; }
	    public string source { get; set; }
	    public int Id { get; set; }
	    public string body { get; set; }
	    public DateTime Created { get; set; }
	    public int rating { get; set; }
	    /// <summary>
	    /// Replies and Likes are plain string arrays here, unlike the object lists on ReactionDto.
	    /// </summary>
	    public string[] Replies { get; set; }
	    public int LikesCount { get; set; }
	    public string[] Likes { get; set; }
    }

	public class UserRatings
	{
		/// <summary>
		/// Public fields rather than properties, which Newtonsoft still maps; Score/Count and
		/// StarRatingAverage/StarRatingCount are separate pairs with no link between them.
		/// </summary>
		public float Score;
		public int Count;
		public float StarRatingAverage;
		public int StarRatingCount;
	}

	public class Recommended
	{
		public string Heading { get; set; }
		public string[] Recipes { get; set; }
	}

	public class Taxonomies
	{
		public Taxonomie[] Cuisine { get; set; }
		public Taxonomie[] Difficulty { get; set; }
		/// <summary>
		/// Keys with a hyphen or an underscore are mapped explicitly onto these Pascal-case names.
		/// </summary>
		[JsonProperty(PropertyName = "total-time")]
		public Taxonomie[] TotalTime { get; set; }
		public Taxonomie[] Rating { get; set; }
		[JsonProperty(PropertyName = "post_tag")]
		public Taxonomie[] PostTag { get; set; }
	}

	public class Taxonomie
	{
		public string Slug { get; set; }
		public string Name { get; set; }
	}

	/// <summary>
	/// Extends the create shape with Id, user and Added fields, so a read result can also be
	/// handled as an ItemConnectionCreateDto.
	/// </summary>
	public class ItemConnection : ItemConnectionCreateDto
	{
		public int Id { get; set; }
		public string UserId { get; set; }
		public string UserVanityRef { get; set; }
		public DateTime Added { get; set; }
	}

	public class ItemConnectionCreateDto
	{
		public string collection { get; set; }
		public string savedItem { get; set; }
    }

    public class AggregateRating
    {
        public int EntityId { get; set; }
        public string EntityType { get; set; }
        public string Source { get; set; }
        /// <summary>
        /// A float average beside int totals; TotalReactions is carried apart from TotalRatings.
        /// </summary>
        public float AvgRating { get; set; }
        public int TotalRatings { get; set; }
        public int TotalReactions { get; set; }
    }

    public class AggregateRatingCollection
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<AggregateRating> AggregateRatings { get; set; }
    }

    public class RatingPostPutDto
    {
        public string siteId { get; set; }
        public int entityId { get; set; }
        public string entityType { get; set; }
        public string source { get; set; }
        public int rating { get; set; }
    }

    public class RatingsCollection
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<RatingDto> Ratings { get; set; }
    }
}

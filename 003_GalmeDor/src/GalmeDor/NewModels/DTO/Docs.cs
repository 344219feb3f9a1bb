/*
 * Plain data shapes for recipes, editorial lists, reactions, likes and their taxonomy parts, read
 * from and written to JSON with Newtonsoft.Json. Collection wrappers take their list from the
 * Hydra "hydra:member" key, and single items may carry JSON-LD "@id" or "@type" values. The only
 * logic is Recipe.FirstAuthor; every other member is read and set by whatever code deserializes or
 * posts these types. Non-nullable int and DateTime members get 0 or DateTime.MinValue when their
 * key is absent.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;

namespace GalmeDor.NewModels.DTO
{
    public class GeneralContent
    {
        public string Slug { get; set; }
        public string Display { get; set; }
    }

    /// <summary>
    /// Lower-case property names go into the JSON exactly as written under Newtonsoft defaults, so
    /// renaming any of them changes the posted keys.
    /// </summary>
    public class LikePostDto
    {
        public int entityId { get; set; }
        public string entityType { get; set; }
        public string reaction { get; set; }
        public string siteId { get; set; }
        public string source { get; set; }
    }

    public class LikeDto 
    {
	    [JsonProperty(PropertyName = "@id")]
	    public string InternalId { get; set; }        
	    public int Id { get; set; }
        /// <summary>
        /// A single Author, an Authors list, or both may be filled, and nothing in this type
        /// chooses between them.
        /// </summary>
        public AuthorDto Author { get; set; }    
        public List<Author> Authors { get; set; }
        public DateTime Created { get; set; }
        public string Reaction { get; set; }
    }

    public class ReactionCollectionDto
    {
        /// <summary>
        /// Members come from "hydra:member" and the server's overall count from "hydra:totalItems",
        /// which can exceed Reactions.Count when a response holds only one page.
        /// </summary>
        [JsonProperty(PropertyName = "hydra:member")] 
        public List<ReactionDto> Reactions { get; set; }  
        [JsonProperty(PropertyName = "hydra:totalItems")] 
        public int TotalItems { get; set; }
    }

    /// <summary>
    /// Reply payload: every ReactionPostDto field plus a parent string.
    /// </summary>
    public class ReplyPostDto : ReactionPostDto
    {
        public string parent { get; set; }
    }

    public class ReactionPostDto
    {
        public int entityId { get; set; }
        public string entityType { get; set; }
        public string source { get; set; }
        public string body { get; set; }
        public string siteId { get; set; }
    }

    public class ReactionDto
    {
	    [JsonProperty(PropertyName = "@type")]
	    public string Type { get; set; }
        /// <summary>
        /// Recursive: each reply is itself a ReactionDto and can hold further Replies, so code that
        /// walks them must recurse or flatten.
        /// </summary>
        public List<ReactionDto> Replies { get; set; }
        public int EntityId { get; set; }
        public string EntityType { get; set; }
        public string Source { get; set; }
        public int Id { get; set; }
        public string Body { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public AuthorDto Author { get; set; }    
        public List<Author> Authors { get; set; }
        public List<LikeDto> Likes { get; set; }
        /// <summary>
        /// Read as sent; nothing here keeps it equal to Likes.Count.
        /// </summary>
        public int LikesCount { get; set; }
        public int PublishStatus { get; set; }
    }

    public class EditorialList
    {
        public string ClientId { get; set; }

        public string Slug { get; set; }
        public string ItemDescription { get; set; }

        public List<ListItem> ListItems { get; set; }

        /// <summary>
        /// Lists can nest, since each child is another EditorialList with its own EditorialLists.
        /// </summary>
        public List<EditorialList> EditorialLists { get; set; }
        public int Id { get; set; }
        public Author Author { get; set; }
        public List<Author> Authors { get; set; }
        public Category PrimaryCategory { get; set; }
        public List<Category> Categories { get; set; }
        public HeadlineImage HeadlineImages { get; set; }
        public Meta Meta { get; set; }
        public string Title { get; set; }
        public DateTime Updated { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Taken from the JSON as given and not counted from ListItems.
        /// </summary>
        public int ItemCount { get; set; }
        public List<Tag> Tags { get; set; }
    }

	public class Recipe
	{
		public List<Cuisine> Cuisines { get; set; }

		public List<Diet> Diets { get; set; }

		public string FreezableLabel { get; set; }

		public List<IngredientsGroup> Ingredients { get; set; }

		public Recommended Recommended { get; set; }

		public List<MealType> MealTypes { get; set; }

		public List<Method> Method { get; set; }

		public Nutrition Nutrition { get; set; }

		public Servings Servings { get; set; }

		public List<SkillLevelItem> SkillLevel { get; set; }

		public Time Time { get; set; }

		public List<Content> Content { get; set; }

		public List<Description> Description { get; set; }

		public HeadlineImage HeadlineImages { get; set; }

		public List<GeneralContent> Occasions { get; set; }

		public Category PrimaryCategory { get; set; }

		public int Id { get; set; }

		public  string ClientId { get; set; }

		public string Slug { get; set; }

    	/// <summary>
    	/// Prefers Author; if it is null, it falls back to the first entry of Authors, and yields
    	/// null when Authors is null or empty. For example, Author null with Authors [A, B] gives
    	/// A, and Author X gives X whatever Authors holds. Being getter-only, it is written out on
    	/// serialization but ignored when reading.
    	/// </summary>
    	public Author FirstAuthor => Author == null ? Authors?.FirstOrDefault() : Author;    
	 	public Author Author { get; set; }
    	public List<Author> Authors { get; set; }
		public List<Category> Categories { get; set; }

		public string Title { get; set; }

		public DateTime Updated { get; set; }

		public string Url { get; set; }

		public List<Tag> Tags { get; set; }

		public UserRatings UserRatings { get; set; }

		public Card Card { get; set; }
    }

    public class Category
    {
        public int Id { get; set; }
        public string Slug { get; set; }
        public string Display { get; set; }
        public string Taxonomy { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public bool Primary { get; set; }
        /// <summary>
        /// The underscore has to match the incoming key, because Newtonsoft matches names without
        /// regard to case but not without underscores.
        /// </summary>
        public bool Is_Top_Parent { get; set; }
    }

    public class EditorialListCollection
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<EditorialList> EditorialLists { get; set; }

    }

    public class Meta
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }

    public class Description
    {
        public int Id { get; set; }
        public Data Data { get; set; }
    }

    public class Data
    {
        /// <summary>
        /// A public field, not a property; Newtonsoft maps public fields as well. Description and
        /// Content both wrap their text in this type.
        /// </summary>
        public string Value;
    }

    public class HeadlineImage
    {
        public int Id { get; set; }
        public Image Hero { get; set; }
        public Image Thumbnail { get; set; }
    }

    public class Cuisine
    {
        public int Id { get; set; }
        public string Display { get; set; }
        public string Taxonomy { get; set; }
        public Meta Meta { get; set; }
    }

    public class Diet
    {
       public int Id { get; set; }
       public string Display { get; set; }
       public string Taxonomy { get; set; }
       public string Slug { get; set; }
    }

    public class Ingredient
    {
        public int Id { get; set; }
        public string IngredientText { get; set; }
        public float MetricQuantity { get; set; }
        public string MetricUnit { get; set; }
        public string QuantityText { get; set; }
        public string Note { get; set; }
    }

    public class MealType
    {
        public int Id { get; set; }
        public string Slug { get; set; }
        public string Display { get; set; }
        public string Taxonomy { get; set; }
        public Meta Meta { get; set; }
    }

    public class Method 
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public string Text { get; set; }
        public List<Content> Content { get; set; }
    }

    public class Nutrition
    {
        public int Id { get; set; }
        public List<NutritionData> Data { get; set; }
        public string Label { get; set; }
    }

    public class NutritionData
    {
        public bool High { get; set; }
        public string Label { get; set; }
        public bool Low { get; set; }
        public float Value { get; set; }
        public string Unit { get; set; }
    }

    public class Servings
    {
        public int Id { get; set; }
        public string DisplayText { get; set; }
        public int Max { get; set; }
        public int Min { get; set; }
    }

    public class SkillLevelItem
    {
        public int Id { get; set; }
        public string Display { get; set; }
        public string Taxonomy { get; set; }
        public Meta Meta { get; set; }
    }

    public class Time
    {
        public int Id { get; set; }
        /// <summary>
        /// Cooking and preparation times come as separate min/max pairs; Total is its own value and
        /// is not computed from them.
        /// </summary>
        public int CookingMax { get; set; }
        public int CookingMin { get; set; }
        public string Note { get; set; }
        public int PreparationMax { get; set; }
        public int PreparationMin { get; set; }

        public int Total { get; set; }
    }

    public class Content
    {
        public int Id { get; set; }
        public Data Data { get; set; }
    }

    public class Tag
    {
        public string Slug { get; set; }
        public string Display { get; set; }
    }

}

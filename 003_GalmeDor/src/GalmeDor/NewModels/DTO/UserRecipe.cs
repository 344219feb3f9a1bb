/*
 * Shapes for a user's own recipes, collections and saved items, read from and sent as JSON. Each
 * list response unwraps "hydra:member", and several items expose their JSON-LD "@id" as PathId
 * beside the numeric Id. Create DTOs hold the fields sent in a request, and the read types inherit
 * them and add ids and timestamps.
 */
using System;
using System.Collections.Generic;
using GalmeDor.Contracts.Models;
using GalmeDor.Helper;
using Newtonsoft.Json;

namespace GalmeDor.NewModels.DTO
{
    public class UserCollection
    {
		[JsonProperty(PropertyName = "@id")]
	    public string PathId { get; set; }        
		public int Id { get; set; }
		public string client { get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public Image Image { get; set; }
		public string userId { get; set; }
		public string userVanityRef { get; set; }
		public string vanityRef { get; set; }
		/// <summary>
		/// Taken from the JSON as given, not counted here.
		/// </summary>
		public int SavedItemCount { get; set; }
		public DateTime Created { get; set; }
		public DateTime Updated { get; set; }
    }

    public class UserCollections
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<UserCollection> UserCollectionsList { get; set; }
    }

    public class UserRecipe
    {
        public int Id { get; set; }
        public string ClientId { get; set; }
        public string UserId { get; set; }
        public string VanityRef { get; set; }
        public string UserVanityRef { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Image Image { get; set; }
        public List<IngredientsGroup> Ingredients { get; set; }
        /// <summary>
        /// Newtonsoft cannot create an instance of the IIngredientsGroup interface by itself, so
        /// ItemConverterType runs ConcreteConverter on each element, with BasicIngredientsGroup as
        /// the concrete type. This list reads the "ingredientGroups" key and is independent of
        /// Ingredients above, which holds structured IngredientsGroup objects.
        /// </summary>
        [JsonProperty(PropertyName = "ingredientGroups", ItemConverterType = typeof(ConcreteConverter<IIngredientsGroup, BasicIngredientsGroup>))]
        public List<IIngredientsGroup> IngredientGroups { get; set; }
        public List<string> Method { get; set; }
        /// <summary>
        /// The plain time fields and the InMinutes fields are separate values; nothing here derives
        /// one from the other.
        /// </summary>
        public int PreparationTime { get; set; }
        public int CookingTime { get; set; }
        public int TotalTime { get; set; }
        public string ExtraTime { get; set; }
        public Servings Servings { get; set; }
        public string Cuisine { get; set; }
        public string SkillLevel { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Nullable, so an absent or null rating stays null instead of becoming 0.
        /// </summary>
        public int? UserRating { get; set; }
        public int? NumberOfRatings { get; set; }
        public int PreparationTimeInMinutes { get; set; }
        public int CookingTimeInMinutes { get; set; }
        public int TotalTimeInMinutes { get; set; }
        public string DisplayName { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }

    public class UserRecipesCollection
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<UserRecipe> UserRecipes { get; set; }
    }

    public class SavedItem : SavedItemCreateDto
    {
	    [JsonProperty(PropertyName = "@id")]
	    public string PathId { get; set; }
	    public int Id { get; set; }
        /// <summary>
        /// Collections holds strings while ItemConnections holds full ItemConnection objects, and
        /// the two are filled independently.
        /// </summary>
        public string[] Collections { get; set; }
	    public DateTime Created { get; set; }
	    public DateTime Updated { get; set; }
		public ItemConnection[] ItemConnections { get; set; }
    }

    public class SavedItemCreateDto
    {
        public string entity { get; set; }
        public string client { get; set; }
        public string clientId { get; set; }
        public string source { get; set; }
        public string userId { get; set; }
        public string userVanityRef { get; set; }
    }

    public class SavedItemCollection
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<SavedItem> SavedItems { get; set; }
    }

    public class Tabs
    {
        public TabItem Recipes { get; set; }

        public TabItem Video { get; set; }

        public TabItem Guides { get; set; }

        /// <summary>
        /// The JSON key contains a hyphen, which no C# name can, so it is mapped here.
        /// </summary>
        [JsonProperty(PropertyName = "Recipe-Collections")]
        public TabItem RecipeCollections { get; set; }

        public TabItem Glossary { get; set; }
    }

    public class TabItem
    {
        public string DisplayName { get; set; }
    }
}

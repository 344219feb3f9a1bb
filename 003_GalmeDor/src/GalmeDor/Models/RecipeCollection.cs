/*
 * A named recipe collection with its recipes, tags, categories, ad targeting and an inline advert
 * slot. RecipeCount formats the stored count for display, and equality and hashing use Id, Name
 * and ImageUrl only.
 */
using Newtonsoft.Json;
using GalmeDor.Contracts.Models;
using GalmeDor.Models.Deserialization;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class RecipeCollection : IRecipeCollection, ICompactListItem, IAdvertPlaceholder
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string WebsiteUrl { get; set; }
        public string ImageUrl { get; set; }
        public List<string> Tags { get; set; }
        public List<string> Categories { get; set; }
        public string PrimaryCategory { get; set; }
        
        /// <summary>
        /// The converter gives Json.NET RecipeSummary as the concrete class for each IRecipeSummary
        /// element, which it cannot build from the interface alone.
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<RecipeSummary, IRecipeSummary>))]
        public List<IRecipeSummary> Recipes { get; set; }
        public int RecipeCountSummary { get; set; }
        public string RecipeCount
        {
            get
            {
                // Appends S unless the count is exactly 1: 1 gives "1 RECIPE", 0 gives "0
                // RECIPES", and 12 gives "12 RECIPES".
                return string.Format("{0} RECIPE{1}", RecipeCountSummary,  RecipeCountSummary != 1? "S":"");
            }
        }
        public Dictionary<string, string[]> Targeting { get; set; }
        public IAdvert InlineAdvert { get; set; }
        public string ThumbnailImageUrl { get; set; }
        
        public override int GetHashCode()
        {
            // Same scheme as Equals uses: 17, then times 23 plus each field, skipping null
            // strings, so equal collections hash alike.
            int hash = 17;
            hash = hash * 23 + Id.GetHashCode();
            if (Name != null)
            {
                hash = hash * 23 + Name.GetHashCode();
            }
            if (ImageUrl != null)
            {
                hash = hash * 23 + ImageUrl.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj)
        {
            // Recipes, tags, counts and targeting are ignored, so two collections with the same
            // Id, Name and ImageUrl are equal whatever their contents.
            if (obj == null || !(obj is RecipeCollection))
            {
                return false;
            }

            var other = (RecipeCollection)obj;
            return Id == other.Id && Name == other.Name && ImageUrl == other.ImageUrl;
        }
    }    
}

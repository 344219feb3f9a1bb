/*
 * One model holds every kind of inspiration item, with many fields side by side and
 * InspirationType stored alongside them. The image getters fall back, so a card always reads a
 * non-empty image URL. Several read-only properties build display text from counts and flags.
 * Equality and hashing both rest on Id, IsSaved, Name and ImageUrl, so two instances that differ
 * only in IsSaved are not equal. GetSummary joins time, difficulty and diet flags into one caption
 * line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalmeDor.Contracts.Models;
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using SQLite;

namespace GalmeDor.Models
{
    public class Inspiration : IInspiration
    {
        /// <summary>
        /// Backing fields. The getters below replace null or empty values with fallbacks, so the
        /// stored value and the read value can differ.
        /// </summary>
        string _imageUrl;
        string _thumbnailImageUrl;

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string WebsiteUrl { get; set; }
		/// <summary>
		/// Never reads null or empty. After setting null or an empty string, reading the property
		/// gives the fixed placeholder image URL.
		/// </summary>
		public string ImageUrl
        {
            get
            {
				if (!string.IsNullOrEmpty(_imageUrl))
				{
					return _imageUrl;
				}
				else
				{
                    return "https://www.recipes.example/images/ui/collection-no-recipes.png";
				}
			}
            set
            {
                _imageUrl = value;
            }
        }
        /// <summary>
        /// Falls back to ImageUrl, which itself falls back to the placeholder, so an item with
        /// neither URL set shows the placeholder for both.
        /// </summary>
        public string ThumbnailImageUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(_thumbnailImageUrl))
                {
                    return _thumbnailImageUrl;
                }
                return ImageUrl;
            }
            set
            {
                _thumbnailImageUrl = value;
            }
        }
        public int Rating { get; set; }
        public int RatingCount { get; set; }
        public string TotalTime { get; set; }
        public string Difficulty { get; set; }

        public bool IsVegetarian { get; set; }
        public bool IsHealthy { get; set; }
        public bool IsSaved { get; set; }
        public string CardLabel { get; set; }
        public DateTime SavedRecipeAdded { get; set; }

        /// <summary>
        /// [Ignore] is the SQLite-net attribute that keeps a property out of the table.
        /// </summary>
        [Ignore]
        public Dictionary<string, string[]> Targeting { get; set; }

        public string RecipeDetailJson { get; set; }
        public int RecipeSummaryVersion { get; set; }

        [Ignore]
        public string RatingCountLabel
        {
            get
            {
                // Singular only for exactly 1: 0 gives "0 ratings", 1 gives "1 rating" and 5 gives
                // "5 ratings".
                return RatingCount == 1 ? "1 rating" : string.Format("{0} ratings", RatingCount);
            }
        }

        public bool SyncPendingServerDelete { get; set; }
        public bool SyncClientPendingAdd { get; set; }
        public bool IsMemberRecipe { get; set; }

        [Ignore]
        public IAdvert InlineAdvert { get; set; }
        public List<string> Tags { get; set; }
        public List<string> Categories { get; set; }
        public string PrimaryCategory { get; set; }

        /// <summary>
        /// The list is typed by interface, which Json.NET cannot instantiate by itself, so the
        /// converter is given RecipeSummary as the concrete element type.
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<RecipeSummary, IRecipeSummary>))]
        public List<IRecipeSummary> Recipes { get; set; }
        public int RecipeCountSummary { get; set; }
        /// <summary>
        /// Upper-case label that drops the S only at 1: 1 gives "1 RECIPE", and 4 gives "4
        /// RECIPES".
        /// </summary>
        public string RecipeCount { get { return string.Format("{0} RECIPE{1}", RecipeCountSummary, RecipeCountSummary != 1 ? "S" : ""); } }
        public InspirationType InspirationType { get; set; }
        public bool Selected { get; set; }
        public string File { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int Duration { get; set; }
        public int Pubdate { get; set; }

       /// <summary>
       /// Mixes the same four fields that Equals compares, using the 17 and 23 multipliers.
       /// ImageUrl is read through its getter, which never returns null, so it always contributes.
       /// All four fields are settable, so changing one while the item sits in a hash set or
       /// dictionary leaves it filed under its old hash.
       /// </summary>
       public override int GetHashCode()
        {
            var result = 17;
            result = result * 23 + this.Id.GetHashCode();
            result = result * 23 + this.IsSaved.GetHashCode();
            if (Name != null)
            {
                result = result * 23 + Name.GetHashCode();
            }
            if (ImageUrl != null)
            {
                result = result * 23 + ImageUrl.GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// Accepts any Inspiration, including subclasses. ImageUrl is compared after its fallback
        /// is applied, so an item with a null URL equals one with an empty URL when the other
        /// fields match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj as Inspiration == null)
                return false;

            var other = (Inspiration)obj;
            return Id == other.Id && IsSaved == other.IsSaved && Name == other.Name && ImageUrl == other.ImageUrl;
        }

        /// <summary>
        /// Builds the caption in a fixed order: time, difficulty, healthy, vegetarian, with a
        /// two-space pipe only between parts that are present. For example, TotalTime "25 minutes",
        /// Difficulty "Easy" and IsHealthy true give "25 MINS  |  EASY  |  HEALTHY". With none of
        /// these set it returns an empty string.
        /// </summary>
        public static string GetSummary(Inspiration model)
        {
            var sb = new StringBuilder();
            // Replace runs after ToUpper, so any input casing of "minutes" becomes MINS.
            if (!string.IsNullOrWhiteSpace(model.TotalTime)) sb.Append(model.TotalTime.ToUpper().Replace("MINUTE", "MIN"));
            if (!string.IsNullOrWhiteSpace(model.Difficulty))
            {
                if (sb.Length > 0) sb.Append("  |  ");
                sb.Append(model.Difficulty.ToUpper());
            }
            if (model.IsHealthy)
            {
                if (sb.Length > 0) sb.Append("  |  ");
                sb.Append("HEALTHY");
            }
            if (model.IsVegetarian)
            {
                if (sb.Length > 0) sb.Append("  |  ");
                sb.Append("VEGETARIAN");
            }
            return sb.ToString();
        }
    }
}

/*
 * Summary of one recipe, which is both a SQLite row keyed by the recipe Id and the base class of
 * RecipeDetail. The image getters supply fallbacks, and equality uses Id, IsSaved, Name and
 * ImageUrl, as RecentRecipe does.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using GalmeDor.Contracts.Models;
using SQLite;

namespace GalmeDor.Models
{
    public class RecipeSummary : IRecipeSummary
    {
        public RecipeSummary()
        {
            IsMemberRecipe = false;
        }

		/// <summary>
		/// With no AutoIncrement, the recipe's own Id is the row key, so two rows cannot share an
		/// Id.
		/// </summary>
		[SQLite.PrimaryKey]
		public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string WebsiteUrl { get; set; }

        private string _imageUrl;
		public string ImageUrl
		{
			get
			{
				// A null or empty stored value returns a fixed placeholder image URL instead, so
				// this getter never returns empty; the setter stores the raw value.
				if (!string.IsNullOrEmpty(_imageUrl))
					return _imageUrl;
				else
					return "https://www.recipes.example/images/ui/collection-no-recipes.png";
			}
			set
			{
				_imageUrl = value;
			}
		}
        
		private string _thumbnailImageUrl;
		public string ThumbnailImageUrl
		{
			get
			{
				// Falls back to the raw stored image field, not the ImageUrl getter, so when
				// neither is set this returns null rather than the placeholder.
				if (!string.IsNullOrEmpty(_thumbnailImageUrl))
					return _thumbnailImageUrl;
				else // fallback to imageurl value
					return _imageUrl;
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

        public DateTime SavedRecipeAdded { get; set; }

		/// <summary>
		/// Ignore keeps SQLite from trying to map this dictionary to a column.
		/// </summary>
		[Ignore]
		public Dictionary<string, string[]> Targeting { get; set; }

        // Properties below are for "Recipe Save to Client DB" feature
        public string RecipeDetailJson { get; set; }
        public int RecipeSummaryVersion { get; set; }


		[Ignore]
		public string RatingCountLabel
		{
			get
			{
				// A RatingCount of 1 gives "1 rating"; any other value, including 0, gives the
				// plural, such as "0 ratings".
				if (RatingCount == 1)
				{
					return "1 rating";
				}
				else
				{
					return $"{RatingCount} ratings";
				}
			}
		}

        public string CardLabel { get; set; }

		public bool SyncPendingServerDelete { get; set; }

		public bool SyncClientPendingAdd { get; set; }

        public bool IsMemberRecipe { get; set; }

		[Ignore]
		public IAdvert InlineAdvert { get; set; }

		public override int GetHashCode()
		{
			// ImageUrl is read through the getter, so null and empty stored URLs hash the same as
			// the placeholder. For Id 5 and IsSaved true: 17*23+5 = 396, then 396*23+1 = 9109
			// before the strings are added.
			int hash = 17;
			hash = hash * 23 + Id.GetHashCode();
			hash = hash * 23 + IsSaved.GetHashCode();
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

			// Accepts any RecipeSummary, including a RecipeDetail, so a detail and a summary with
			// the same four fields compare equal.
			if (obj == null || !(obj is RecipeSummary))
			{
				return false;
			}

			var other = (RecipeSummary)obj;
			return Id == other.Id && IsSaved == other.IsSaved && Name == other.Name && ImageUrl == other.ImageUrl;
		}

        /// <summary>
        /// Builds a card line from time, difficulty and two flags. For example, "25 minutes",
        /// "Easy" and healthy give "25 MINS  |  EASY  |  HEALTHY", and a blank time or difficulty
        /// is skipped.
        /// </summary>
        public static string GetSummary(IRecipeSummary model)
        {
            var summary = new System.Text.StringBuilder();
            if (!string.IsNullOrWhiteSpace(model.TotalTime))
            {
                // Replace runs after upper-casing, so "MINUTES" becomes "MINS" and "1 hour 10
                // minutes" becomes "1 HOUR 10 MINS".
                summary.Append(model.TotalTime.ToUpper().Replace("MINUTE", "MIN"));
            }
            if (!string.IsNullOrWhiteSpace(model.Difficulty))
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append(model.Difficulty.ToUpper());
            }
            if (model.IsHealthy)
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("HEALTHY");
            }
            if (model.IsVegetarian)
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("VEGETARIAN");
            }
            return summary.ToString();
        }
    }
}

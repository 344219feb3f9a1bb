/*
 * Stores a recipe entry as a SQLite row under its own auto-incremented key, separate from the
 * recipe Id, so the same Id can appear in several rows. Equality and hashing use only Id, IsSaved,
 * Name and ImageUrl.
 */
using SQLite;
using GalmeDor.Contracts.Models;
using Newtonsoft.Json;

namespace GalmeDor.Models
{
    public class RecentRecipe : IRecentRecipe
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int RecentRecipeId { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsSaved { get; set; }

        public bool IsMemberRecipe { get; set; }

        public string ImageUrl { get; set; }

        public int Rating { get; set; }

        public string CardLabel { get; set; }

        /// <summary>
        /// Ignore stops SQLite from mapping the interface-typed advert and the computed label below
        /// to columns.
        /// </summary>
        [Ignore]
        public IAdvert InlineAdvert { get; set; }
        public int RatingCount { get; set; }

        [Ignore]
        public string RatingCountLabel
        {
            get
            {
                // A RatingCount of 1 gives "1 rating"; 0 gives "0 ratings" and 12 gives "12
                // ratings".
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
        public string ThumbnailImageUrl { get; set; }

		public override int GetHashCode()
		{
			// Mixes the same four fields that Equals compares, so equal objects hash alike, and
			// skips null strings. For Id 5 and IsSaved false: 17*23+5 = 396, then 396*23+0 = 9108.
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

			// Any RecentRecipe, including a subclass, can match, while the rating, label,
			// thumbnail and advert fields play no part.
			if (obj == null || !(obj is RecentRecipe))
			{
				return false;
			}

			var other = (RecentRecipe)obj;
			return Id == other.Id && IsSaved == other.IsSaved && Name == other.Name && ImageUrl == other.ImageUrl;
		}
	}
}

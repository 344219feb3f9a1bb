/*
 * A recipe category with its description, links, tags, collections and image fields, usable as a
 * compact list item with an inline advert slot. Equality and hashing go by Id, Name and ImageUrl
 * only.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class RecipeCategory : IRecipeCategory, ICompactListItem, IAdvertPlaceholder
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public string WebsiteUrl { get; set; }
        public string ClientId { get; set; }
        public IAdvert InlineAdvert { get; set; }
        /// <summary>
        /// Json.NET cannot create interface elements by itself, so the converter attribute names
        /// RecipeCollection as the concrete type for each IRecipeCollection entry.
        /// </summary>
        [JsonConverter(typeof(Deserialization.ConcreteListTypeConverter<RecipeCollection, IRecipeCollection>))]
        public List<IRecipeCollection> Collections { get; set; }
        public List<string> Tags { get; set; }
        public string ThumbnailImageUrl { get; set; }
        public override int GetHashCode()
        {
            // Starts at 17 and multiplies by 23 before adding each field. Null Name or ImageUrl is
            // skipped, in line with Equals, where two nulls compare equal.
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
            // Description, tags, collections and the other fields take no part, so categories that
            // differ only in those compare equal.
            if (obj == null || !(obj is RecipeCategory))
            {
                return false;
            }

            var other = (RecipeCategory)obj;
            return Id == other.Id && Name == other.Name && ImageUrl == other.ImageUrl;
        }
    }    
}

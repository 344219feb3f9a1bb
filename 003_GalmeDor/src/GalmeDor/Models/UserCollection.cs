/*
 * Stores a collection as a SQLite row keyed by the auto-incremented ClientId, separate from the
 * nullable Id. Recipes and InlineAdvert are not stored as columns. Equality and hashing use
 * ClientId, Name, ImageUrl and the number of recipes, not the recipes themselves.
 */
using GalmeDor.Contracts.Models;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SQLite;
using Newtonsoft.Json;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.Models
{
    public class UserCollection : IUserCollection
    {
        public UserCollection()
        {
           
        }
        
        public int? Id { get; set; }

        /// <summary>
        /// SQLite-net fills ClientId on insert because of AutoIncrement, so a new instance has it
        /// null until it is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? ClientId { get; set; }
        public string Name { get; set; }
        public string WebsiteUrl { get; set; }
        public string ImageUrl { get; set; }

        [Ignore]
        public List<IRecipeSummary> Recipes { get; set; }

        public string ServerLastUpdatedTimestamp { get; set; }
        public bool SyncClientPendingUpload { get; set; }
        public bool SyncPendingServerDelete { get; set; }
        public string VanityRef { get; set; }
        public DateTime Created { get; set; }

        /// <summary>
        /// Explicit interface implementation with its own hidden backing field. Code that goes
        /// through ICompactListItem.Id reads and writes a different int from the public int? Id,
        /// and the two are not kept in step.
        /// </summary>
        [Ignore]
        int ICompactListItem.Id { get; set; }

        [Ignore]
        public IAdvert InlineAdvert { get; set; }
        public string ThumbnailImageUrl { get; set; }

        /// <summary>
        /// Recipes contributes only its size. A null list adds nothing, while an empty list adds a
        /// zero count and so changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            var result = 17;
            if (ClientId != null)
            {
                result = result * 23 + ClientId.GetHashCode();
            }
            if (Name != null)
            {
                result = result * 23 + Name.GetHashCode();
            }
            if (ImageUrl != null)
            {
                result = result * 23 + ImageUrl.GetHashCode();
            }
            if (Recipes != null)
            {
                result = result * 23 + Recipes.Count.GetHashCode();
            }
            return result;
        }

        /// <summary>
        /// Collections with the same key fields and recipe counts are equal even if their recipes
        /// differ. A null list and an empty list are not equal, because null compares unequal to 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || obj as UserCollection == null)
                return false;

            var other = (UserCollection)obj;
            return ClientId == other.ClientId && Name == other.Name && ImageUrl == other.ImageUrl && Recipes?.Count == other.Recipes?.Count;
        }
    }


}

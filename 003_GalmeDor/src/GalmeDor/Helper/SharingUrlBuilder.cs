/*
 * Builds public web links for sharing content items, with one overload per item type. Each
 * overload joins a fixed site root, a path segment and the item's slug or vanity references. It
 * returns null when a needed piece is missing, so callers must be ready for no link.
 */
using System;
using GalmeDor.NewModels.DTO;

namespace GalmeDor.Helper
{
	public static class SharingUrlBuilder
	{
		public static string Create(EditorialList dto)
		{
			// A recipe listing needs both a primary category and its own slug. For example,
			// category slug "desserts" and slug "tart" give the root followed by
			// recipes/desserts/tart.
			if (dto.PrimaryCategory == null || String.IsNullOrEmpty(dto.Slug))
			{
				return null;
			}

			string url = "https://www.recipes.example/" +
				 'r' + "ecipes" + '/' +
				 dto.PrimaryCategory.Slug + '/' +
				 dto.Slug;
			return url;
		}

		public static string Create(Recipe dto)
		{
			if (String.IsNullOrEmpty(dto.Slug))
			{
				return null;
			}

            string url = "https://www.recipes.example/" +
                 'r' + "ecipes" + '/' +
                 dto.Slug;
            return url;
		}

		public static string Create(UserRecipe dto)
		{
			// Both the owner's and the item's vanity references are required, because each fills
			// its own path segment.
			if (String.IsNullOrEmpty(dto.UserVanityRef) || String.IsNullOrEmpty(dto.VanityRef))
			{
				return null;
			}
			
			string url = "https://www.recipes.example/" +
				 'u' + "ser" + '/' +				
				 dto.UserVanityRef + '/' +
				 'r' + "ecipe" + '/' +
				 dto.VanityRef;
			return url;
		}

        public static string Create(NewModels.DTO.UserCollection dto)
		{
            if (String.IsNullOrEmpty(dto.userVanityRef) || String.IsNullOrEmpty(dto.vanityRef))
			{
				return null;
			}
			
			string url = "https://www.recipes.example/" +
				 'u' + "ser" + '/' +				
				 dto.userVanityRef + '/' +
				 'c' + "ollections" + '/' + 
				 dto.vanityRef;
			return url;
		}
	}
}

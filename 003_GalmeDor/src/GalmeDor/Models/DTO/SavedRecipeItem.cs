/*
 * Pairs a saved recipe list item with when it was added.
 */
using System;

namespace GalmeDor.Models.DTO
{
	public class SavedRecipeItem
	{
		public DateTime added { get; set; }
		public RecipeListItem recipe { get; set; }
	}
}

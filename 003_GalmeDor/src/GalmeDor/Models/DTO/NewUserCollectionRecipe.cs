/*
 * Carries only a recipe id, which is the whole payload.
 */
using GalmeDor.Models;

namespace GalmeDor.Models.DTO
{
	public class NewUserCollectionRecipe
	{
		public int id { get; set; }
	}
}

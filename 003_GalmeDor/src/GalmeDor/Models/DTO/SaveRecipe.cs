/*
 * Payload carrying only the id of the recipe to save.
 */
namespace GalmeDor.Models.DTO
{
	public class SaveRecipe
	{
		public int id { get; set; }
	}
}

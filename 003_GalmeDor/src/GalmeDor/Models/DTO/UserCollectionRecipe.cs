/*
 * Refers to one recipe in collection input by id only.
 */
namespace GalmeDor.Models.DTO
{
	public class UserCollectionRecipeInput
	{
		public int id { get; set; }
	}
}

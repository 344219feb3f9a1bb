/*
 * Payload carrying only the new title for a collection.
 */
namespace GalmeDor.Models.DTO
{
	public class UpdateUserCollection
	{
		public string title { get; set; }
	}
}

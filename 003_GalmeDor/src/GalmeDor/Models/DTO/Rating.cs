/*
 * Carries a single nullable integer rating value, null when absent.
 */
namespace GalmeDor.Models.DTO
{
	public class Rating
	{
		public int? data { get; set; }
	}
}

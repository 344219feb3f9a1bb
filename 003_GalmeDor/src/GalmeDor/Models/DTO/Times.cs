/*
 * Cooking and prep ranges as nullable integers, plus total seconds and display text.
 */
namespace GalmeDor.Models.DTO
{
	public class Times
	{
		public int? minCookingTime { get; set; }
		public int? maxCookingTime { get; set; }
		public int? minPrepTime { get; set; }
		public int? maxPrepTime { get; set; }
		public int? totalTimeSeconds { get; set; }
		public string totalTimeText { get; set; }
	}
}

/*
 * Rating summary: total defaults to zero, while stars and average may be null.
 */
namespace GalmeDor.Models.DTO
{
	public class Ratings
	{
		public int total { get; set; }
		public int? stars { get; set; }
		public double? average { get; set; }
	}
}

/*
 * Nutrition values are all strings, so amounts keep whatever units and formatting the JSON gives
 * and are never parsed as numbers.
 */
namespace GalmeDor.Models.DTO
{
	public class Nutrition
	{
		public string addedSugar { get; set; }
		public string carb { get; set; }
		public string fat { get; set; }
		public string fibre { get; set; }
		public string kcalories { get; set; }
		public string protein { get; set; }
		public string salt { get; set; }
		public string saturated { get; set; }
		public string text { get; set; }
	}
}

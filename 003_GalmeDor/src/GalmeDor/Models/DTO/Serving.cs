/*
 * Serving range as nullable minimum and maximum, plus display text.
 */
namespace GalmeDor.Models.DTO
{
	public class Serving
	{
	    public int? minServing { get; set; }
	    public int? maxServing { get; set; }
	    public string servingText { get; set; }
	}
}

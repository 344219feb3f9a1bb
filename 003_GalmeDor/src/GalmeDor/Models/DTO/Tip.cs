/*
 * A recipe tip with string id, title, HTML, text and type reference.
 */
namespace GalmeDor.Models.DTO
{
	public class Tip
	{
	    public string id { get; set; }
	    public string title { get; set; }
	    public string html { get; set; }
	    public string text { get; set; }
	    public GroupReference type { get; set; }
	}
}

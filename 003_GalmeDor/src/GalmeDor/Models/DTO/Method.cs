/*
 * One method step as a title, HTML, plain text and an optional image.
 */
namespace GalmeDor.Models.DTO
{
	public class Method
	{
		public string title { get; set; }
		public string html { get; set; }
		public string text { get; set; }
		public Image image { get; set; }
	}
}

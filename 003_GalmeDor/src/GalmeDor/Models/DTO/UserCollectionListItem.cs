/*
 * Collection summary for listings: id, title, image and metadata.
 */
namespace GalmeDor.Models.DTO
{
	public class UserCollectionListItem
	{
		public int id { get; set; }
		public string title { get; set; }
		public Image image { get; set; }
		public Meta meta{ get; set; }
	}
}

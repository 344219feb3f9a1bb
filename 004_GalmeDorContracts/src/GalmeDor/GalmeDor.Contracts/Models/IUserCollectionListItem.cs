/*
 * Collection list entry with a nullable ID, a name, and website and image URLs.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IUserCollectionListItem : ICompactListItem
    {
        int? Id { get; set; }
        string Name { get; set; }
        string WebsiteUrl { get; set; }
        string ImageUrl { get; set; }
    }
}

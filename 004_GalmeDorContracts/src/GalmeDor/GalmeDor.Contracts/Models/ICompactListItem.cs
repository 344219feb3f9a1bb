/*
 * Shape of a short list entry: id, name, two image links and an inline advert.
 */
namespace GalmeDor.Contracts.Models
{
    public interface ICompactListItem
    {
        int Id { get; set; }
        string Name { get; set; }
        string ImageUrl { get; set; }
        string ThumbnailImageUrl { get; set; }
        IAdvert InlineAdvert { get; set; }
    }
}

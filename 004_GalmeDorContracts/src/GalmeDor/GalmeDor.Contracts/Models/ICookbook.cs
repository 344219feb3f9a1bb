/*
 * Shape of a cookbook in a list: id, title, images and its recipe count.
 */
namespace GalmeDor.Contracts.Models
{
    public interface ICookbook
    {
        int Id { get; set; }
        string Title { get; set; }
        string Image { get; set; }
        int RecipeCount { get; set; }
        string ThumbnailImageUrl { get; set; }
    }
}

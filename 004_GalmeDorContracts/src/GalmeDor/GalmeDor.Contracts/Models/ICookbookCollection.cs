/*
 * Name and image of one cookbook, as GetCookbook returns it.
 */
namespace GalmeDor.Contracts.Models
{
    public interface ICookbookCollection
    {
        string Name { get; set; }
        string ImageUrl { get; set; }
    }
}

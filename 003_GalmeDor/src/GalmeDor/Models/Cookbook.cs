/*
 * A cookbook list entry with id, name, title, two image fields, a thumbnail URL and a recipe
 * count, plus an InlineAdvert slot for advert placement.
 */
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class Cookbook : ICookbook, ICompactListItem, IAdvertPlaceholder
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public IAdvert InlineAdvert { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }
        public int RecipeCount { get; set; }
        public string ThumbnailImageUrl { get; set; }
    }
}

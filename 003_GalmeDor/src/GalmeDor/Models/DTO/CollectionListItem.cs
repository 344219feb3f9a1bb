/*
 * Lighter collection record for lists: it carries recipeCount but no recipes or meta.
 */
namespace GalmeDor.Models.DTO
{
    public class CollectionListItem
    {
        public int id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string url { get; set; }
        public Image image { get; set; }
        public int recipeCount { get; set; }
    }
}

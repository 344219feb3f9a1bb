/*
 * Collection record mapped from JSON. recipeCount is a separate field from the recipes list and is
 * not computed from it.
 */
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class Collection
    {
        public int id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string url { get; set; }
        public Image image { get; set; }
        public Meta meta { get; set; }
        public List<RecipeListItem> recipes { get; set; }
        public int recipeCount { get; set; }
    }
}

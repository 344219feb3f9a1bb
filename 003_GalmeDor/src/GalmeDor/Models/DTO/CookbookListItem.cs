/*
 * Cookbook list entry. Unlike the other records here, image is a plain string rather than an Image
 * object.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO
{
    public class CookbookListItem
    {
        public int id { get; set; }
        public string title { get; set; }
        public string image { get; set; }
        public int recipeCount { get; set; }
    }

}

/*
 * Page of recipe list items in data, with the response meta alongside them.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class CookbookCollection
    {
        public List<RecipeListItem> data { get; set; }
        public ResponseMeta meta { get; set; }
    }

}

/*
 * Wrapper whose results list holds the cookbook entries of a response.
 */
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class Cookbooks
    {
        public List<CookbookListItem> results { get; set; }
    }
}

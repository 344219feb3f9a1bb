/*
 * One page of a cookbook's recipe summaries, with the cookbook's name and image, the total result
 * count, the page number and the page size.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class CookbookCollection : ICookbookCollection
    {
        public CookbookCollection()
        {
            // Recipes starts as an empty list so callers can add to it or enumerate it before data
            // arrives, without meeting null.
            Recipes = new List<IRecipeSummary>();
        }

        public List<IRecipeSummary> Recipes { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public int TotalResults { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }
}

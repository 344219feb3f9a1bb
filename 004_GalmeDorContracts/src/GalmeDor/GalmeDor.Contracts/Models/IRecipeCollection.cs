/*
 * A compact list item for a recipe collection. It adds a description, a web link, tags,
 * categories, a primary category, its recipes and a separate recipe count field.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IRecipeCollection : ICompactListItem
    {
        string Description { get; set; }
        string WebsiteUrl { get; set; }
        List<string> Tags { get; set; }
        List<string> Categories { get; set; }
        string PrimaryCategory { get; set; }
        List<IRecipeSummary> Recipes { get; set; }
        int RecipeCountSummary { get; set; }
    }
}

/*
 * Extends the recipe summary with tags, categories, a primary category, a list of recipes with a
 * separate count field, a type and a selection flag. It also carries a file with its height,
 * width, duration and publish date as ints.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IInspiration : IRecipeSummary
    {
        List<string> Tags { get; set; }
        List<string> Categories { get; set; }
        string PrimaryCategory { get; set; }
        List<IRecipeSummary> Recipes { get; set; }
        int RecipeCountSummary { get; set; }
        InspirationType InspirationType { get; set; }
        bool Selected { get; set; }
        string File { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        int Duration { get; set; }
        int Pubdate { get; set; }
    }
}

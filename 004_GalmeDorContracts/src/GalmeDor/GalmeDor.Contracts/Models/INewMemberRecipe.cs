/*
 * Fields of a recipe a member creates. Unlike IRecipeDetail, its times are ints and its method is
 * a list of string key-value pairs rather than IMethod objects.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface INewMemberRecipe
    {
        string Name { get; set; }
        string Description { get; set; }
        string ImageUrl { get; set; }
        int MinCookingTime { get; set; }
        int MinPrepTime { get; set; }
        int TotalTime { get; set; }
        string Difficulty { get; set; }
        List<IIngredientsGroup> Ingredients { get; set; }
        List<KeyValuePair<string, string>> Method { get; set; }
    }
}

/*
 * The full recipe shown on a detail screen. It extends the summary with ingredient groups, method
 * steps, diet and meal lists, tags and categories, nutrition values, times, servings, diet flags,
 * author fields, related recipes and a preview of reactions.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.NewModels;

namespace GalmeDor.Contracts.Models
{
    public interface IRecipeDetail : IRecipeSummary
    {
        List<IIngredientsGroup> Ingredients { get; set; }
        List<IMethod> Method { get; set; }
        List<string> Diet { get; set; }
        List<string> MealType { get; set; }
        List<string> Tags { get; set; }
        List<string> Categories { get; set; }
        string PrimaryCategory { get; set; }
        /// <summary>
        /// Nutrition values, times and Serves are strings, not numbers, so any arithmetic on them
        /// needs parsing first.
        /// </summary>
        string NutritionAddedSugar { get; set; }
        string NutritionCarb { get; set; }
        string NutritionFat { get; set; }
        string NutritionFibre { get; set; }
        string KCalories { get; set; }
        string NutritionProtein { get; set; }
        string NutritionSalt { get; set; }
        string NutritionSaturated { get; set; }
        string NutritionText { get; set; }
        string TimeMaxPrep { get; set; }
        string TimeMaxCook { get; set; }
        string Serves { get; set; }
        bool IsVegan { get; set; }
        bool IsLowfat { get; set; }
        bool IsGlutenFree { get; set; }
        string AuthorName { get; set; }
        string AuthorSlug { get; set; }
        /// <summary>
        /// Related recipes come as summary objects, while recommended ones come only as id strings
        /// and must be loaded separately.
        /// </summary>
        List<IRecipeSummary> GoesWithRecipes { get; set; }
        List<string> RecomondedRecipesIds { get; set; }
        IReactionCollection ReactionsPreview { get; set; }
    }
}

/*
 * Extends a recipe summary with the full detail of one recipe: ingredient groups, method steps,
 * tag lists, nutrition and timing strings, author, related recipes and a reactions preview.
 * Interface-typed properties carry Json.NET converter attributes that name the concrete class to
 * build. ToRecipeSummary cuts the detail back to a plain RecipeSummary, and GetSummary builds an
 * upper-case line of diet labels from the flags.
 */
using GalmeDor.Contracts.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Text;
using GalmeDor.NewModels;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.Models
{
    public class RecipeDetail : RecipeSummary, IRecipeDetail
    {
		/// <summary>
		/// Each converter pairs a concrete class with the interface the list holds, because
		/// Json.NET cannot create IIngredientsGroup or IMethod elements on its own.
		/// </summary>
		[JsonConverter(typeof(ConcreteListTypeConverter<IngredientsGroup, IIngredientsGroup>))]
		public System.Collections.Generic.List<IIngredientsGroup> Ingredients { get; set; }
        [JsonConverter(typeof(ConcreteListTypeConverter<Method, IMethod>))]
        public List<IMethod> Method { get; set; }
        public List<string> Course { get; set; }
        public List<string> Diet { get; set; }
        public List<string> Event { get; set; }
        public List<string> Planning { get; set; }
        public List<string> Occasions { get; set; }
        public string SkillLevel { get; set; }
        public List<string> MealType { get; set; }
        public List<string> Tags { get; set; }
        public List<string> Categories { get; set; }
        public string PrimaryCategory { get; set; }
        public string NutritionAddedSugar { get; set; }
        public string NutritionCarb { get; set; }
        public string NutritionFat { get; set; }
        public string NutritionFibre { get; set; }
        public string KCalories { get; set; }
        public string NutritionProtein { get; set; }
        public string NutritionSalt { get; set; }
        public string NutritionSaturated { get; set; }
        public string NutritionText { get; set; }
        public string FreezableText { get; set; }
        public string PrepTime { get; set; }
        public string CookTime { get; set; }
        public string TimeMaxPrep { get; set; }
        public string TimeMaxCook { get; set; }
        public string TimeMinPrep { get; set; }
        public string TimeMinCook { get; set; }
        public string CookText { get; set; }
        /// <summary>
        /// True only when both cook-time bounds are null or empty; CookTime and CookText play no
        /// part in this check.
        /// </summary>
        public bool NoCooking { get => string.IsNullOrEmpty(TimeMaxCook) && string.IsNullOrEmpty(TimeMinCook); }
        public string Serves { get; set; }
        public bool IsVegan { get; set; }
        public bool IsLowfat { get; set; }
        public bool IsGlutenFree { get; set; }
        public string AuthorName { get; set; }
        public string AuthorSlug { get; set; }
        
        /// <summary>
        /// Both related-recipe lists are read as RecipeSummary objects through the converter, while
        /// RecomondedRecipesIds holds only id strings.
        /// </summary>
        [JsonConverter(typeof(ConcreteListTypeConverter<RecipeSummary, IRecipeSummary>))]
        public List<IRecipeSummary> GoesWithRecipes { get; set; }
        public List<string> RecomondedRecipesIds { get; set; }

        [JsonConverter(typeof(ConcreteListTypeConverter<RecipeSummary, IRecipeSummary>))]
        public List<IRecipeSummary> AlternativeRecipes { get; set; }

        /// <summary>
        /// This is a single object rather than a list, so ConcreteTypeConverter names
        /// ReactionCollection as the class to build for the interface.
        /// </summary>
        [JsonConverter(typeof(ConcreteTypeConverter<ReactionCollection>))]
        public IReactionCollection ReactionsPreview { get; set; }

        /// <summary>
        /// Copies only the shared summary fields into a new RecipeSummary, leaving detail lists,
        /// SavedRecipeAdded, Targeting, sync flags, stored JSON and InlineAdvert at their defaults.
        /// ImageUrl is read through its getter, so an empty image becomes the placeholder URL in
        /// the copy. When no thumbnail is set, ThumbnailImageUrl copies the raw image value, which
        /// may be null.
        /// </summary>
        public IRecipeSummary ToRecipeSummary()
        {
            return new RecipeSummary
            {
                Id = Id,
                IsMemberRecipe = IsMemberRecipe,
                Name = Name,
                WebsiteUrl = WebsiteUrl,
                ImageUrl = ImageUrl,
                ThumbnailImageUrl = ThumbnailImageUrl,
                Description = Description,
                TotalTime = TotalTime,
                Difficulty = Difficulty,
                IsVegetarian = IsVegetarian,
                IsHealthy = IsHealthy,
                IsSaved = IsSaved,
                RatingCount = RatingCount,
                Rating = Rating,
                CardLabel = CardLabel
            };
        }

        /// <summary>
        /// Joins the flags that are set in a fixed order (HEALTHY, VEGETARIAN, VEGAN, GLUTEN FREE,
        /// LOW FAT), putting two spaces on each side of the bar. A healthy vegan recipe gives
        /// "HEALTHY  |  VEGAN", and no flags gives an empty string. Time and difficulty are left
        /// out, unlike the summary version. model must not be null.
        /// </summary>
        public static string GetSummary(IRecipeDetail model) 
        {
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            if (model.IsHealthy)
            {
                // The separator is added only when text already exists, so the result never starts
                // or ends with a bar.
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("HEALTHY");
            }
            if (model.IsVegetarian)
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("VEGETARIAN");
            }
            if (model.IsVegan)
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("VEGAN");
            }
            if (model.IsGlutenFree)
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("GLUTEN FREE");
            }
            if (model.IsLowfat)
            {
                if (summary.Length > 0) summary.Append("  |  ");
                summary.Append("LOW FAT");
            }
            return summary.ToString();
        }
    }
}

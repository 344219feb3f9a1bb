/*
 * Data for a member-submitted recipe: ratings, whole-number and text time values, diet and health
 * flags, difficulty, and ingredients in titled groups.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class NewMemberRecipe : INewMemberRecipe
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get;set;}
        public string ImageUrl { get; set; }
        public int StarsRating { get; set; }
        public int TotalRatings { get; set; }
        public int MinCookingTime { get; set; }
        public int MinPrepTime { get; set; }
        public string TotalTimeText { get; set; }
        public int TotalTime { get; set; }
        public List<IIngredientsGroup> Ingredients { get; set; }
        /// <summary>
        /// Here the method steps are key-value string pairs rather than the IMethod list that
        /// RecipeDetail uses, so moving between the two shapes needs an explicit mapping.
        /// </summary>
        public List<KeyValuePair<string, string>> Method { get; set; }
        public bool IsVegan { get; set; }
        public bool IsLowfat { get; set; }
        public bool IsGlutenFree { get; set; }
        public string Difficulty { get; set; }
        public bool IsVegetarian { get; set; }
        public bool IsHealthy { get; set; }
    }
}

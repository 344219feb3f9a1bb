/*
 * A minimal search hit holding only a recipe id and name.
 */
namespace GalmeDor.Models
{
    public class RecipeSearchResult : Contracts.Models.IRecipeSearchResult
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

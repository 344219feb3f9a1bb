/*
 * A headed group of structured Ingredient entries, as used by Recipe and UserRecipe.
 */
using System.Collections.Generic;

namespace GalmeDor.NewModels.DTO
{
    public class IngredientsGroup
    {
        public int Id { get; set; }
        public string Heading { get; set; }
        public List<Ingredient> Ingredients { get; set; }
    }
}

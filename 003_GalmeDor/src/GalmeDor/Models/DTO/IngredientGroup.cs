/*
 * Titled group of ingredients. Its list uses Json.NET's default handling, unlike the lists in
 * Ingredient.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class IngredientGroup
    {
        public string title { get; set; }

        public List<Ingredient> ingredients { get; set; }
    }
}

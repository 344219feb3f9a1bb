/*
 * Reads a list response whose recipes sit in the "hydra:member" array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalmeDor.NewModels.DTO
{
    public class RecipesCollection
    {
        [JsonProperty(PropertyName = "hydra:member")]
        public List<Recipe> Recipes { get; set; }
    }
}

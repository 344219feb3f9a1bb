/*
 * Ingredient record mapped from JSON, with metric and imperial text and quantities, flags and a
 * food type reference. It can nest further ingredients, so one ingredient may hold a whole tree of
 * others.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class Ingredient
    {
        public string text { get; set; }
        public string textImperial { get; set; }
        public string adjective { get; set; }
        public string ingredientGroup { get; set; }
        public bool isKeyword { get; set; }
        public bool isMainIngredient { get; set; }

        /// <summary>
        /// Both quantity lists, and the nested ingredients list below, are read through
        /// JsonSingleValueArrayConverter instead of Json.NET's default list handling.
        /// </summary>
        [JsonConverter(typeof(JsonSingleValueArrayConverter<Quantity>))]
        public List<Quantity> quantityImperial { get; set; }

        [JsonConverter(typeof(JsonSingleValueArrayConverter<Quantity>))]
        public List<Quantity> quantityMetric { get; set; }

        public string quantityNumber { get; set; }
        public string quantityText { get; set; }
        public bool showPlural { get; set; }
        public GroupReference foodType { get; set; }

        /// <summary>
        /// Nesting is recursive: each child is itself an Ingredient and may have its own
        /// ingredients.
        /// </summary>
        [JsonConverter(typeof(JsonSingleValueArrayConverter<Ingredient>))]
        public List<Ingredient> ingredients { get; set; }

    }
}

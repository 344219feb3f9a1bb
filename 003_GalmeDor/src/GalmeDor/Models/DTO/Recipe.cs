/*
 * Full recipe as read from JSON, combining image, metadata, times, serving, nutrition, ingredient
 * groups, method steps, tips, related lists and ratings. Its list properties use the single-value
 * converter, so a lone object and an array both produce a list. Nullable counts stay null when
 * absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GalmeDor;
using GalmeDor.Models;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.Models.DTO
{
	public class Recipe
	{
		public int id { get; set; }
		public string title { get; set; }
		public string description { get; set; }
		public string url { get; set; }
		public Image image { get; set; }
		public Meta meta { get; set; }
		public Times times { get; set; }
		public Serving serving { get; set; }
		public Nutrition nutrition { get; set; }
		public string freezeableText { get; set; }
		public string tasterComment { get; set; }
		[JsonConverter (typeof(JsonSingleValueArrayConverter<IngredientGroup>))]
		public List<IngredientGroup> ingredientGroups { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<Method>))]
		public List<Method> method { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<Tip>))]
		public List<Tip> tips { get; set; }
		public Related related { get; set; }
		public int? commentCount { get; set; }
		public Ratings ratings { get; set; }
	}

}

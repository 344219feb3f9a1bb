/*
 * Groups of related recipe list items. Each list uses the single-value converter, so a lone
 * related entry still becomes a one-item list.
 */
using System.Collections.Generic;
using GalmeDor.Models;
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO
{
	public class Related
	{
		[JsonConverter(typeof(JsonSingleValueArrayConverter<RecipeListItem>))]
		public List<RecipeListItem> recipesGoesWith { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<RecipeListItem>))]
		public List<RecipeListItem> techniquesUsed { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<RecipeListItem>))]
		public List<RecipeListItem> relatedIndividuals { get; set; }
	}
}

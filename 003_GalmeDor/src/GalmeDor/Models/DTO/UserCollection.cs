/*
 * A user's collection with title, url, metadata, image and recipes. A lone recipe object and an
 * array both deserialize into the recipes list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GalmeDor;
using GalmeDor.Models;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.Models.DTO
{
	public class UserCollection
	{
		public int id { get; set; }
		public string title { get; set; }
		public string url { get; set; }
		public Meta meta { get; set; }
		public Image image { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<RecipeListItem>))]
		public List<RecipeListItem> recipes { get; set; }
	}
}

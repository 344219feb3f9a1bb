/*
 * Holds descriptive metadata attached to recipes, collections and list items: timestamps, tags and
 * keywords, authorship, publication and classification groups.
 */
using System.Collections.Generic;
using System.Dynamic;
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GalmeDor.Models.DTO
{
	public class Meta
	{
		/// <summary>
		/// created and changed stay as raw strings, and no date parsing happens here.
		/// </summary>
		public string created { get; set; }
		public string changed { get; set; }
		/// <summary>
		/// user is nullable, so a missing value stays null rather than becoming zero.
		/// </summary>
		public int? user { get; set; }
		/// <summary>
		/// This list, and every other list marked with the single-value converter, accepts a lone
		/// value or an array and always ends up as a list.
		/// </summary>
		[JsonConverter(typeof(JsonSingleValueArrayConverter<string>))]
	    public List<string> tags { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<string>))]
	    public List<string> keywords { get; set; }
		public GroupReference author { get; set; }
	    public bool? authorLink { get; set; }
	    public GroupReference publication { get; set; }
		public string copyright { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<string>))]
	    public List<string> keyword { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> course { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> diet { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> @event { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> planning { get; set; }
		/// <summary>
		/// dish and mood are single references with no converter, so the JSON must give an object
		/// rather than an array.
		/// </summary>
		public GroupReference dish { get; set; }
		public GroupReference mood { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> occasions { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> contentGroup { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<GroupReference>))]
	    public List<GroupReference> skillLevel { get; set; }
		/// <summary>
		/// targeting is read into a dynamic object, so whatever keys the JSON holds are kept
		/// without a fixed shape.
		/// </summary>
		[JsonConverter(typeof(ExpandoObjectConverter))]
		public ExpandoObject targeting { get; set; }
	}
}

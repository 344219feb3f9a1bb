/*
 * Category record mapped from JSON, with two images, meta data and its list of collections.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class Category
    {
        public int id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string url { get; set; }
        public Image image { get; set; }
		public Image hubImage { get; set; }
		public Meta meta { get; set; }

        /// <summary>
        /// collections is read through JsonSingleValueArrayConverter instead of Json.NET's default
        /// list handling.
        /// </summary>
        [JsonConverter(typeof(JsonSingleValueArrayConverter<Collection>))]
        public List<Collection> collections { get; set; }
    }
}

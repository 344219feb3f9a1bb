/*
 * Search response envelope that adds a facets list to the inherited results and meta, read through
 * JsonSingleValueArrayConverter<Facet>.
 */
using GalmeDor.Models.Deserialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO
{
    public class SearchRootObject<T> : ApiRootObject<T> where T : class
    {
        [JsonConverter(typeof(JsonSingleValueArrayConverter<Facet>))]
        public List<Facet> facets { get; set; }
    }
}

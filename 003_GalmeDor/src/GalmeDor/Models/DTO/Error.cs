/*
 * Error response records. Error holds status, description, stack, code and parameter name, plus a
 * list of per-field ErrorItem messages.
 */
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
    public class ErrorItem
    {
        public string field { get; set; }
        public string message { get; set; }
    }

    public class Error
    {
        public string status { get; set; }
        public string description { get; set; }
        public string stack { get; set; }
        public string code { get; set; }
        public string paramName { get; set; }

        /// <summary>
        /// errors is read through JsonSingleValueArrayConverter rather than Json.NET's default list
        /// handling.
        /// </summary>
        [JsonConverter(typeof(JsonSingleValueArrayConverter<ErrorItem>))]
        public List<ErrorItem> errors { get; set; }
    }


}

/*
 * Event record whose JsonProperty attributes set lower-case wire names; Properties is a nested
 * object, and EventTimeMillis is a long, so values beyond the int range fit.
 */
using System;
using Newtonsoft.Json;

namespace GalmeDor.NewModels.DTO.DataWarehouse
{
    public class Message
    {
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }
        [JsonProperty(PropertyName = "action")]
        public string Action { get; set; }
        [JsonProperty(PropertyName = "event")]
        public string Event { get; set; }
        [JsonProperty(PropertyName = "properties")]
        public Properties Properties { get; set; }
        [JsonProperty(PropertyName = "eventTimeMillis")]
        public long EventTimeMillis { get; set; }
    }
}

/*
 * Account profile as read from JSON. roles accepts a single string or an array through the
 * single-value converter, and status is a plain boolean.
 */
using System.Collections.Generic;
using GalmeDor.Models.Deserialization;
using GalmeDor.Models;
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO
{
	public class User
	{
		public int id { get; set; }
		public string username { get; set; }
		public string email { get; set; }
		public bool status { get; set; }
		public Image image { get; set; }
		public bool optOut { get; set; }
		[JsonConverter(typeof(JsonSingleValueArrayConverter<string>))]
		public List<string> roles { get; set; }
		public string timezone { get; set; }
	}
}

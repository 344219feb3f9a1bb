/*
 * Holds targeting keys as lists of strings, with property names matching the JSON keys as they
 * stand, including snake_case names and short ones such as kw and occas. Unlike Meta's lists,
 * these have no single-value converter, so each value must arrive as a JSON array.
 */
using System.Collections.Generic;

namespace GalmeDor.Models.DTO
{
	public class Targeting
	{
		public List<string> recipe_id { get; set; }
		public List<string> legacy_id { get; set; }
		public List<string> planning { get; set; }
		public List<string> cuisine { get; set; }
		public List<string> preparation { get; set; }
		public List<string> main_ingredient { get; set; }
		public List<string> collections { get; set; }
		public List<string> diet { get; set; }
		public List<string> dish { get; set; }
		public List<string> mood { get; set; }
		public List<string> occas { get; set; }
		public List<string> course { get; set; }
		public List<string> skill_level { get; set; }
		public List<string> author { get; set; }
		public List<string> publication { get; set; }
		public List<string> kw { get; set; }
		public List<string> publication_year { get; set; }
		public List<string> publication_month { get; set; }
		public List<string> ingred { get; set; }
		public List<string> pagename { get; set; }
	}
}

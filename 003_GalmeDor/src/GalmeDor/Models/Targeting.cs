/*
 * Ad targeting values, with each key holding a list of strings. The property names keep their
 * lower-case and underscore spelling, and no JsonProperty attribute renames them, so serialised
 * keys match them as written.
 */
using GalmeDor.Contracts.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    /// <summary>
    /// No list is initialised, so each key stays null until it is set.
    /// </summary>
    public class Targeting : ITargeting
    {
        public List<String> recipe_id { get; set; }
        public List<String> dish { get; set; }
        public List<String> mood { get; set; }
        public List<String> occas { get; set; }
        public List<String> course { get; set; }
        public List<String> skill_level { get; set; }
        public List<String> author { get; set; }
        public List<String> publication { get; set; }
        public List<String> kw { get; set; }
        public List<String> publication_year { get; set; }
        public List<String> publication_month { get; set; }
        public List<String> ingred { get; set; }
        public List<String> pagename { get; set; }
    }
}

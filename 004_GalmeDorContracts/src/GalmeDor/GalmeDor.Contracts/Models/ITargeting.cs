/*
 * Targeting contract in which each of its thirteen members is a settable list of strings, with
 * lowercase names, some of them using underscores. IRecipeSummary carries targeting in a different
 * form, as a Dictionary of string arrays.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface ITargeting
    {
        List<string> author { get; set; }
        List<string> course { get; set; }
        List<string> dish { get; set; }
        List<string> ingred { get; set; }
        List<string> kw { get; set; }
        List<string> mood { get; set; }
        List<string> occas { get; set; }
        List<string> pagename { get; set; }
        List<string> publication { get; set; }
        List<string> publication_month { get; set; }
        List<string> publication_year { get; set; }
        List<string> recipe_id { get; set; }
        List<string> skill_level { get; set; }
    }
}

/*
 * Groups the lists that feed the home page sections. Nothing is initialised here, so each list
 * stays null until it is assigned.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class HomepageLists : IHomepageLists
    {
        public List<IRecipeCollection> CollectionOfTheMonth { get; set; }
        public List<IRecipeSummary> LatestRecipes { get; set; }
        public List<IRecipeCategory> PopularCatergories { get; set; }
        public List<IRecipeSummary> PopularRecipes { get; set; }
        public List<IRecipeSummary> PopularMemberRecipes { get; set; }
        public List<string> CategoryIds { get; set; }
    }
}

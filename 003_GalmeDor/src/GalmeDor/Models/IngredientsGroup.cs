/*
 * A group of ingredient lines, held as plain strings, under an optional title.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Models
{
    public class IngredientsGroup : IIngredientsGroup
    {
        public List<string> Ingredients { get; set; }
        public string Title { get; set; }
        public bool HasTitle
        {
            get
            {
                // Only a null or empty title hides it, so a title made of spaces still counts as
                // one.
                return !string.IsNullOrEmpty(Title);
            }
        }
    }
}

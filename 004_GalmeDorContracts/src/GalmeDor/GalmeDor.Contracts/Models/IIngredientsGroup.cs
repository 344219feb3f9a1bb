/*
 * A titled group of ingredient lines, each kept as a plain string.
 */
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IIngredientsGroup
    {
        List<string> Ingredients { get; set; }
        string Title { get; set; }
    }
}

/*
 * One ingredient line, with its text and separate imperial and metric quantity strings.
 */
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class Ingredient : IIngredient
    {
        public string Text { get; set; }
        public string QuantityImperial { get; set; }
        public string QuantityMetric { get; set; }
    }
}

/*
 * Concrete IIngredientsGroup that holds ingredient lines as plain strings under an optional title.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.Models;

namespace GalmeDor.NewModels.DTO
{
    public class BasicIngredientsGroup
        : IIngredientsGroup
    {
        public List<string> Ingredients { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// False when Title is null or empty.
        /// </summary>
        public bool HasTitle => string.IsNullOrEmpty(Title) == false;
    }
}

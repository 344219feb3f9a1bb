/*
 * Recipe summary contract with rating and rating count, timing, difficulty, dietary flags, links,
 * targeting, a serialized detail payload and sync flags. Through ISavable it also carries the
 * saved flag and the compact list item members.
 */
using System;
using System.Collections.Generic;

namespace GalmeDor.Contracts.Models
{
    public interface IRecipeSummary : ISavable
    {
        int Rating { get; set; }
        int RatingCount { get; set; }
        string TotalTime { get; set; }
        string Difficulty { get; set; }
        bool IsVegetarian { get; set; }
        bool IsHealthy { get; set; }
        string Description { get; set; }
        string WebsiteUrl { get; set; }
        bool IsMemberRecipe { get; set; }
        DateTime SavedRecipeAdded { get; set; }
        /// <summary>
        /// Getter only, so implementations derive this label rather than store it.
        /// </summary>
        string RatingCountLabel { get; }
        string CardLabel { get; set; }
        Dictionary<string, string[]> Targeting { get; set; }
        string RecipeDetailJson { get; set; }
        int RecipeSummaryVersion { get; set; }
        bool SyncPendingServerDelete { get; set; }
        bool SyncClientPendingAdd { get; set; }
    }
}

/*
 * Keeps four lists (the collection of the month, the latest recipes, the popular categories and
 * the popular recipes) as JSON strings in the platform settings store, each paired with a UTC
 * expiry time stored under its own key. Each list setter first stamps its expiry (one hour ahead
 * for latest recipes, six hours for the others) and then writes the serialized list. Each getter
 * reads the JSON back into the concrete model type and returns it cast to the interface. Each
 * Expired flag compares the stored expiry with the current UTC time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalmeDor.Contracts.Models;
using GalmeDor.Models;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GalmeDor
{
    public static class Caches
    {
        private const string CollectionOfTheMonthExpiresKey = "collectionofthemonth_expires";
        /// <summary>
        /// Each expiry default is DateTime.MinValue, so a list that was never written reads as
        /// expired.
        /// </summary>
        private static readonly DateTime CollectionOfTheMonthExpiresDefault = DateTime.MinValue;
        /// <summary>
        /// Each list default is empty, so its getter sees an empty string and returns an empty list
        /// instead of deserializing.
        /// </summary>
        private static readonly string CollectionOfTheMonthDefault = string.Empty;
        private const string CollectionOfTheMonthKey = "collectionofthemonth";
        private const string LatestRecipesExpiresKey = "latestrecipe_expires";
        private static readonly DateTime LatestRecipesExpiresDefault = DateTime.MinValue;
        private static readonly string LatestRecipesDefault = string.Empty;
        private const string LatestRecipesKey = "latestrecipe";
        private const string PopularCatergoriesExpiresKey = "popularcatergories_expires";
        private static readonly DateTime PopularCatergoriesExpiresDefault = DateTime.MinValue;
        private static readonly string PopularCatergoriesDefault = string.Empty;
        private const string PopularCatergoriesKey = "popularcatergories";
        private const string PopularRecipesExpiresKey = "popularrecipe_expires";
        private static readonly DateTime PopularRecipesExpiresDefault = DateTime.MinValue;
        private static readonly string PopularRecipesDefault = string.Empty;
        private const string PopularRecipesKey = "popularrecipe";

        /// <summary>
        /// The store is fetched from CrossSettings on every access rather than held in a field.
        /// </summary>
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }

        private static DateTime CollectionOfTheMonthExpires
        {
            get
            {
                return AppSettings.GetValueOrDefault(CollectionOfTheMonthExpiresKey,
                    CollectionOfTheMonthExpiresDefault);
            }
            set { AppSettings.AddOrUpdateValue(CollectionOfTheMonthExpiresKey, value); }
        }

        public static List<IRecipeCollection> CollectionOfTheMonth
        {
            get
            {
                // For example, if nothing is stored, s is "" and the getter returns a new empty
                // list. If a list was stored, the JSON is deserialized as RecipeCollection
                // objects.
                var s = AppSettings.GetValueOrDefault(CollectionOfTheMonthKey, CollectionOfTheMonthDefault);
                var settings = string.IsNullOrEmpty(s)
                    ? new List<RecipeCollection>()
                    : JsonConvert.DeserializeObject<List<RecipeCollection>>(s);
                // A new list is built on each read, so adding to or removing from the returned
                // list changes nothing in the store until it is assigned back.
                return settings.Select(item => (IRecipeCollection)item).ToList();
            }
            set
            {
                // Update expiration first to avoid acccessing cache on OnChange
                CollectionOfTheMonthExpires = DateTime.UtcNow.AddHours(Convert.ToDouble(6));

                // The list is serialized from its runtime objects, but the getter reads it back as
                // RecipeCollection, so only the properties that type can bind survive the round
                // trip.
                var s = JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(CollectionOfTheMonthKey, s);
            }
        }

        public static bool CollectionOfTheMonthExpired
        {
            // For example, with an expiry of 12:00 and a current time of 12:30, the difference is
            // -0.5 hours, so the list is expired. At exactly 12:00 the difference is 0, which is
            // not below 0, so the list is not yet expired.
            get { return (CollectionOfTheMonthExpires - DateTime.UtcNow).TotalHours < 0; }
        }

        private static DateTime LatestRecipesExpires
        {
            get { return AppSettings.GetValueOrDefault(LatestRecipesExpiresKey, LatestRecipesExpiresDefault); }
            set { AppSettings.AddOrUpdateValue(LatestRecipesExpiresKey, value); }
        }

        public static List<IRecipeSummary> LatestRecipes
        {
            get
            {
                var s = AppSettings.GetValueOrDefault(LatestRecipesKey, LatestRecipesDefault);
                var settings = string.IsNullOrEmpty(s)
                    ? new List<RecipeSummary>()
                    : JsonConvert.DeserializeObject<List<RecipeSummary>>(s);
                // This is the same pattern as CollectionOfTheMonth but with RecipeSummary as the
                // concrete type. PopularRecipes shares that type but uses its own keys.
                return settings.Select(item => (IRecipeSummary)item).ToList();
            }
            set
            {
                // Update expiration first to avoid acccessing cache on OnChange
                LatestRecipesExpires = DateTime.UtcNow.AddHours(Convert.ToDouble(1));

                var s = JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(LatestRecipesKey, s);
            }
        }

        public static bool LatestRecipesExpired
        {
            // This flag reads LatestRecipesExpires, which only the LatestRecipes setter updates.
            get { return (LatestRecipesExpires - DateTime.UtcNow).TotalHours < 0; }
        }

        private static DateTime PopularCatergoriesExpires
        {
            get
            {
                return AppSettings.GetValueOrDefault(PopularCatergoriesExpiresKey, PopularCatergoriesExpiresDefault);
            }
            set { AppSettings.AddOrUpdateValue(PopularCatergoriesExpiresKey, value); }
        }

        public static List<IRecipeCategory> PopularCatergories
        {
            get
            {
                var s = AppSettings.GetValueOrDefault(PopularCatergoriesKey, PopularCatergoriesDefault);
                var settings = string.IsNullOrEmpty(s)
                    ? new List<RecipeCategory>()
                    : JsonConvert.DeserializeObject<List<RecipeCategory>>(s);
                // The stored JSON is deserialized as RecipeCategory before each item is cast to
                // the interface.
                return settings.Select(item => (IRecipeCategory)item).ToList();
            }
            set
            {
                // Update expiration first to avoid acccessing cache on OnChange
                PopularCatergoriesExpires = DateTime.UtcNow.AddHours(Convert.ToDouble(6));

                var s = JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(PopularCatergoriesKey, s);
            }
        }

        public static bool PopularCatergoriesExpired
        {
            // This follows the same check as CollectionOfTheMonthExpired: the list counts as
            // expired once the stored expiry is strictly earlier than now.
            get { return (PopularCatergoriesExpires - DateTime.UtcNow).TotalHours < 0; }
        }

        private static DateTime PopularRecipesExpires
        {
            get { return AppSettings.GetValueOrDefault(PopularRecipesExpiresKey, PopularRecipesExpiresDefault); }
            set { AppSettings.AddOrUpdateValue(PopularRecipesExpiresKey, value); }
        }

        public static List<IRecipeSummary> PopularRecipes
        {
            get
            {
                var s = AppSettings.GetValueOrDefault(PopularRecipesKey, PopularRecipesDefault);
                var settings = string.IsNullOrEmpty(s)
                    ? new List<RecipeSummary>()
                    : JsonConvert.DeserializeObject<List<RecipeSummary>>(s);
                // This getter reads its own key, so it never returns the data stored under
                // LatestRecipes, even though both hold RecipeSummary lists.
                return settings.Select(item => (IRecipeSummary)item).ToList();
            }
            set
            {
                // Update expiration first to avoid acccessing cache on OnChange
                PopularRecipesExpires = DateTime.UtcNow.AddHours(Convert.ToDouble(6));

                var s = JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(PopularRecipesKey, s);
            }
        }

        public static bool PopularRecipesExpired
        {
            // The six-hour window from the PopularRecipes setter applies here. An expiry that was
            // never stored reads as expired.
            get { return (PopularRecipesExpires - DateTime.UtcNow).TotalHours < 0; }
        }
    }
}

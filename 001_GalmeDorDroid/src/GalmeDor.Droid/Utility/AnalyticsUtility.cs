/*
 * Builds the deep-link and cook-mode analytics events. Each deep link shares one category and is
 * told apart by its label. Links without a numeric id report 0 as the value. Video links fold the
 * media id into the label instead.
 */
using GalmeDor.Models;

namespace GalmeDor.Utility
{
    // The analytics events of deep links and cook mode.
    public static class AnalyticsUtility
    {
        private const string DeepLink = "Deeplink";

        /// <summary>
        /// Value 0 marks a link with no numeric target.
        /// </summary>
        public static AnalyticsEvent CreateHomeDeepLinkEvent() => new AnalyticsEvent(DeepLink, "Home", 0);

        public static AnalyticsEvent CreateRecipeDeepLinkEvent(int recipeId) => new AnalyticsEvent(DeepLink, "Recipe", recipeId);

        public static AnalyticsEvent CreateMemberRecipeDeepLinkEvent(int recipeId) => new AnalyticsEvent(DeepLink, AnalyticsConstants.MemberRecipes, recipeId);

        public static AnalyticsEvent CreateCollectionDeepLinkEvent(int collectionId) => new AnalyticsEvent(DeepLink, AnalyticsConstants.RecipeCollections, collectionId);

        /// <summary>
        /// The media id is a string, so it goes into the label, as in "&lt;RecipeVideo&gt; - abc",
        /// while the value stays 0.
        /// </summary>
        public static AnalyticsEvent CreateVideoDeepLinkEvent(string mediaId) => new AnalyticsEvent(DeepLink, AnalyticsConstants.RecipeVideo + " - " + mediaId, 0);

        public static AnalyticsEvent CreateVideosDeepLinkEvent() => new AnalyticsEvent(DeepLink, "How-to videos", 0);

        public static AnalyticsEvent CreateWebinarDeepLinkEvent(string mediaId) => new AnalyticsEvent(DeepLink, AnalyticsConstants.WebinarsVideo + " - " + mediaId, 0);

        public static AnalyticsEvent CreateWebinarsDeepLinkEvent() => new AnalyticsEvent(DeepLink, "Masterclasses", 0);

        /// <summary>
        /// The screen name is the label, and the value is always 1.
        /// </summary>
        public static AnalyticsEvent CreateCookModeStartedEvent(string screenName) => new AnalyticsEvent("Cook mode started", screenName, 1);
    }
}

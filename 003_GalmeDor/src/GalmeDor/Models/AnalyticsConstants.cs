/*
 * String constants used as analytics action and label names, grouped by screen area: recipe lists,
 * video, inspiration, comments, onboarding and subscription actions. Each value is itself the
 * reported text, so any change to spelling or case changes what gets reported. Because they are
 * const, other assemblies that reference them keep the value they were compiled with until they
 * are rebuilt.
 */
namespace GalmeDor.Models
{
    public class AnalyticsConstants
    {
        /// <summary>
        /// Labels for the recipe list sections.
        /// </summary>
        public const string NewRecipes = "New recipes";
        public const string RecentRecipes = "Latest recipes";
        public const string SavedRecipes = "My saved recipes";
        public const string PopularRecipes = "Most popular recipes";
		public const string Categories = "Categories";
		public const string RecipeCollections = "Recipe collections";
		public const string MyCollections = "My collections";
		public const string MemberRecipes = "Member recipes";

        /// <summary>
        /// Names for video sections and the click actions recorded on them.
        /// </summary>
        public const string WebinarsVideo = "Masterclass Video";
        public const string RecipeVideo = "Recipe Video";
        public const string FeaturedVideos = "Featured Video";
        public const string VideoClick = "Video Click";
        public const string FeaturedVideoClick = "Featured Video Click"; 
        public const string MasterclassClick = "Masterclass Click";
        public const string WatchNow = "Watch Now";

        public const string InspirationRecipe = "Inspiration Recipe";
        public const string InspirationCollections = "Inspiration Collections";
        public const string InspirationVideo = "Inspiration Video";

        public const string CommentReports = "Comments - Report";

        public const string ViewAllComments = "View All Comments";
        public const string LikeComments = "Like Comment";
        public const string DislikeComments = "Dislike Comment";

        /// <summary>
        /// Onboarding values are lower-case single words, unlike the capitalised labels elsewhere
        /// in this class.
        /// </summary>
        public const string OnboardingAnnualOfferSelected = "annual";
        public const string OnboardingMonthlyOfferSelected = "monthly";
        public const string OnBoardingFirstOpen = "first open";

        /// <summary>
        /// Generic action names for subscription, navigation and search events.
        /// </summary>
        public const string ReasonForCancellation = "Reason for cancellation";
        public const string SwitchSubscription = "Switch Subscription";
        public const string SubscriptionClick = "Subscription click";
        public const string ButtonClick = "Button click";
        public const string LinkClick = "Link click";
        public const string ViewAll = "View all";
        public const string Search = "Search";
	}
}

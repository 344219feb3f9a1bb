/*
 * Opens the system share chooser with a plain-text intent whose subject is the title and whose
 * text is the URL. Recipe and collection shares send a share analytics event, but only when the
 * chooser was actually started. Playlist shares send none.
 */
using Android.Content;
using AndroidX.Fragment.App;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels.JWPlayer;
using GalmeDor.Driod.Helpers;
using GalmeDor.Models;

namespace GalmeDor.Droid.Helpers
{
    // The system share sheet for a recipe, a collection, a playlist or a link.
    public static class Sharing
    {
        public static void ShowShareSheet(Fragment fragment, IRecipeSummary recipe, string screenName)
        {
            // A null recipe gives a null URL, so the core overload returns false and recipe.Name
            // is never read on the analytics line.
            if (ShowShareSheet(fragment, recipe?.WebsiteUrl, recipe?.Name))
                AnalyticsHelper.SendEventShare(new AnalyticsEvent("Share recipe", recipe.Name, recipe.Id), screenName);
        }

        public static void ShowShareSheet(Fragment fragment, IUserCollection collection, string screenName)
        {
            // A collection without a ClientId is reported with 0 as the event value.
            if (ShowShareSheet(fragment, collection?.WebsiteUrl, collection?.Name))
                AnalyticsHelper.SendEventShare(new AnalyticsEvent("Share collection", collection.Name, collection.ClientId ?? 0), screenName);
        }

        public static void ShowShareSheet(Fragment fragment, IPlaylist playlist)
        {
            ShowShareSheet(fragment, playlist?.Url, playlist?.Name);
        }

        /// <summary>
        /// Returns true only when the chooser was started. It returns false when the fragment is
        /// not attached to an activity or the URL is null or empty.
        /// </summary>
        public static bool ShowShareSheet(Fragment fragment, string url, string title)
        {
            if (fragment?.Activity == null || string.IsNullOrEmpty(url))
                return false;

            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            // A null title becomes an empty subject rather than a missing extra.
            intent.PutExtra(Intent.ExtraSubject, title ?? string.Empty);
            intent.PutExtra(Intent.ExtraText, url);
            // The chooser makes the user pick a target app on every share instead of reusing a
            // default.
            fragment.Activity.StartActivity(Intent.CreateChooser(intent, "Share"));
            return true;
        }
    }
}

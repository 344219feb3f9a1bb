/*
 * Handles the result of a Firebase pending dynamic link lookup. On success it parses the link and,
 * when the host matches the expected domain, picks targets by path fragments and hands each one to
 * the navigation helper. Recipe, video and masterclass routing live in private async helpers that
 * send their own analytics events. They resolve view models from the default SimpleIoc container
 * and load playlists on demand when the home screen has none. Failure only logs the exception
 * message.
 */
namespace GalmeDor.Droid.Activities
{
    using System;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Net.Http;
    using Android.Gms.Tasks;
    using Android.Net;
    using Firebase.DynamicLinks;
    using GalaSoft.MvvmLight.Ioc;
    using GalmeDor.Contracts.NewModels.JWPlayer;
    using GalmeDor.Driod.Helpers;
    using GalmeDor.Models;
    using GalmeDor.Models.Collections;
    using GalmeDor.Services;
    using GalmeDor.Utility;
    using GalmeDor.ViewModels;

    /// <summary>
    /// Implements both listener interfaces so one instance can serve a task's success and failure
    /// callbacks, deriving from Java.Lang.Object as Java-bound types must.
    /// </summary>
    public class OnDynamicLinkListener :
        Java.Lang.Object,
        IOnSuccessListener,
        IOnFailureListener
    {
        #region Fields

        private Android.Net.Uri dataUri;
        private bool intentStatus;

        #endregion

        #region Properties

        /// <summary>
        /// Resolved from the default SimpleIoc container on every access, so these view models must
        /// be registered before a link arrives.
        /// </summary>
        public static AppShellViewModel AppShell
          =>  SimpleIoc.Default.GetInstance<AppShellViewModel>();

        public static HomeViewModel HomeViewModel
            => SimpleIoc.Default.GetInstance<HomeViewModel>();

        public static VideosViewModel VideosViewModel
            => SimpleIoc.Default.GetInstance<VideosViewModel>();

        public static PlaylistViewModel PlaylistViewModel
            => SimpleIoc.Default.GetInstance<PlaylistViewModel>();

        #endregion

        #region Methods

        public void OnFailure(Java.Lang.Exception e)
        {
            Logger.Log("Fail to find dynamic link - " + e.Message);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // The result is cast straight to pending link data, and data is null when no link was
            // pending.
            PendingDynamicLinkData data = (PendingDynamicLinkData)result;
            Android.Net.Uri deeplink = data?.Link;
            if (data != null)
            {
                // Converted to System.Uri so the query string can be parsed into a name/value
                // collection and the path split into segments.
                System.Uri urlData = new System.Uri(deeplink.ToString());

                /* parsing the query string */
                NameValueCollection queryString = urlData.ParseQueryString();

                // Host is matched case-insensitively as a substring, so subdomains also match, and
                // links to any other host are ignored.
                if (urlData.Host.ToLower().Contains("elsavex.com"))
                {
                    int queryId = 0;

                    var absolutePath = deeplink.Path;
                    var subType = "";
                    // Segments keep their trailing slash: for /recipes/collection/?id=12 they are
                    // "/", "recipes/", "collection/", so subType becomes "collection". A last
                    // segment without a slash, as in /recipes/collection, becomes an empty string,
                    // which the recipe switch treats as a plain recipe.
                    if (urlData.Segments.Length > 2)
                        subType = urlData.Segments[2];
                    if (subType.Contains("/"))
                        subType = subType.Replace("/", string.Empty);
                    else
                        subType = "";

                    AnalyticsEvent analyticsEvent = null;
                    // A missing or non-numeric id leaves queryId at 0.
                    int.TryParse(queryString["id"], out queryId);
                    // These are independent ifs, not else-ifs, so a path containing several
                    // fragments triggers each matching navigation in turn.
                    if (absolutePath.Contains("/home") || absolutePath.Contains("/home/"))
                    {
                        analyticsEvent = AnalyticsUtility.CreateHomeDeepLinkEvent();
                        NavigationHelper.NavigateHomePage();
                    }
                    // Only the home and howto branches set analyticsEvent here, because the
                    // recipe, video and masterclass helpers send their own events.
                    if (absolutePath.Contains("/recipes/") || absolutePath.Contains("/recipe/") || absolutePath.Contains("/recipe") || absolutePath.Contains("/recipes"))
                    {
                        DeeplinkToRecipe(subType, queryId, absolutePath);
                    }
                    if (absolutePath.Contains("/videos"))
                    {
                        string queryIdFromQuery = queryString["id"];
                        DeepLinkToVideo(queryIdFromQuery);
                    }
                
                    if (absolutePath.Contains("/howto"))
                    {
                        analyticsEvent = AnalyticsUtility.CreateVideosDeepLinkEvent();
                        string queryIdFromQuery = queryString["id"];
                        DeepLinkToVideo(queryIdFromQuery);
                    }

                    if (absolutePath.Contains("/masterclasses"))
                    {
                        string queryIdFromQuery = queryString["id"];
                        DeepLinkToMasterclass(queryIdFromQuery);
                    }

                    if (analyticsEvent != null)
                        AnalyticsHelper.SendEventUrbanAirship(analyticsEvent, "Deeplink");
                }
            }
        }

        private async void DeeplinkToRecipe(string subType, int queryId, string absolutePath)
        {
            // Any path containing "user" is routed as a member recipe before subType is
            // considered, passing true as the third navigation argument where plain recipes pass
            // false.
            if (absolutePath.Contains("user"))
            {
                AnalyticsHelper.SendEventUrbanAirship(AnalyticsUtility.CreateMemberRecipeDeepLinkEvent(queryId), "Deeplink");
                // isSaved is true exactly when the local saved-recipe lookup returns a non-null
                // entry.
                bool isSaved = await AppShell.GalmeDorService.GetSavedRecipeLocal(queryId) != null ? true : false;
                NavigationHelper.NavigateRecipeDetails(queryId, isSaved, true);
            }
            else
            {
                // A subType other than empty or "collection" matches no case, so nothing is sent
                // or navigated.
                switch (subType)
                {
                    case "":
                        AnalyticsHelper.SendEventUrbanAirship(AnalyticsUtility.CreateRecipeDeepLinkEvent(queryId), "Deeplink");
                        bool isSaved = await AppShell.GalmeDorService.GetSavedRecipeLocal(queryId) != null ? true : false;
                        NavigationHelper.NavigateRecipeDetails(queryId, isSaved, false);

                        break;
                    case "collection":
                        AnalyticsHelper.SendEventUrbanAirship(AnalyticsUtility.CreateCollectionDeepLinkEvent(queryId), "Deeplink");
                        NavigationHelper.NavigateRecipeCollection(queryId);
                        break;
                }
            }
        }

        private async void DeepLinkToVideo(string queryId)
        {
            AnalyticsEvent analyticsEvent = null;
            // Home playlists are used when already loaded, and an empty collection triggers a
            // fetch through the videos view model, whose playlists are used instead.
            ExtendedObservableCollection<IPlaylist> videosList = HomeViewModel.Playlists;
            if (videosList.Count == 0)
            {
                await VideosViewModel.GetVideosAsync();
                videosList = VideosViewModel.Playlists;
            }
            if (!string.IsNullOrEmpty(queryId))
            {
                analyticsEvent = AnalyticsUtility.CreateVideoDeepLinkEvent(queryId);

                IMedia specificMedia = null;

                // Every playlist is scanned and each match overwrites the previous one, so the
                // last playlist holding the id wins, and specificMedia stays null when none does.
                foreach (var playlist in videosList)
                {
                    var currentMedia = playlist.Medias
                                              .Where(x => x.MediaId.Equals(queryId))
                                              .FirstOrDefault();
                    if (currentMedia != null)
                        specificMedia = currentMedia;
                }

                NavigationHelper.Navigate(specificMedia);

            }
            else
            {
                analyticsEvent = AnalyticsUtility.CreateVideosDeepLinkEvent();

                // Without an id the whole playlist collection is opened.
                NavigationHelper.Navigate(videosList);
            }
            if (analyticsEvent != null)
                AnalyticsHelper.SendEventUrbanAirship(analyticsEvent, "Deeplink");
           
        }

        private async void DeepLinkToMasterclass(string queryId)
        {
            AnalyticsEvent analyticsEvent = null;
            // A null webinar playlist on the home view model triggers a fetch through the playlist
            // view model.
            IPlaylist webinarsList = HomeViewModel.WebinarPlaylist;
            if (webinarsList == null)
            {
                await PlaylistViewModel.GetWebinarsAsync();
                webinarsList = PlaylistViewModel.WebinarPlaylist;
            }
            if (!string.IsNullOrEmpty(queryId))
            {
                analyticsEvent = AnalyticsUtility.CreateWebinarDeepLinkEvent(queryId);

                // FirstOrDefault yields null when no webinar has the id.
                NavigationHelper.Navigate(webinarsList.Medias.Where(x => x.MediaId.Equals(queryId)).FirstOrDefault());
            }
            else
            {
                analyticsEvent = AnalyticsUtility.CreateWebinarsDeepLinkEvent();

                NavigationHelper.Navigate(webinarsList);
            }

            if (analyticsEvent != null)
                AnalyticsHelper.SendEventUrbanAirship(analyticsEvent, "Deeplink");
        }

    #endregion
  }
}

/*
 * Sends usage data to two services at once: Google Analytics through one lazily created tracker,
 * and Urban Airship through custom events. Most public methods send a Google Analytics hit through
 * one of the two SendEvent overloads and then mirror it through SendUACustomEvent. Screen views
 * first set the screen name on the shared tracker and then send a screen-view hit, with or without
 * custom dimensions. All Urban Airship sending goes through three private helpers that swallow
 * every exception, so a failed custom event never reaches the caller. Google Analytics calls are
 * not wrapped this way.
 */
using System.Collections.Generic;
using Android.Gms.Analytics;
using Android.Gms.Analytics.HitBuilders;
using Android.Runtime;
using GalmeDor.Contracts;
using GalmeDor.Contracts.Models;
using GalmeDor.Driod.Helpers;
using GalmeDor.Droid.Activities;
using GalmeDor.Models;
using Newtonsoft.Json;
using UrbanAirship;
using UrbanAirship.Analytics;
using CustomEvent = UrbanAirship.Analytics.CustomEvent;

namespace GalmeDor.Driod.Helpers
{
    public class AnalyticsHelper
    {
        #region Fields

        /// <summary>
        /// The single tracker shared by every method, created on first use by Analytics.
        /// </summary>
        private static Tracker _tracker;

        /// <summary>
        /// Creates the tracker on first access from MainActivity.Instance's application context, so
        /// MainActivity.Instance must be set before any method here runs; later calls reuse the
        /// same tracker.
        /// </summary>
        public static Tracker Analytics
        {
            get
            {
                if (_tracker == null)
                {
                    var _analytics = GoogleAnalytics.GetInstance(MainActivity.Instance.ApplicationContext);
                    _tracker = _analytics.NewTracker("UA-XXXXXXXX-X");
                }

                return _tracker;
            }
        }

        public static void SendError(string message)
        {
            Analytics.Send(new ExceptionBuilder()
                .SetDescription(message)
                .Build()
            );
        }
        /// <summary>
        /// Reads action, label and value from the event. The Urban Airship label gets the same
        /// "screen - label" form that SendEvent builds for Google Analytics.
        /// </summary>
        public static void SendEventCookMode(AnalyticsEvent theEvent, string screenName)
        {
            SendEvent("CookMode", theEvent.Action, theEvent.Label, theEvent.Value, screenName);
            // A null label still gives a non-null property, because C# concatenation treats null
            // as empty: screen "Method" and label null give "Method - ".
            SendUACustomEvent("cook_mode_event", "cook_mode", theEvent.Action, screenName + " - " + theEvent.Label, theEvent.Value);
        }

        /// <summary>
        /// Goes only to Google Analytics; no Urban Airship event is sent.
        /// </summary>
        public static void SendEventUrbanAirship(AnalyticsEvent theEvent, string screenName)
        {
            SendEvent("UrbanAirship", theEvent.Action, theEvent.Label, theEvent.Value, screenName);
        }

        public static void SendEventShare(AnalyticsEvent theEvent, string screenName)
        {
            SendEvent("Share", theEvent.Action, theEvent.Label, theEvent.Value, screenName);
            SendUACustomEvent("share", "share", theEvent.Action, screenName + " - " + theEvent.Label, theEvent.Value);
        }

        public static void SendInAppRatings(string action, string label, int value, string screenName)
        {
            SendEvent("InAppRating", action, label, value, screenName);
            SendUACustomEvent("in_app_rating_event", "in_app_rating", action, screenName + " - " + label, value);
        }
        
        public static void SendEventRecipe(string action, string label, int value, string screenName)
        {
            SendEvent("Recipe", action, label, value, screenName);
            SendUACustomEvent("recipe_event", "recipe", action, screenName + " - " + label, value);
        }

        /// <summary>
        /// The comment, onboarding and subscription helpers have no numeric value, so they use the
        /// four-argument SendEvent and a value-less Urban Airship event.
        /// </summary>
        public static void SendEventComment(string action, string label, string screenName)
        {
            SendEvent("Comments", action, label, screenName);
            SendUACustomEvent("comment_event", "comments", action, screenName + " - " + label);
        }

        public static void SendEventOnboarding(string action, string label, string screenName)
        {
            SendEvent("Onboarding", action, label, screenName);
            SendUACustomEvent("onboarding_event", "onboarding", action, screenName + " - " + label);
        }

        public static void SendEventSubscriptionManagement(string action, string label, string screenName)
        {
            SendEvent("Cancellation and account management", action, label, screenName);
            SendUACustomEvent("account_management_event", "account_management", action, screenName + " - " + label);
        }

        /// <summary>
        /// The Google Analytics label is always "screenName - label". A null label becomes "", so
        /// screen "Home" and label null give "Home - ".
        /// </summary>
        public static void SendEvent(string category, string action, string label, string screenName)
        {
            label = label ?? "";
            Analytics.Send(new EventBuilder()
                .SetCategory(category)
                .SetAction(action)
                .SetLabel(screenName + " - " + label)
                .Build()
            );
        }

        /// <summary>
        /// Same as the overload above, but also attaches an integer event value to the hit.
        /// </summary>
        public static void SendEvent(string category, string action, string label, int value, string screenName)
        {
            label = label ?? "";

            Analytics.Send(
                new EventBuilder()
                    .SetCategory(category)
                    .SetAction(action)
                    .SetLabel(screenName + " - " + label)
                    .SetValue(value)
                    .Build()
            );
        }

        /// <summary>
        /// A null, empty or whitespace screen name sends nothing to either service. Otherwise the
        /// name is stored on the tracker before the hit, because the screen-view hit takes its
        /// screen from the tracker.
        /// </summary>
        public static void SendView(string screenName)
        {
            if (!string.IsNullOrWhiteSpace(screenName))
            {
                Analytics.SetScreenName(screenName);
                Analytics.Send(new ScreenViewBuilder().Build());
                SendUACustomScreenView(screenName);
            }
        }

        /// <summary>
        /// Null action and target become "" before building. The network is passed unchanged.
        /// </summary>
        public static void SendSocial(string network, string action, string target)
        {
            action = action ?? "";
            target = target ?? "";

            SocialBuilder builder = new SocialBuilder()
                .SetNetwork(network)
                .SetAction(action)
                .SetTarget(target);
            Analytics.Send(builder.Build());
        }

        public static void SendHomeScreenEvents(string action, string label, int value, string screenName)
        {
            SendEvent("HomeScreen", action, label, value, screenName);
            SendUACustomEvent("homescreen_event", "homescreen", action, screenName + " - " + label, value);
        }

        /// <summary>
        /// The Google Analytics hit carries the value. The Urban Airship call uses the overload
        /// without it, so the custom event has no value property.
        /// </summary>
        public static void SendVideoScreenEvents(string action, string label, int value, string screenName)
        {
            SendEvent("VideoScreen", action, label, value, screenName);
            SendUACustomEvent("videos_event", "videos_screen", action, screenName + " - " + label);
        }

        public static void SendWebinarScreenEvents(string action, string label, int value, string screenName)
        {
            SendEvent("MasterclassScreen", action, label, value, screenName);
            SendUACustomEvent("masterclass_event", "masterclass_screen", action, screenName + " - " + label);
        }

        public static void SendRecipeDetailsScreenEvents(string action, string label,  string screenName)
        {
            SendEvent("RecipeDetailsScreen", action, label, screenName);
            SendUACustomEvent("comment_event", "recipe_details_screen", action, screenName + " - " + label);
        }

        public static void SendCommentScreenEvents(string action, string label, string screenName)
        {
            SendEvent("CommentScreen", action, label, screenName);
            SendUACustomEvent("comment_event", "comment_screen", action, screenName + " - " + label);
        }

        /// <summary>
        /// Goes only to Google Analytics.
        /// </summary>
        public static void SendLandingScreenEvents(string action, string label, string screenName)
        {
            SendEvent("LandingScreen", action, label, screenName);
        }

        /// <summary>
        /// Each (index, text) pair becomes a Google Analytics custom dimension, and pairs with a
        /// null text are skipped. When Constants.CustomDimensionTextMap has a name for the index,
        /// the text is also added under that name to the properties of the Urban Airship
        /// screen_view event.
        /// </summary>
        public static void SendViewWithCustomDimension(string screenName, params (int, string)[] customDimensions)
        {
            if (!string.IsNullOrWhiteSpace(screenName))
            {
                Analytics.SetScreenName(screenName);
                var screenViewBuilder = new ScreenViewBuilder();
                var urbanAirshipCustomEvents = new Dictionary<string, string>();
                if (customDimensions != null)
                {
                    foreach (var customDimension in customDimensions)
                    {
                        if (customDimension.Item2 != null)
                        {
                            screenViewBuilder.SetCustomDimension(customDimension.Item1, customDimension.Item2);
                            if (Constants.CustomDimensionTextMap.ContainsKey(customDimension.Item1))
                            {
                                urbanAirshipCustomEvents.Add(Constants.CustomDimensionTextMap[customDimension.Item1], customDimension.Item2);
                            }
                        }
                    }

                    // The user sub goes in as dimension 7 only when the array is not null and the
                    // sub is non-empty; a null array skips it.
                    if (!string.IsNullOrEmpty(Settings.UserSub))
                    {
                        screenViewBuilder.SetCustomDimension(7, Settings.UserSub);
                    }
                }

                Analytics.Send(screenViewBuilder.Build());
                SendUACustomScreenView(screenName, urbanAirshipCustomEvents);
            }
        }

        /// <summary>
        /// Sends the channel as dimension 6 and the user sub as dimension 7 without checking either
        /// value. The Urban Airship screen view gets only the channel, under "channel".
        /// </summary>
        public static void SendViewWithChannel(string screenName, string channel)
        {
            if (!string.IsNullOrWhiteSpace(screenName))
            {
                Analytics.SetScreenName(screenName);
                Analytics.Send(new ScreenViewBuilder().SetCustomDimension(6, channel)
                    .SetCustomDimension(7, Settings.UserSub).Build());
                var nameValuePairs = new Dictionary<string, string> {{"channel", channel}};
                SendUACustomScreenView(screenName, nameValuePairs);
            }
        }

        /// <summary>
        /// recipeDetail must not be null, because its members are read without a check. Unlike the
        /// other view methods, this one has no blank screen-name guard.
        /// </summary>
        public static void SendViewWithCustomDimension(IRecipeDetail recipeDetail, string screenName)
        {
            Analytics.SetScreenName(screenName);

            // Set the client id so the same recipe detail views are linked via google analytics hit id
            if (!string.IsNullOrEmpty(Settings.UserSub))
            {
                Analytics.SetClientId(Settings.UserSub);
            }
            
            Analytics.Send(new ScreenViewBuilder()
                .SetCustomDimension(4, JoinStrings(recipeDetail.Categories))
                .SetCustomDimension(5, recipeDetail.PrimaryCategory ?? "")
                .SetCustomDimension(6, "recipes")
                .SetCustomDimension(10, JoinStrings(recipeDetail.MealType))
                .SetCustomDimension(11, JoinStrings(recipeDetail.Tags))
                .SetCustomDimension(13, JoinStrings(recipeDetail.Diet))
                .SetCustomDimension(18, recipeDetail.Id.ToString())
                .SetCustomDimension(19, recipeDetail.AuthorSlug)
                .SetCustomDimension(7, Settings.UserSub)
                .Build());
            // Mirrors the Google Analytics dimension values under named keys. It goes out as a
            // "recipe_view" custom event rather than a screen_view.
            var urbanAirshipCustomEvents = new Dictionary<string, string>
            {
                {"categories", JoinStrings(recipeDetail.Categories)},
                {"primary_category", recipeDetail.PrimaryCategory ?? "" },
                {"channel", "recipes"},
                {"meal_type", JoinStrings(recipeDetail.MealType)},
                {"tags", JoinStrings(recipeDetail.Tags)},
                {"diet", JoinStrings(recipeDetail.Diet)},
                {"page_id", recipeDetail.Id.ToString()},
                {"author", recipeDetail.AuthorSlug},
                {"member_id", Settings.UserSub}
            };
            SendUACustomEvent("recipe_view", urbanAirshipCustomEvents);
        }

        /// <summary>
        /// Flattens a list into one comma-separated string for a single dimension:
        /// ["Vegan","Quick"] gives "Vegan,Quick". A null or empty list gives "".
        /// </summary>
        private static string JoinStrings(List<string> listOfStrings)
        {
            if (listOfStrings == null || listOfStrings.Count == 0)
            {
                return "";
            }

            return string.Join(',', listOfStrings);
        }

        /// <summary>
        /// Sends an event hit that carries only dimension 8, set to the user vanity ref. It then
        /// sends a normal "App"/"UserId" event with that ref as the label and a value of 1.
        /// </summary>
        public static void SendAppSessionId(string screenName)
        {
           Analytics.Send(new EventBuilder().SetCustomDimension(8, Settings.UserVanityRef).Build());
           SendEvent("App", "UserId", Settings.UserVanityRef, 1, screenName);
        }
        #endregion

        #region UrbanAirshipEventHelpers
        
        /// <summary>
        /// Each optional property is added only when it is non-null, so callers can leave out
        /// category, action, label or value. The catch below drops every failure, including one
        /// from Track.
        /// </summary>
        private static void SendUACustomEvent(string eventName, string category = null, string action = null, string label = null, int? val = null)
        {
            // Building the custom event can throw a NullReferenceException inside CustomEvent.Builder.AddProperty
            try
            {
                var analyticsEventBuilder = CustomEvent.NewBuilder(eventName);

                if (category != null)
                {
                    analyticsEventBuilder.AddProperty("category", category);
                }

                if (action != null)
                {
                    analyticsEventBuilder.AddProperty("action", action);
                }

                if (label != null)
                {
                    analyticsEventBuilder.AddProperty("label", label);
                }

                if (val != null)
                {
                    analyticsEventBuilder.AddProperty("value", val.Value);
                }

                analyticsEventBuilder.Build().Track();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Copies every pair into the event as a property. A null dictionary throws inside the try
        /// and is swallowed, so nothing is sent.
        /// </summary>
        private static void SendUACustomEvent(string eventName, Dictionary<string, string> kvs)
        {
            try
            {
                var analyticsEventBuilder = CustomEvent.NewBuilder(eventName);
                foreach (var kv in kvs)
                {
                    analyticsEventBuilder.AddProperty(kv.Key, kv.Value);
                }

                analyticsEventBuilder.Build().Track();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Always sends a "screen_view" custom event with the screen name, plus any extra pairs.
        /// Exceptions are dropped as in the other helpers.
        /// </summary>
        private static void SendUACustomScreenView(string screenName, Dictionary<string, string> kvs = null)
        {
            try
            {
                var builder = CustomEvent.NewBuilder("screen_view");
                builder.AddProperty("screen_name", screenName);
                if (kvs != null)
                {
                    foreach (var kv in kvs)
                    {
                        builder.AddProperty(kv.Key, kv.Value);
                    }
                }

                builder.Build().Track();
            }
            catch
            {
                // ignored
            }
        }

        #endregion
    }
}

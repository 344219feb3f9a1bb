/*
 * Server-supplied settings for an in-app notification: content, button text, link, an ExpiresIn
 * value and the app versions it applies to. The defaults set here stay in place when the JSON
 * omits a field. ShowNotificationInApp combines the server flag with a check of the running app
 * version against ShowNotificationVersions. Xamarin.Essentials VersionTracking supplies that
 * version on each access.
 */
using GalmeDor.Contracts.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace GalmeDor.Models
{
    public class ServerMessageConfig : IServerMessageConfig
    {
        public int ExpiresIn { get; set; } = 3600;

        public bool ShowNotification { get; set; }

        public string NotificationContent { get; set; } = "Something to communicate to users that might span across two lines or more.";

        public string NotificationBtnText { get; set; } = "Find out more";

        public string NotificationUrl { get; set; } = "https://www.recipes.example/article/faq";

        /// <summary>
        /// Holds either a "low-high" range with inclusive bounds or a comma-separated list of exact
        /// versions; null or empty matches no version.
        /// </summary>
        public string ShowNotificationVersions { get; set; }

        /// <summary>
        /// JsonIgnore keeps this flag and the version check below out of serialised JSON.
        /// </summary>
        [JsonIgnore]
        public bool ShowNotificationInApp
        {
            get 
            { 
                return ShowNotification && ValidShowNotificationVersions;
            }
        }
        [JsonIgnore]
        public bool ValidShowNotificationVersions
        {
            get
            {
                return CheckVersion(VersionTracking.CurrentVersion);
            }
        }

        private bool CheckVersion(string currentVersion)
        {
            // For a range such as "2.1-2.4": "2.3" passes both checks, "2.5" fails the upper
            // check, and "2.1" passes because equal versions count as inside. Only the first two
            // pieces around a dash are used.
            if (!string.IsNullOrEmpty(ShowNotificationVersions) && !string.IsNullOrEmpty(currentVersion))
            {
                if (ShowNotificationVersions.Contains('-'))
                {
                    var lowerVersion = ShowNotificationVersions.Split('-')[0];
                    var upperVersion = ShowNotificationVersions.Split('-')[1];
                    return CompareVersions(lowerVersion, currentVersion, true) && CompareVersions(currentVersion, upperVersion, true);
                }
                else
                {
                    var versions = new List<string>();
                    // Entries are matched as exact strings, so "2.1,2.3" matches "2.3" but not
                    // "2.2", and a space after a comma stays part of the entry.
                    versions.AddRange(ShowNotificationVersions.Split(','));
                    return versions.Contains(currentVersion);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns less when version1 is lower at the first differing numeric part, !less when it
        /// is higher, and true when no part differs. Parts that fail to parse are skipped. Only the
        /// shorter length is compared, so "1.2" and "1.2.5" count as equal. An empty input returns
        /// false.
        /// </summary>
        private bool CompareVersions(string version1, string version2, bool less = true)
        {
            if (!string.IsNullOrEmpty(version1) && !string.IsNullOrEmpty(version2))
            {
                var v1numbers = version1.Split('.');
                var v2numbers = version2.Split('.');

                var length = Math.Min(v1numbers.Length, v2numbers.Length);
                for (int i = 0; i < length; i++)
                {
                    if (int.TryParse(v1numbers[i], out var v1) && int.TryParse(v2numbers[i], out var v2))
                    {
                        if (v1 < v2)
                            return less;
                        else if (v1 > v2)
                            return !less;
                    }
                }
                return true;
            }
            return false;
        }

    }
}

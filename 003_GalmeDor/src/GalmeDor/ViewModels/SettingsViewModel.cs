/*
 * Supplies the settings screen with a version string, a device description, a feedback subject and
 * recent log entries. The version is cut to three parts for display, and log entries are read from
 * Logger with the highest LogId first.
 */
using GalmeDor.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ILog = GalmeDor.Contracts.Models.ILog;

namespace GalmeDor.ViewModels
{
    public class SettingsViewModel : Base.AppViewModelBase
    {
        public GalmeDor.Contracts.Services.IGalmeDorService GalmeDorService { get; }
        public string AppVersionNumber
        {
            get
            {
                var versionString = VersionTracking.CurrentVersion;
                var split = versionString.Split('.');

                // Versions with three or fewer parts are returned unchanged, so "2.4" stays "2.4".
                var trimmedVersion = versionString;
                if (split.Length > 3) // 1.0.1.81 -> 1.0.1
                    trimmedVersion = split[0] + "." + split[1] + "." + split[2];

                return trimmedVersion;
            }
        }

        public string DeviceDescription => $"{DeviceInfo.Platform} {DeviceInfo.VersionString} - {DeviceInfo.Model}";
        /// <summary>
        /// Combines the trimmed version and the device description, e.g. "Feedback from Recipe
        /// Corner app 1.0.1 (&lt;platform&gt; &lt;os version&gt; - &lt;model&gt;)".
        /// </summary>
        public string FeedbackEmailSubject => "Feedback from Recipe Corner app " + AppVersionNumber +
                                              " (" + DeviceDescription + ")";

        public SettingsViewModel(GalmeDor.Contracts.Services.IGalmeDorService galmeDorService)
        {           
            GalmeDorService = galmeDorService;
        }

        public override async Task LoadData(bool isBackNavigation = false)
        {
            try
            {
                IsBusy = true;
                
                IsBusy = false;
                HideLoadingDialog();
            }
            catch (Exception ex)
            {
                ShowErrorMessage("Could not load data, please try again (" + ex.Message + ")");
                // Besides showing the error, it also writes the exception to the log that
                // GetSystemLog reads.
                Logger.Log(ex);
            }
        }
      
        public IList<ILog> GetSystemLog(int records = 200)
        {
            // Returns up to the given number of entries with the highest LogId first. It returns
            // fewer when the log is shorter, and an empty list when records is 0 or negative.
            return Logger.GetLog().OrderByDescending(l => l.LogId).Take(records).ToList();
        }

        public override string GetScreenName()
        {
            return "Settings";
        }
    }
}

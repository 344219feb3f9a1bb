/*
 * Keeps the app shell's sync and connectivity state. It watches network access and runs either a
 * full sync or an upload-only sync through the injected service, and it exposes busy, status and
 * disconnection flags for binding. Both sync paths check IsSyncing first and set it before their
 * first await, so a call made while one is running returns at once. Both paths then pause two
 * seconds, clear the status text and call LoadData. The host supplies ReloadSaveData and
 * ForceLogout, which a full sync calls to refresh saved data or to sign the user out after a 401
 * response.
 */
using GalmeDor.Contracts.Services;
using GalmeDor.Services;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace GalmeDor.ViewModels
{
    public class AppShellViewModel : Base.AppViewModelBase
    {
        bool _isSettingsSelected;
        bool _isSyncing;
        bool _isDisconnected;
        bool _showHasReconnected;
        string _syncingStatus;

        public IGalmeDorService GalmeDorService { get; }
        public Action ReloadSaveData { get; set; }
        public Action ForceLogout;

        public bool IsSettingsSelected
        {
            get => _isSettingsSelected;
            set => Set(() => IsSettingsSelected, ref _isSettingsSelected, value);
        }

        public bool IsSyncing
        {
            get => _isSyncing;
            set => Set(() => IsSyncing, ref _isSyncing, value);
        }

        public bool IsDisconnected
        {
            get => _isDisconnected;
            set => Set(() => IsDisconnected, ref _isDisconnected, value);
        }
        
        public bool ShowHasReconnected
        {
            get => _showHasReconnected;
            set => Set(() => ShowHasReconnected, ref _showHasReconnected, value);
        }

        public string SyncingStatus
        {
            get => _syncingStatus;
            set => Set(() => SyncingStatus, ref _syncingStatus, value);
        }
        
        public DateTime? LastFullSyncTime { get; private set; }

        /// <summary>
        /// Whole minutes since the last successful full sync, truncated toward zero, so 90 seconds
        /// gives 1. Before any full sync completes, it returns 0 rather than a large value.
        /// </summary>
        public int MinutesSinceLastFullSync
        {
            get
            {
                if (!LastFullSyncTime.HasValue)
                    return 0;
                var now = DateTime.UtcNow;
                return (int)now.Subtract(LastFullSyncTime.Value).TotalMinutes;
            }
        }
        
        public string AppVersionNumber => VersionTracking.CurrentVersion;

        public string DeviceDescription => $"{DeviceInfo.Platform} {DeviceInfo.VersionString} - {DeviceInfo.Model}";

        public AppShellViewModel(IGalmeDorService galmeDorService)
        {          
            GalmeDorService = galmeDorService;

            // Track network connectivity state change so we can reload data if coming back online
            Connectivity.ConnectivityChanged += async (sender, args) =>
            {
                // Only full internet access counts as connected, so local or constrained access
                // also sets IsDisconnected.
                var connected = args.NetworkAccess == NetworkAccess.Internet;
                // IsDisconnected still holds the previous state here because it is updated after
                // this check, so the upload runs only on a change from disconnected to connected.
                if (IsDisconnected && connected)
                {
                    // Coming back online - re-trigger sync attempt
                    ShowHasReconnected = true;
                    await UploadToGalmeDor();
                }

                IsDisconnected = !connected;
            };

            // Seeds the flag from the current state so that the first change event can recognise a
            // reconnection.
            IsDisconnected = Connectivity.NetworkAccess != NetworkAccess.Internet;

            Logger.Log($"AppShell {AppVersionNumber} loaded for {Settings.UserName} using {DeviceDescription}");
        }
       
        /// <summary>
        /// Fire-and-forget wrapper for callers that cannot await, so the caller gets no completion
        /// signal.
        /// </summary>
        public async void FireOffFullSyncGalmeDor()
        {
            await FullSyncGalmeDor();
        }

        public async void FireOffFullSyncGalmeDor(int minutes)
        {
            // Because MinutesSinceLastFullSync is 0 until a full sync succeeds, a positive
            // threshold never starts the first sync, while a threshold of 0 always passes.
            if (MinutesSinceLastFullSync >= minutes)
            {
                await FullSyncGalmeDor();                
            }           
        }
        
        public async Task FullSyncGalmeDor()
        {
            // Don't try syncing if already syncing
            if (IsSyncing)
                return;

            try
            {
                Logger.Log("Started syncing GalmeDor for " + Settings.UserName);

                // Set before the first await so that a second call, arriving while this one waits,
                // hits the guard above.
                IsSyncing = true;
                SyncingStatus = "Syncing saved recipes...";
                // Order matters: saved recipes sync first, then collections, then the offline
                // download. ReloadSaveData runs after collections and again after the download so
                // that the UI refreshes at both points.
                await GalmeDorService.FullSyncSavedRecipes();

                await GalmeDorService.FullSyncUserCollections();
                ReloadSaveData?.Invoke();

                await GalmeDorService.DownloadSavedRecipesForOfflineAccess(true);
                ReloadSaveData?.Invoke();

                Logger.Log("Completed syncing GalmeDor for " + Settings.UserName);

                SyncingStatus = "Done!";
                // Set only on success, so after a failed sync the throttle still measures from the
                // previous successful one.
                LastFullSyncTime = DateTime.UtcNow;
            }
            catch (HttpRequestException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The server no longer accepts this sign-in
                Logger.Log($"GalmeDor sync refused for {Settings.UserName}: {ex.Message}");
                // A 401 response signs the user out instead of showing an error, and the status
                // stays empty.
                SyncingStatus = "";
                ForceLogout?.Invoke();
            }
            catch (Exception ex)
            {
                Logger.Log($"GalmeDor sync failed for {Settings.UserName}: {ex.Message} [{ex.StackTrace}]");
                SyncingStatus = "Sync failed";
                ShowErrorMessage($"GalmeDor sync failed, please try again ({ex.Message})");
            }
            finally
            {
                // Releases the guard on every outcome, so a failed sync does not block later ones.
                IsSyncing = false;
            }

            // Runs after success, failure and unauthorized alike, keeping the final status visible
            // for two seconds before it is cleared.
            await Task.Delay(2000);
            SyncingStatus = "";
            await LoadData();
        }

        void UpdateSaveRecipeStatus(string progress)
        {
            // For example, "3/10" gives "Syncing your recipes (3/10)...".
            SyncingStatus = $"Syncing your recipes ({progress})...";
        }

        /// <summary>
        /// Upload-only sync: it pushes saved recipes, then user collections, and updates the status
        /// before each step. Any exception here, an unauthorized response included, is shown as an
        /// error and does not trigger ForceLogout.
        /// </summary>
        public async Task UploadToGalmeDor()
        {
            // Don't try syncing if already syncing
            if (IsSyncing)
                return;

            try
            {
                IsSyncing = true;
                SyncingStatus = "Uploading saved recipes...";
                await GalmeDorService.SyncSavedRecipesUpload();
                SyncingStatus = "Uploading user collections...";
                await GalmeDorService.SyncUserCollectionsUpload();

                SyncingStatus = "Upload complete";
            }
            catch (Exception ex)
            {
                Logger.Log($"GalmeDor upload failed for {Settings.UserName}: {ex.Message} [{ex.StackTrace}]");
                SyncingStatus = "Upload failed";
                ShowErrorMessage($"GalmeDor sync failed, please try again ({ex.Message})");
            }
            finally
            {
                IsSyncing = false;
            }

            await Task.Delay(2000);
            SyncingStatus = "";
            await LoadData();
        }

        /// <summary>
        /// Only toggles IsBusy and hides the loading dialog; the sync methods call it when they
        /// finish.
        /// </summary>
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
            }
        }

        public override string GetScreenName()
        {
            // Returns null rather than a screen name.
            return null;
        }
    }
}

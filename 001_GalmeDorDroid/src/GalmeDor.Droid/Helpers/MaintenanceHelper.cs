/*
 * Refreshes the maintenance configuration through the service, then shows at most one dialog for
 * it. When both flags are set, the update-required dialog wins over the wall.
 */
using System.Threading.Tasks;
using Android.App;
using GalaSoft.MvvmLight.Ioc;
using GalmeDor.Contracts.Services;

namespace GalmeDor.Droid.Helpers
{
    // Fetches the maintenance configuration, then shows the dialog it asks for: update required, or the wall.
    public static class MaintenanceHelper
    {
        static IGalmeDorService GalmeDorService => SimpleIoc.Default.GetInstance<IGalmeDorService>();

        public static async Task SyncMaintenanceConfig(Activity activity)
        {
            await GalmeDorService.SyncMaintenanceConfig();

            var config = GalmeDorService.MaintenanceConfig;
            // The sync always runs. Only the dialog is skipped when no configuration came back or
            // no activity was given.
            if (config == null || activity == null)
                return;

            if (config.ShowUpdateRequiredDialog)
                Dialogs.ShowMaintenanceUpdateDialog(activity);
            else if (config.ShowWallDialog)
                Dialogs.ShowWallDialog(activity);
        }
    }
}

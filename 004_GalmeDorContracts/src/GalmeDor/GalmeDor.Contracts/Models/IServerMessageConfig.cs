/*
 * Server message settings: expiry, a notification toggle, its text, button label and link, and a
 * version string. ShowNotificationInApp is read-only, so implementations compute it.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IServerMessageConfig
    {
        int ExpiresIn { get; set; }
        bool ShowNotification { get; set; }
        string NotificationContent { get; set; }
        string NotificationBtnText { get; set; }
        string NotificationUrl { get; set; }
        string ShowNotificationVersions { get; set; }

        bool ShowNotificationInApp { get; }
    }
}

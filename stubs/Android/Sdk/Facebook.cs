// Stand-in for Facebook app events (Xamarin.Facebook.AppEvents): logged events are recorded in AndroidDevice.SdkCalls.
using Android.App;
using Android.Content;

namespace Xamarin.Facebook.AppEvents
{
    public class AppEventsLogger : Java.Lang.Object
    {
        public static AppEventsLogger NewLogger(Context context) => new AppEventsLogger();
        public void LogEvent(string eventName) => AndroidDevice.Record($"Facebook.LogEvent {eventName}");
    }
}

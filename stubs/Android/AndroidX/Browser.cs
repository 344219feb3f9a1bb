// Stand-in for AndroidX.Browser (AndroidX.Browser.CustomTabs): launching a custom tab starts a VIEW intent marked as a
// custom tab, which goes to AndroidDevice's started intents and handler (the device's browser opens it).
using Android.App;
using Android.Content;
using Android.Graphics;

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsSession : Java.Lang.Object { }

    public class CustomTabsIntent : Java.Lang.Object
    {
        public const string ExtraSession = "android.support.customtabs.extra.SESSION";

        private CustomTabsIntent() => Intent = new Intent(Intent.ActionView).PutExtra(ExtraSession, true);
        public Intent Intent { get; }

        public void LaunchUrl(Context context, Android.Net.Uri url) => context.StartActivity(new Intent(Intent).SetData(url));

        public class Builder : Java.Lang.Object
        {
            private readonly CustomTabsIntent _intent = new CustomTabsIntent();
            public Builder() { }
            public Builder(CustomTabsSession session) { }
            public Builder SetToolbarColor(int color) => this;
            public Builder SetShowTitle(bool showTitle) => this;
            public Builder SetCloseButtonIcon(Bitmap icon) => this;
            public Builder SetStartAnimations(Context context, int enterResId, int exitResId) => this;
            public Builder SetExitAnimations(Context context, int enterResId, int exitResId) => this;
            public CustomTabsIntent Build() => _intent;
        }
    }

    // The Xamarin binding's helper: launches URLs in a custom tab over the given activity.
    public class CustomTabsActivityManager : Java.Lang.Object
    {
        private readonly Activity _activity;
        public CustomTabsActivityManager(Activity activity) => _activity = activity;
        public CustomTabsSession Session { get; } = new CustomTabsSession();
        public bool BindService(string packageName = null) => true;
        public void LaunchUrl(string url, CustomTabsIntent customTabsIntent = null)
            => (customTabsIntent ?? new CustomTabsIntent.Builder().Build()).LaunchUrl(_activity, Android.Net.Uri.Parse(url));
    }
}

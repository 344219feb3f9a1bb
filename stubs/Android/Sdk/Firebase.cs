// Stand-in for Firebase Dynamic Links (Firebase.DynamicLinks): the lookup answers with the intent's own data as the link
// (no data, no link), as if every link the app is opened with were a dynamic link.
using Android.App;
using Android.Content;
using Android.Gms.Tasks;

namespace Firebase.DynamicLinks
{
    public class FirebaseDynamicLinks : Java.Lang.Object
    {
        public static FirebaseDynamicLinks Instance { get; } = new FirebaseDynamicLinks();

        public GmsTask GetDynamicLink(Intent intent)
        {
            AndroidDevice.Record($"Firebase.GetDynamicLink {intent?.Data}");
            return new GmsTask(intent?.Data == null ? null : new PendingDynamicLinkData(intent.Data));
        }
    }

    public class PendingDynamicLinkData : Java.Lang.Object
    {
        public PendingDynamicLinkData(Android.Net.Uri link) => Link = link;
        public Android.Net.Uri Link { get; }
    }
}

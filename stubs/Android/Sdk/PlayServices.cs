// Stand-in for Google Play services: Analytics (Android.Gms.Analytics, with HitBuilders as a namespace, as the app
// imports it), Tasks and Common.Apis. Hits are recorded in AndroidDevice.SdkCalls and go nowhere.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Gms.Analytics
{
    public class GoogleAnalytics : Java.Lang.Object
    {
        private static readonly GoogleAnalytics Instance = new GoogleAnalytics();
        public static GoogleAnalytics GetInstance(Context context) => Instance;
        public Tracker NewTracker(string trackingId) => new Tracker(trackingId);
    }

    public class Tracker : Java.Lang.Object
    {
        private readonly string _id;
        internal Tracker(string trackingId) => _id = trackingId;
        public void SetScreenName(string screenName) => AndroidDevice.Record($"Analytics.SetScreenName {screenName}");
        public void SetClientId(string clientId) => AndroidDevice.Record($"Analytics.SetClientId {clientId}");
        /// <summary>
        /// Send only records the hit's fields as key=value pairs, and the tracking id is never
        /// included; the real Tracker transmits the hit.
        /// </summary>
        public void Send(IDictionary<string, string> hit)
            => AndroidDevice.Record("Analytics.Send " + string.Join(", ", hit.Select(kv => kv.Key + "=" + kv.Value)));
    }
}

namespace Android.Gms.Analytics.HitBuilders
{
    // One base for the four hit builders: each Set… adds a field, Build returns them.
    public abstract class HitBuilder<T> : Java.Lang.Object where T : HitBuilder<T>
    {
        private readonly Dictionary<string, string> _hit = new Dictionary<string, string>();
        protected HitBuilder(string type) => _hit["t"] = type;
        protected T Set(string key, string value) { _hit[key] = value; return (T)this; }
        public T SetCustomDimension(int index, string dimension) => Set("cd" + index, dimension);
        public IDictionary<string, string> Build() => new Dictionary<string, string>(_hit);
    }

    public class ScreenViewBuilder : HitBuilder<ScreenViewBuilder> { public ScreenViewBuilder() : base("screenview") { } }

    public class ExceptionBuilder : HitBuilder<ExceptionBuilder>
    {
        public ExceptionBuilder() : base("exception") { }
        public ExceptionBuilder SetDescription(string description) => Set("exd", description);
    }

    public class EventBuilder : HitBuilder<EventBuilder>
    {
        public EventBuilder() : base("event") { }
        public EventBuilder SetCategory(string category) => Set("ec", category);
        public EventBuilder SetAction(string action) => Set("ea", action);
        public EventBuilder SetLabel(string label) => Set("el", label);
        public EventBuilder SetValue(long value) => Set("ev", value.ToString());
    }

    public class SocialBuilder : HitBuilder<SocialBuilder>
    {
        public SocialBuilder() : base("social") { }
        public SocialBuilder SetNetwork(string network) => Set("sn", network);
        public SocialBuilder SetAction(string action) => Set("sa", action);
        public SocialBuilder SetTarget(string target) => Set("st", target);
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener : Android.Runtime.IJavaObject
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public interface IOnFailureListener : Android.Runtime.IJavaObject
    {
        void OnFailure(Java.Lang.Exception e);
    }

    // Play services' Task (named apart from System.Threading.Tasks.Task): listeners are called on the UI thread.
    public class GmsTask : Java.Lang.Object
    {
        private readonly Java.Lang.Object _result;
        private readonly Java.Lang.Exception _error;
        public GmsTask(Java.Lang.Object result, Java.Lang.Exception error = null) { _result = result; _error = error; }
        public bool IsSuccessful => _error == null;
        public Java.Lang.Object Result => _result;

        /// <summary>
        /// The task is already complete when constructed, so a listener whose outcome matches is
        /// posted at once and one that doesn't is never called.
        /// </summary>
        public GmsTask AddOnSuccessListener(IOnSuccessListener listener) { if (_error == null) AndroidDevice.Post(() => listener.OnSuccess(_result)); return this; }
        /// <summary>
        /// The activity is ignored here, whereas Play services removes an activity-scoped listener
        /// when that activity stops.
        /// </summary>
        public GmsTask AddOnSuccessListener(Activity activity, IOnSuccessListener listener) => AddOnSuccessListener(listener);
        public GmsTask AddOnFailureListener(IOnFailureListener listener) { if (_error != null) AndroidDevice.Post(() => listener.OnFailure(_error)); return this; }
        public GmsTask AddOnFailureListener(Activity activity, IOnFailureListener listener) => AddOnFailureListener(listener);
    }
}

namespace Android.Gms.Common.Apis
{
    // Placeholder: the app imports the namespace without using a type from it.
    public class ApiException : Java.Lang.Exception { }
}

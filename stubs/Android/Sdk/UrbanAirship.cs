// Stand-in for Urban Airship (UrbanAirship, UrbanAirship.Analytics): tracked custom events are recorded in
// AndroidDevice.SdkCalls; no push service is contacted.
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace UrbanAirship
{
    // Placeholder: the app imports the namespace without using a type from it.
    public class UAirship : Java.Lang.Object { }
}

namespace UrbanAirship.Analytics
{
    public class CustomEvent : Java.Lang.Object
    {
        private readonly string _name;
        private readonly Dictionary<string, object> _properties;
        private CustomEvent(string name, Dictionary<string, object> properties) { _name = name; _properties = properties; }

        public static Builder NewBuilder(string eventName) => new Builder(eventName);

        public void Track() => AndroidDevice.Record($"UrbanAirship.Track {_name} " + string.Join(", ", _properties.Select(kv => kv.Key + "=" + kv.Value)));

        public class Builder : Java.Lang.Object
        {
            private readonly string _name;
            private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
            internal Builder(string name) => _name = name;
            public Builder AddProperty(string name, string value) { _properties[name] = value; return this; }
            public Builder AddProperty(string name, int value) { _properties[name] = value; return this; }
            public CustomEvent Build() => new CustomEvent(_name, _properties);
        }
    }
}

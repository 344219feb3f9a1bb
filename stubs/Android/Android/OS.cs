// Stand-in for Mono.Android's Android.OS: Bundle, Build, parcel/binder markers, and Handler/Looper on the device's UI thread.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other._values) _values[kv.Key] = kv.Value; }

        public ICollection<string> KeySet() => _values.Keys;
        public bool ContainsKey(string key) => _values.ContainsKey(key);
        public object Get(string key) => _values.TryGetValue(key, out var v) ? v : null;
        internal void Put(string key, object value) => _values[key] = value;

        public void PutString(string key, string value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public void PutStringArray(string key, string[] value) => Put(key, value);

        public string GetString(string key) => Get(key) as string;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool b ? b : defaultValue;
        public string[] GetStringArray(string key) => Get(key) as string[];
    }

    public interface IParcelable : Android.Runtime.IJavaObject { }

    public interface IBinder : Android.Runtime.IJavaObject { }

    public enum BuildVersionCodes { Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public class Build
    {
        public static string Model => "Console device";
        public static string Manufacturer => "GalmeDor";

        public class VERSION
        {
            /// <summary>
            /// Fixed at API 30 ("11") in this stub, whatever runs it; on a device both come from
            /// the system.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
            public static string Release => "11";
        }
    }

    // The device's main looper: everything it runs goes through AndroidDevice's UI queue.
    public class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => AndroidDevice.IsUiThread ? MainLooper : null;
    }

    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// Both constructors ignore the looper, so every post goes to AndroidDevice; unlike
        /// Android, Handler() here does not throw on a thread that has no looper.
        /// </summary>
        public Handler() { }
        public Handler(Looper looper) { }
        public bool Post(Action action) { AndroidDevice.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { AndroidDevice.PostDelayed(action, delayMillis); return true; }
    }
}

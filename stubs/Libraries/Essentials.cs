// Stand-in for Xamarin.Essentials, which NuGet does not serve here: the device facts the app reads.
// The device stand-in (stubs/AndroidHost) sets the version and the network state.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        private static NetworkAccess _access = NetworkAccess.Internet;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>
        /// Settable here, unlike Xamarin.Essentials, where it is read-only and follows the device,
        /// so the event fires only when a set changes the value.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get => _access;
            set
            {
                if (_access == value) return;
                _access = value;
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value));
            }
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) => _name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
        public override string ToString() => _name;
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android here, unlike the library, which reports the running platform.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static string VersionString => Environment.OSVersion.Version.ToString();
        public static string Model => Environment.MachineName;
    }

    public static class AppInfo
    {
        public static string PackageName { get; set; } = "uk.co.evledex.syberel2";
    }

    public static class VersionTracking
    {
        public static string CurrentVersion { get; set; } = "1.0.0";
    }
}

/*
 * Fixed platform name and connector version, exposed as read-only strings.
 */
namespace jalvoLio
{
    internal static class Constants
    {
        public static string PlatformName  { get { return "xamarin"; }  }
        public static string ConnectorVersion { get { return "2.0.0.171005"; } }
    }
}

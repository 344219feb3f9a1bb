using System.Collections.Generic;
using GalmeDor.Droid.Helpers;

namespace GalmeDor.Contracts
{
    public static class Constants
    {
        // Analytics custom dimension → the property name of the same value in Urban Airship events.
        public static Dictionary<int, string> CustomDimensionTextMap { get; } = new Dictionary<int, string>
        {
            { CustomDimension.ScreenGroup, "screen_group" },
            { CustomDimension.TabScreen, "tab_screen" },
            { 4, "categories" },
            { 5, "primary_category" },
            { 6, "channel" },
            { 7, "member_id" },
            { 8, "vanity_ref" },
        };
    }
}

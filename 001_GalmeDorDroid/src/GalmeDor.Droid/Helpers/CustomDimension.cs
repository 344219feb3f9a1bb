namespace GalmeDor.Droid.Helpers
{
    // Analytics custom dimensions named in the code (the others are literal: 4 categories, 5 primary category,
    // 6 channel, 7 user sub, 8 vanity ref).
    public static class CustomDimension
    {
        public const int ScreenGroup = 2;
        public const int TabScreen = 3;
    }
}

/*
 * Codes 111–113 are regular content, 121–123 user-generated, 199 bumper and 100 other; numeric
 * order differs from declaration order.
 */
namespace jalvoLio.Streaming
{
    public enum ContentType
    {
        LongFormOnDemand = 112,
        ShortFormOnDemand = 111,
        Live = 113,
        UserGeneratedLongFormOnDemand = 122,
        UserGeneratedShortFormOnDemand = 121,
        UserGeneratedLive = 123,
        Bumper = 199,
        Other = 100
    }
}

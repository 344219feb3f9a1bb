/*
 * Gives each ad kind a fixed code: 211–213 for linear on-demand, 221 for linear live, 231–235 for
 * branded, and 200 for anything else.
 */
namespace jalvoLio.Streaming
{
    public enum AdType
    {
        LinearOnDemandPreRoll = 211,
        LinearOnDemandMidRoll = 212,
        LinearOnDemandPostRoll = 213,
        LinearLive = 221,
        BrandedOnDemandPreRoll = 231,
        BrandedOnDemandMidRoll = 232,
        BrandedOnDemandPostRoll = 233,
        BrandedOnDemandContent = 234,
        BrandedOnDemandLive = 235,
        Other = 200
    }
}

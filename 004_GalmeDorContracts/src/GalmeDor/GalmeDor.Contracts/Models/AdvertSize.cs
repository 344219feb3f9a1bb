/*
 * Lists the four advert sizes, from x1x1 to x8x1.
 */
namespace GalmeDor.Contracts.Models
{
    public enum AdvertSize
    {
        x1x1,
        x1x3,
        x2x1,
        x8x1
    }
}

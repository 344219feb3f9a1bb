/*
 * Lets an advert record the height it rendered at, or null.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IAdvert
    {
        int? RenderedAdvertHeight { get; set; }
    }
}

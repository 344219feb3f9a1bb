/*
 * Gives an item a slot holding one inline advert.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IAdvertPlaceholder
    {
        IAdvert InlineAdvert { get; set; }
    }
}

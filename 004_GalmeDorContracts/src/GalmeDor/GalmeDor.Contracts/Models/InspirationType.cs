/*
 * Kinds of inspiration item: recipe, collection, video or guide.
 */
namespace GalmeDor.Contracts.Models
{
    public enum InspirationType
    {
        Recipe,
        Collection,
        Video,
        GUIDE
    }
}

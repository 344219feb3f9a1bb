/*
 * A like, made of a string internal ID and the author who gave it.
 */
namespace GalmeDor.Contracts.NewModels
{
    public interface ILike
    {
        string InternalId { get; set; }
        IAuthor Author { get; set; }
    }
}

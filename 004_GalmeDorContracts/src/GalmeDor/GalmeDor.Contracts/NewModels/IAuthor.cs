/*
 * Author record with a numeric ID, display, first, last and plain names, a slug, a URL and a
 * string identity ID.
 */
namespace GalmeDor.Contracts.NewModels
{
    public interface IAuthor
    {
        int Id { get; set; }
        string DisplayName { get; set; }
        string Slug { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string Name { get; set; }
        string Url { get; set; }
        string IdentityId { get; set; }
    }
}

/*
 * A compact list item that also carries a ClientId string.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IRecipeCategory : ICompactListItem
    {
        string ClientId { get; set; }
    }
}

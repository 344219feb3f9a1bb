/*
 * A search hit that carries only the recipe's int id.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IRecipeSearchResult
    {
        int Id { get; set; }
    }
}

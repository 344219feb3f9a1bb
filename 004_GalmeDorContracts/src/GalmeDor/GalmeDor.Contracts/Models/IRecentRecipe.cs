/*
 * A savable recent recipe with its own id, a member flag and an int rating.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IRecentRecipe : ISavable
    {
        int RecentRecipeId { get; set; }
        bool IsMemberRecipe { get; set; }
        int Rating { get; set; }
        string RatingCountLabel { get; }
        string CardLabel { get; set; }
    }
}

/*
 * Holds only a Label string, used as the Card of a Recipe.
 */
namespace GalmeDor.NewModels.DTO
{
    public class Card
    {
        public string Label { get; set; }
    }
}

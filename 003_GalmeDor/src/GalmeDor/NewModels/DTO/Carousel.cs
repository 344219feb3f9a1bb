/*
 * Four carousel lists of CarouselItem; each item points to content only by ContentType and an
 * integer ClientId and holds no content itself.
 */
using System.Collections.Generic;

namespace GalmeDor.NewModels.DTO
{
    public class Carousel
    {
        public List<CarouselItem> RecipeCollections { get; set; }
        public List<CarouselItem> Categories { get; set; }
        public List<CarouselItem> MostPopularRecipes { get; set; }
        public List<CarouselItem> LatestRecipes { get; set; }
    }

    public class CarouselItem
    {
        public string ContentType { get; set; }
        public int ClientId { get; set; }
    }
}

/*
 * A media item behind IMedia. It holds the id and name, image and thumbnail URLs, and an optional
 * inline advert. It also holds the video fields: file, pixel size, duration, pubdate, media id and
 * tags.
 */
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels.JWPlayer;

namespace GalmeDor.NewModels
{
    public class Media : IMedia
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public string ThumbnailImageUrl { get; set; }
        public IAdvert InlineAdvert { get; set; }
        public string Description { get; set; }
        public string File { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int Duration { get; set; }
        public int Pubdate { get; set; }
        public string MediaId { get; set; }
        public string Tags { get; set; }
    }
}

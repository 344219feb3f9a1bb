/*
 * Video media item that is also a compact list item: description, file, integer height, width,
 * duration and publish date, a media ID and a single tags string.
 */
using GalmeDor.Contracts.Models;

namespace GalmeDor.Contracts.NewModels
{
    namespace JWPlayer
    {
        public interface IMedia : ICompactListItem
        {
            string Description { get; set; }
            string File { get; set; }
            int Height { get; set; }
            int Width { get; set; }
            int Duration { get; set; }
            int Pubdate { get; set; }
            string MediaId { get; set; }
            string Tags { get; set; }
        }
    }
}

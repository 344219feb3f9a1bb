/*
 * Playlist that is also a compact list item: description, URL, its media items and an IsIndividual
 * flag.
 */
using GalmeDor.Contracts.Models;
using System.Collections.Generic;

namespace GalmeDor.Contracts.NewModels
{
    namespace JWPlayer
    {
        public interface IPlaylist : ICompactListItem
        {
            string Description { get; set; }
            string Url { get; set; }
            List<IMedia> Medias { get; set; }
            bool IsIndividual { get; set; }
        }
    }
}

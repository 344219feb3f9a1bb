/*
 * Concrete IPlaylist read from JSON; Medias goes through ConcreteListTypeConverter with Media as
 * the concrete type, because Newtonsoft cannot create IMedia itself. The other members are plain
 * settable values.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.Models;
using GalmeDor.Contracts.NewModels.JWPlayer;
using Newtonsoft.Json;
using GalmeDor.Models.Deserialization;

namespace GalmeDor.NewModels
{
    public class Playlist : IPlaylist
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        [JsonConverter (typeof (ConcreteListTypeConverter<Media, IMedia>))]
        public List<IMedia> Medias { get; set; }
        public string ImageUrl { get; set; }
        public bool IsIndividual { get; set; }
        public int Id { get; set; }
        public IAdvert InlineAdvert { get; set; }
        public string ThumbnailImageUrl { get; set; }
    }
}

/*
 * Video playlist shapes: PlaylistDetail carries a title, kind, feed id, First/Last Links and its
 * Media entries, each with Source entries and integer Duration and Pubdate. MailgunResponse, with
 * lower-case id and message, sits in the same file and is not referenced by the playlist types.
 */
using System.Collections.Generic;
using GalmeDor.Contracts.NewModels;

namespace GalmeDor.NewModels.DTO
{
    public class Media
    {
        public string Title { get; set; }
        public string MediaId { get; set; }
        public string Image { get; set; }
        public int Duration { get; set; }
        public int Pubdate { get; set; }
        public string FeedId { get; set; }
        public string Description { get; set; }
        public string Tags { get; set; }
        public List<Source> Sources { get; set; }
    }

    public class PlaylistDetail
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Kind { get; set; }
        public string FeedId { get; set; }
        public Links Links { get; set; }
        public List<Media> Playlist { get; set; }
    }

    public class MailgunResponse
    {
        public string id { get; set; }
        public string message { get; set; }
    }

    public class Links
    {
        public string First { get; set; }
        public string Last { get; set; }
    }
}

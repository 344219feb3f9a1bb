/*
 * Image metadata record: url, alt and title text, pixel width and height, MIME type and file size.
 */
namespace GalmeDor.Models.DTO
{
    public class Image
    {
        public int id { get; set; }
        public string url { get; set; }
        public string alt { get; set; }
        public string title { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string mimeType { get; set; }
        public int fileSize { get; set; }
    }
}

/*
 * One media rendition: a label, a file reference, and its pixel height and width.
 */
namespace GalmeDor.NewModels.DTO
{
    public class Source
    {
        public string Label { get; set; }
        public string File { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }
}

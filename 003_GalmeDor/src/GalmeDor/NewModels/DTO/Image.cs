/*
 * Image with two link fields, Url and Src, read from JSON.
 */
namespace GalmeDor.NewModels.DTO
{
    public class Image
    {
        public string Url { get; set; }
        public string Src { get; set; }
    }
}

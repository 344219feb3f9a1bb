/*
 * Contract for API results: error, message, url and derived success flag.
 */
namespace GalmeDor.Models.DTO.Response
{
    public interface IApiResponse
    {
        Error Error { get; set; }
        string Message { get; set; }
        bool Success { get; }

        string url { get; set; }
    }
}

/*
 * API result wrapper in which Success is true exactly when Error is null. The generic form adds a
 * typed Data payload.
 */
using Newtonsoft.Json;

namespace GalmeDor.Models.DTO.Response
{
    public class ApiResponse : IApiResponse
    {
        public string Message { get; set; }
        public Error Error { get; set; }

        public bool Success => Error == null;

        public string url { get; set; }
        public string error_description { get; set; }
    }

	public class ApiResponse<T> : ApiResponse where T : class 
	{
        public T Data { get; set; }
	}
}

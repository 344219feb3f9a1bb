/*
 * Response envelopes that count as successful when no error type is set; the generic form adds
 * typed results and a meta object.
 */
namespace GalmeDor.Models.DTO
{
    public class ApiRootObject
    {
        public string Message { get; set; }
        public string ErrorType { get; set; }
        public bool Success => ErrorType == null;
    }

    public class ApiRootObject<T> : ApiRootObject where T : class
    {
        public T results { get; set; }

        public ResponseMeta meta { get; set; }
    }
}

/*
 * Holds an authentication response: token type, access and refresh tokens, an expiry count, and an
 * error code with message.
 */
namespace GalmeDor.Models
{
    public class AuthData
    {
        public string token_type { get; set; }
        public string access_token { get; set; }
        public int expires_in { get; set; }
        public string refresh_token { get; set; }
        public int errorCode { get; set; }
        public string errorMessage { get; set; }
    }
}

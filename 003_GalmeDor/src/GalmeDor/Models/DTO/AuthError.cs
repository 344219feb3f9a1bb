/*
 * Shape of an authentication error response, holding an error code and its description.
 */
namespace GalmeDor.Models.DTO
{
    public class AuthError
    {
        public string error { get; set; }
        public string error_description { get; set; }
    }
}

/*
 * Token response holding access, ID and refresh token strings and an integer expiry.
 */
namespace GalmeDor.Contracts.Models
{
    public interface ITokenPayload
    {
        string Access_Token { get; set; }
        string Id_Token { get; set; }
        int Expires_In { get; set; }
        string Refresh_Token { get; set; }
    }
}

/*
 * User info claims: subject, preferred username, email and its verified flag, vanity ID, nickname
 * and authentication type.
 */
namespace GalmeDor.Contracts.NewModels
{
    public interface IUserInfo
    {
        string Sub { get; set; }
        string Preferred_username { get; set; }
        string Email { get; set; }
        bool Email_verified { get; set; }
        string Vanity_id { get; set; }
        string Nickname { get; set; }
        string AuthenticationType { get; set; }
    }
}

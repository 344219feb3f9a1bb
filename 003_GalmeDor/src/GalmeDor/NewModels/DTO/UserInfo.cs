/*
 * Implements IUserInfo; the underscore names match OpenID Connect claim keys such as
 * email_verified, because Newtonsoft ignores case but not underscores.
 */
using GalmeDor.Contracts.NewModels;

namespace GalmeDor.NewModels.DTO
{
    public class UserInfo: IUserInfo
	{
		public string Sub { get; set; }
		public string Preferred_username { get; set; }
		public string Email { get; set; }
		public bool Email_verified { get; set; }
		public string Vanity_id { get; set; }
		public string Nickname { get; set; }
		public string AuthenticationType { get; set; }
	}
}

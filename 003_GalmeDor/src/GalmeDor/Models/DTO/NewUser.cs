/*
 * Registration payload with username, email, password and opt-out flag.
 */
namespace GalmeDor.Models.DTO
{
	public class NewUser
	{
		public string username { get; set; }
		public string email { get; set; }
		public string password { get; set; }
		public bool optOut { get; set; }
	}
}

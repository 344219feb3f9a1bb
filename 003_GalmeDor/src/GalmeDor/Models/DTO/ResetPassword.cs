/*
 * Payload carrying only the name for a password reset.
 */
namespace GalmeDor.Models.DTO
{
	public class ResetPassword
	{
		public string name { get; set; }
	}
}

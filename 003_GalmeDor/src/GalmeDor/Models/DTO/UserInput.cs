/*
 * Profile update payload that carries the current password alongside the new one, plus image,
 * opt-out flag and timezone.
 */
namespace GalmeDor.Models.DTO
{
	public class UserInput
	{
		public int id { get; set; }
		public string username { get; set; }
		public string email { get; set; }
		public string currentPassword { get; set; }
		public string password { get; set; }
		public Image image { get; set; }
		public bool optOut { get; set; }
		public string timezone { get; set; }
	}
}

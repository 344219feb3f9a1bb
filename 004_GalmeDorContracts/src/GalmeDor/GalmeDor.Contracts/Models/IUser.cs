/*
 * User account contract: numeric ID, username, email, status and opt-out flags, current password
 * and an authentication flag.
 */
namespace GalmeDor.Contracts.Models
{
    public interface IUser
    {
        int Id { get; set; }
        string Username { get; set; }
        string Email { get; set; }
        bool Status { get; set; }
        string CurrentPassword { get; set; }

        bool OptOut { get; set; }
        bool IsAuthenticated { get; set; }
    }
}

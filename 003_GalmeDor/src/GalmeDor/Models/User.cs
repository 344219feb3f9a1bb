/*
 * Account data for a user: id, username, current password, email, and status, authentication and
 * opt-out flags.
 */
using Newtonsoft.Json;
using GalmeDor.Contracts.Models;
using SQLite;

namespace GalmeDor.Models
{
    public class User : IUser
    {
        public int Id { get; set; }

        public string Username { get; set; }

        public string CurrentPassword { get; set; }

        public string Email { get; set; }

        public bool Status { get; set; }

        public bool IsAuthenticated { get; set; }

        public bool OptOut { get; set; }
    }
}

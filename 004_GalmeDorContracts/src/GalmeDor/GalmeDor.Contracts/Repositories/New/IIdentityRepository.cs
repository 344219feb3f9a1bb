/*
 * Identity calls that fetch user info, fetch settings as a string dictionary, and update member
 * status and entitlement claims. Source and registration default to null.
 */
using GalmeDor.Contracts.NewModels;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace GalmeDor.Contracts.Repositories.New
{
    public interface IIdentityRepository
    {
        Task<IUserInfo> GetUserInfo();
        Task<Dictionary<string, string>> GetUserSettings();
        Task UpdateUserClaims(string memberStatus, string entitlement, string source = null, string registration = null);
    }
}

/*
 * Calls the identity server for the current user through the "me" routes and the OpenID Connect
 * userinfo endpoint. It reads the user's info and settings map and updates the user's claims. All
 * requests go through ApiRepository, with AuthenticationRepository.Authority as the base address.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalmeDor.Contracts.NewModels;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;

namespace GalmeDor.Repositories.New
{
    public class IdentityRepository : ApiRepository, IIdentityRepository
    {
        private ILogRepository Logger { get; }
        public IdentityRepository(ILogRepository log) : base(AuthenticationRepository.Authority)
        {
            Logger = log;
        }

        public async Task<IUserInfo> GetUserInfo()
        {
            return await GetAsync<UserInfo>("connect/userinfo");
        }

        public async Task<Dictionary<string, string>> GetUserSettings()
        {
            return await GetAsync<Dictionary<string, string>>("api/users/me/settings");
        }

        public async Task UpdateUserClaims(string memberStatus, string entitlement, string source = null, string registration = null)
        {
            // The four values go as one anonymous object. The string map that PutAsync returns is
            // not used.
            await PutAsync<Dictionary<string, string>>("api/users/me/claims", new { memberStatus, entitlement, source, registration });
        }
    }
}

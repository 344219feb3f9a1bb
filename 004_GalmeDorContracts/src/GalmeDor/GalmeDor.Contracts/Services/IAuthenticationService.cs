/*
 * Service-level login flow that matches the repository's calls, except that the code is processed
 * as an auth token and logout is synchronous.
 */
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Services
{
    public interface IAuthenticationService
    {
        string CreateLoginRequest();
        string CreateRegisterRequest();
        Task<string> CreateLogoutRequest();
        Task<bool> ProcessAuthToken(string code);
        void LogoutUser();
        Task<bool> IsLoggedIn();
    }
}

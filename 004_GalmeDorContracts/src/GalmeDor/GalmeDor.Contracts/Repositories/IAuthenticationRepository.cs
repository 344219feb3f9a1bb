/*
 * Login flow: builds login and register request strings synchronously and a logout request
 * asynchronously, logs in from a code, logs out and checks login state.
 */
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    public interface IAuthenticationRepository
    {
        string CreateLoginRequest();
        string CreateRegisterRequest();
        Task<bool> LoginUser(string code);
        Task LogoutUser();
        Task<bool> IsLoggedIn();
        Task<string> CreateLogoutRequest();
    }
}

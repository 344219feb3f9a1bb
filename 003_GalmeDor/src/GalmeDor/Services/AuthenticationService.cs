/*
 * Passes sign-in, registration and sign-out calls to the authentication repository, and after a
 * browser sign-in stores who signed in. ProcessAuthToken runs once the browser returns a code. It
 * logs the user in with that code, then asks the identity repository for the user's details. The
 * identity fields in Settings are written only when both steps succeed.
 */
using System;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.Contracts.Services;

namespace GalmeDor.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private IAuthenticationRepository _authenticationRepository { get; }
        private IIdentityRepository _identityRepository { get; }

        public AuthenticationService(IAuthenticationRepository authenticationRepository, IIdentityRepository identityRepository)
        {
            _authenticationRepository = authenticationRepository;
            _identityRepository = identityRepository;
        }

        public string CreateLoginRequest()
        {
            return _authenticationRepository.CreateLoginRequest();
        }

        public string CreateRegisterRequest()
        {
            return _authenticationRepository.CreateRegisterRequest();
        }

        public async Task<string> CreateLogoutRequest()
        {
            return await _authenticationRepository.CreateLogoutRequest();
        }

        // Finishes the browser sign-in: exchanges the code for tokens, then reads who signed in.
        public async Task<bool> ProcessAuthToken(string code)
        {
            // An empty code returns false without calling LoginUser.
            if (string.IsNullOrEmpty(code) || !await _authenticationRepository.LoginUser(code))
            {
                return false;
            }

            // A failure from here on returns false; the login done by the previous step is not
            // undone.
            try
            {
                var userInfo = await _identityRepository.GetUserInfo();
                if (userInfo == null)
                {
                    return false;
                }

                // Settings.UserSub written here is what member recipe filtering and the rating
                // lookup compare against.
                Settings.UserSub = userInfo.Sub;
                Settings.UserVanityRef = userInfo.Vanity_id;
                Settings.UserName = userInfo.Preferred_username;

                Logger.Log(">>>>> Signed in " + Settings.UserName);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(">>>>> Error reading user info: " + ex.Message);
                return false;
            }
        }

        public void LogoutUser()
        {
            _authenticationRepository.LogoutUser();
        }

        public async Task<bool> IsLoggedIn()
        {
            return await _authenticationRepository.IsLoggedIn();
        }
    }
}

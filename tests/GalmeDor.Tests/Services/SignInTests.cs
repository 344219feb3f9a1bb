/*
 * Drives the authentication service through the browser sign-in against the fixture's server. A
 * login request is authorized in a simulated browser, the returned code is exchanged, and Settings
 * is checked for the stored tokens and user. The other tests each change one thing: a request that
 * has been replaced, an access token that has expired, and logout. IsLoggedIn and the repositories
 * read the signed-in state from Settings.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using GalmeDor.Repositories;
using GalmeDor.Repositories.Base;
using GalmeDor.Repositories.New;
using Xunit;

namespace GalmeDor.Tests.Services
{
    // The browser sign-in with PKCE: the code exchange and what it leaves in Settings.
    public class SignInTests : IDisposable
    {
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        [Fact]
        public async Task TheBrowserCode_IsExchangedForTokens_AndTheUserIsStored()
        {
            var auth = _api.NewAuthenticationService();
            // The code is tied to the PKCE verifier that the service keeps from
            // CreateLoginRequest, so the exchange below must use this same service.
            var code = await ApiFixture.AuthorizeInBrowser(auth.CreateLoginRequest());

            Assert.True(await auth.ProcessAuthToken(code));

            // The asserts expect the first active user in the store to be the one the browser
            // signed in.
            var user = _api.Store.Users.First(u => u.Active);
            Assert.Equal(user.Sub, Settings.UserSub);
            Assert.Equal(user.VanityId, Settings.UserVanityRef);
            Assert.Equal(user.UserName, Settings.UserName);
            // All three tokens must come from one and the same server session, not a mix of
            // sessions.
            Assert.Contains(_api.Store.Sessions, s => s.Access == Settings.AccessToken && s.Refresh == Settings.RefreshToken && s.IdToken == Settings.IdToken);
            // The access token lives about an hour, hence the window from 59 to 61 minutes.
            Assert.InRange(Settings.AccessTokenExpires, DateTime.UtcNow.AddMinutes(59), DateTime.UtcNow.AddMinutes(61));
            Assert.True(await auth.IsLoggedIn());
        }

        [Fact]
        public async Task ACodeFromAnEarlierRequest_FailsThePkceCheck_AndStoresNothing()
        {
            var auth = _api.NewAuthenticationService();
            var code = await ApiFixture.AuthorizeInBrowser(auth.CreateLoginRequest());
            auth.CreateRegisterRequest();   // a newer pending request replaces the verifier

            Assert.False(await auth.ProcessAuthToken(code));
            // A failed exchange must leave Settings at its empty values rather than partly filled.
            Assert.Equal(string.Empty, Settings.AccessToken);
            Assert.Equal(string.Empty, Settings.UserSub);
            Assert.False(await auth.IsLoggedIn());
        }

        [Fact]
        public async Task AnExpiredAccessToken_IsRefreshed()
        {
            var auth = await _api.SignIn();
            var old = Settings.AccessToken;
            // Backdating the expiry by one minute makes IsLoggedIn refresh the token instead of
            // accepting the stored one.
            Settings.AccessTokenExpires = DateTime.UtcNow.AddMinutes(-1);

            Assert.True(await auth.IsLoggedIn());
            Assert.NotEqual(old, Settings.AccessToken);
            Assert.True(Settings.AccessTokenExpires > DateTime.UtcNow);
            // A user-info call made with the new token shows that the server accepts the refreshed
            // token.
            Assert.NotNull(await new IdentityRepository(_api.Log).GetUserInfo());
        }

        [Fact]
        public async Task LoggingOut_EndsTheServerSession_AndForgetsTheUser()
        {
            var auth = await _api.SignIn();
            var session = _api.Store.Sessions.Single(s => s.Access == Settings.AccessToken);

            // Redirects are not followed, so the Location of the logout response can be checked
            // against the app's redirect URI.
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            using (var response = await browser.SendAsync(ApiRepository.Redirect(new HttpRequestMessage(HttpMethod.Get, await auth.CreateLogoutRequest()))))
                Assert.StartsWith(AuthenticationRepository.RedirectUri, response.Headers.Location?.ToString());
            // The checks below run only after both the browser logout and LogoutUser, and they
            // expect the session revoked and Settings cleared.
            auth.LogoutUser();

            Assert.True(session.Revoked);
            Assert.Equal(string.Empty, Settings.UserSub);
            Assert.Equal(string.Empty, Settings.RefreshToken);
            Assert.False(await auth.IsLoggedIn());
        }
    }
}

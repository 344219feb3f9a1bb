/*
 * Signs the user in through the browser with the authorization code flow and PKCE, keeping the
 * pending request and the tokens in Settings. CreateLoginRequest or CreateRegisterRequest must
 * come first: each stores a fresh verifier and state and returns the authorize URL. LoginUser then
 * trades the returned code and the stored verifier for tokens, and IsLoggedIn renews expired
 * tokens with the refresh token. Both go through RequestTokens, which writes Settings only on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Helper;
using GalmeDor.Models;
using GalmeDor.NewModels;
using GalmeDor.Repositories.Base;
using Newtonsoft.Json.Linq;

namespace GalmeDor.Repositories
{
    // Browser sign-in against the identity server: authorization code with PKCE, tokens kept in Settings.
    public class AuthenticationRepository : ApiRepository, IAuthenticationRepository
    {
        public const string Authority = "https://identity.foodhub.example";
        public const string ClientId = "galmedor-android";
        public const string RedirectUri = "galmedor://auth/callback";
        public const string Scope = "openid profile email offline_access";

        /// <summary>
        /// One HttpClient is shared by every instance for all token requests.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        private ILogRepository Logger { get; }

        public AuthenticationRepository(ILogRepository log) : base(Authority)
        {
            Logger = log;
        }

        public string CreateLoginRequest()
        {
            return CreateAuthorizeRequest(null);
        }

        public string CreateRegisterRequest()
        {
            // The "create" prompt asks the identity server for its sign-up page; a plain login
            // sends no prompt.
            return CreateAuthorizeRequest("create");
        }

        private string CreateAuthorizeRequest(string prompt)
        {
            // The app leaves for the browser and comes back through a new intent, so the pending request lives in Settings.
            Settings.AuthCodeVerifier = Helper.RandomNumberGenerator.CreateUniqueId();
            // Each call replaces both values, so after two calls only a code from the later
            // request matches the stored verifier.
            Settings.AuthState = Helper.RandomNumberGenerator.CreateUniqueId(16);

            var values = new Dictionary<string, string>
            {
                { "client_id", ClientId },
                { "redirect_uri", RedirectUri },
                { "response_type", "code" },
                { "scope", Scope },
                { "state", Settings.AuthState },
                { "code_challenge", Base64Url.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(Settings.AuthCodeVerifier))) },
                { "code_challenge_method", "S256" }
            };

            if (prompt != null)
            {
                values.Add("prompt", prompt);
            }

            // Each value is percent-escaped first: the spaces in the scope become %20, and the
            // redirect's "://" becomes %3A%2F%2F.
            return new AuthorizeRequest(Authority + "/connect/authorize").Create(values.ToDictionary(v => v.Key, v => Uri.EscapeDataString(v.Value)));
        }

        public async Task<bool> LoginUser(string code)
        {
            // This returns false on any failure. The verifier read here must come from the
            // authorize request that produced the code.
            return await RequestTokens(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", RedirectUri },
                { "client_id", ClientId },
                { "code_verifier", Settings.AuthCodeVerifier }
            });
        }

        public Task LogoutUser()
        {
            // Only local state is cleared; nothing is sent to the server. Call CreateLogoutRequest
            // before this, because it reads the IdToken that is cleared here.
            Settings.AccessToken = string.Empty;
            Settings.IdToken = string.Empty;
            Settings.RefreshToken = string.Empty;
            Settings.AccessTokenExpires = DateTime.MinValue;
            Settings.AuthCodeVerifier = string.Empty;
            Settings.AuthState = string.Empty;
            Settings.UserSub = string.Empty;
            Settings.UserVanityRef = string.Empty;
            Settings.UserName = string.Empty;

            return Task.CompletedTask;
        }

        public async Task<bool> IsLoggedIn()
        {
            if (string.IsNullOrEmpty(Settings.AccessToken))
            {
                return false;
            }

            // A token that is still valid gives true without a request. An expired one with a
            // refresh token is renewed: a token stored with expires_in 3600 is refreshed on the
            // first check over an hour later.
            if (Settings.AccessTokenExpires > DateTime.UtcNow)
            {
                return true;
            }

            if (string.IsNullOrEmpty(Settings.RefreshToken))
            {
                return false;
            }

            return await RequestTokens(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", Settings.RefreshToken },
                { "client_id", ClientId }
            });
        }

        public Task<string> CreateLogoutRequest()
        {
            // Both values are escaped for the query, and an empty IdToken gives an empty hint.
            return Task.FromResult($"{Authority}/connect/endsession?id_token_hint={Uri.EscapeDataString(Settings.IdToken)}&post_logout_redirect_uri={Uri.EscapeDataString(RedirectUri)}");
        }

        private async Task<bool> RequestTokens(Dictionary<string, string> form)
        {
            var url = GetUrl("connect/token");

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) };
                using (var response = await Client.SendAsync(Redirect(request)))
                {
                    var text = await response.Content.ReadAsStringAsync();
                    // On a non-success status, the status and body are logged and Settings is left
                    // as it was.
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.Log(url + " -> " + (int)response.StatusCode + " " + text);
                        return false;
                    }

                    // The response is parsed once: AuthData supplies access_token, refresh_token
                    // and expires_in, while id_token is read from the raw JSON.
                    var json = JObject.Parse(text);
                    var auth = json.ToObject<AuthData>();
                    if (string.IsNullOrEmpty(auth?.access_token))
                    {
                        return false;
                    }

                    Settings.AccessToken = auth.access_token;
                    // A response without an id token or refresh token keeps the one already
                    // stored.
                    Settings.IdToken = (string)json["id_token"] ?? Settings.IdToken;
                    Settings.RefreshToken = auth.refresh_token ?? Settings.RefreshToken;
                    // Expiry is stored in UTC to match IsLoggedIn's comparison; expires_in 3600
                    // sets it one hour from now.
                    Settings.AccessTokenExpires = DateTime.UtcNow.AddSeconds(auth.expires_in);

                    return true;
                }
            }
            catch (Exception e)
            {
                // Network and parsing errors are logged by message only and returned as false.
                Logger.Log(url + " -> " + e.Message);
                return false;
            }
        }
    }
}

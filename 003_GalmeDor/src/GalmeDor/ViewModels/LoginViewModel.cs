/*
 * Backs the Login screen's entry fields and flags, and handles account activation links.
 * GetActivationId turns a link into an id. HandleActivationAppLink passes that id to
 * HandleActivationLinkRequest, which posts it to the identity server through the nested
 * IdentityRequests and reports the outcome in a dialog. ClearData returns the fields and both
 * flags to their starting state.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GalmeDor.Repositories.Base;
using GalmeDor.ViewModels.Base;
using GalmeDor.ViewModels.Data;

namespace GalmeDor.ViewModels
{
    // The Login screen (signing in itself happens in the browser) and the account activation links sent by email,
    // of the form https://www.recipes.example/user/activate/{id}.
    public class LoginViewModel : AppViewModelBase
    {
        private bool _isAuthenitcationRequired;
        private bool _isInvalid;

        public LoginViewModel()
        {
            // The get-only properties keep these same instances for the view model's life;
            // ClearData resets them in place rather than replacing them.
            Username = new EntryFieldDVM("Username", EntryFieldDVM.ValidationType.Text);
            Password = new EntryFieldDVM("Password", EntryFieldDVM.ValidationType.Password);
        }

        public EntryFieldDVM Username { get; }
        public EntryFieldDVM Password { get; }

        public bool IsAuthenitcationRequired
        {
            get => _isAuthenitcationRequired;
            set => Set(() => IsAuthenitcationRequired, ref _isAuthenitcationRequired, value);
        }

        public bool IsInvalid
        {
            get => _isInvalid;
            set => Set(() => IsInvalid, ref _isInvalid, value);
        }

        public override void ClearData()
        {
            Username.ResetValues();
            Password.ResetValues();
            IsAuthenitcationRequired = false;
            IsInvalid = false;
        }

        // An activation link of this app: https (or http), www.recipes.example or recipes.example,
        // path /user/activate/{id}.
        public bool IsValidActivationUrl(string url)
        {
            // Only parses the link; no request is sent.
            return GetActivationId(url) != null;
        }

        public async Task<bool> HandleActivationAppLink(string url)
        {
            var id = GetActivationId(url);
            // The && short-circuits: a link that does not parse returns false with no request and
            // no dialog.
            return id != null && await HandleActivationLinkRequest(id);
        }

        // Activates the account the id was sent for; the user then signs in.
        public async Task<bool> HandleActivationLinkRequest(string id)
        {
            try
            {
                // IsBusy goes back to false on each of the three exits: success and both failures.
                IsBusy = true;
                await new IdentityRequests().ActivateAccount(id);
                IsBusy = false;
                UserDialogs.Instance.Alert("Your account has been activated, please sign in");
                return true;
            }
            catch (HttpRequestException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                IsBusy = false;
                ShowErrorMessage("This activation link is not valid or has already been used");
                return false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ShowErrorMessage("Could not activate your account, please try again (" + ex.Message + ")");
                Logger.Log(ex);
                return false;
            }
        }

        public override string GetScreenName()
        {
            return "Login";
        }

        /// <summary>
        /// Returns null unless the link is absolute, http or https, on one of the two hosts
        /// checked, with exactly the path user/activate/{id}; the query and fragment are not looked
        /// at.
        /// </summary>
        private static string GetActivationId(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp)
                || (uri.Host != "www.recipes.example" && uri.Host != "recipes.example"))
                return null;

            // Empty entries are dropped, so a trailing or doubled slash still gives three
            // segments. AbsolutePath keeps percent-escapes, hence the unescape:
            // /user/activate/ab%20c/ gives user, activate, ab%20c and the id "ab c".
            var segments = uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return segments.Length == 3 && segments[0] == "user" && segments[1] == "activate"
                ? Uri.UnescapeDataString(segments[2])
                : null;
        }

        // The identity server's account activation.
        private class IdentityRequests : ApiRepository
        {
            public IdentityRequests() : base("https://identity.foodhub.example")
            {
            }

            /// <summary>
            /// Posts an object whose only property is id to api/users/activate;
            /// HandleActivationLinkRequest does not use the result.
            /// </summary>
            public Task<object> ActivateAccount(string id) => PostAsync<object>("api/users/activate", new { id });
        }
    }
}

using System;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // Account activation links (Login) and the password reset request (Forgot password), against the identity stand-in.
    public class AccountViewModelTests : IDisposable
    {
        private const string ActivationId = "7f3k2p9q4x8m1w6z";   // newcook's, pending
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        private GalmeDorApi.User NewCook => _api.Store.Users.Single(u => u.UserName == "newcook");

        [Fact]
        public async Task AnActivationLink_OfTheAppsForm_ActivatesTheAccount_OnceOnly()
        {
            var login = new LoginViewModel();
            foreach (var wrong in new[] { "https://www.recipes.example/user/reset/" + ActivationId, "https://evil.example/user/activate/" + ActivationId,
                "ftp://recipes.example/user/activate/" + ActivationId, "https://www.recipes.example/user/activate/", "user/activate/" + ActivationId })
            {
                Assert.False(login.IsValidActivationUrl(wrong), wrong);
                Assert.False(await login.HandleActivationAppLink(wrong));
            }
            Assert.False(NewCook.Active);
            Assert.Empty(_api.Dialogs.Messages);

            var link = "https://www.recipes.example/user/activate/" + ActivationId;
            Assert.True(login.IsValidActivationUrl(link));
            Assert.True(login.IsValidActivationUrl("http://recipes.example/user/activate/" + ActivationId));
            Assert.True(await login.HandleActivationAppLink(link));
            Assert.True(NewCook.Active && NewCook.EmailVerified);
            Assert.Contains("activated", Assert.Single(_api.Dialogs.Messages));

            Assert.False(await login.HandleActivationAppLink(link));   // used already
            Assert.False(await login.HandleActivationLinkRequest("unknown-id"));
            Assert.Equal(2, _api.Dialogs.Messages.Count(m => m.Contains("not valid or has already been used")));
        }

        [Fact]
        public async Task AResetRequest_NeedsAName_AndSucceedsOnlyForAKnownUser()
        {
            var forgot = new ForgotPasswordViewModel(_api.NewAuthenticationService());
            var successes = 0;
            forgot.Success += (s, e) => successes++;

            await forgot.Submit();   // nothing typed
            Assert.True(forgot.Username.HasError);

            forgot.Username.Value = "nobody";
            await forgot.Submit();
            Assert.True(forgot.IsInvalid);
            Assert.Contains("could not find an account", Assert.Single(_api.Dialogs.Messages));
            Assert.Equal(0, successes);

            forgot.Username.Value = " priya@example.com ";
            await forgot.Submit();
            Assert.Equal(1, successes);
            Assert.False(forgot.IsInvalid);
            Assert.Equal(new[] { "priya" }, _api.Store.PasswordResets);
        }
    }
}

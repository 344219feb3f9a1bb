/*
 * Checks that LoginViewModel accepts activation links of one form only, and that it refuses every
 * other form without activating the account or showing a dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalmeDor.Tests.Services;
using GalmeDor.ViewModels;
using Xunit;

namespace GalmeDor.Tests.ViewModels
{
    // Account activation links (Login): only the app's own form is taken.
    public class AccountViewModelTests : IDisposable
    {
        private const string ActivationId = "7f3k2p9q4x8m1w6z";   // newcook's, pending
        private readonly ApiFixture _api = new ApiFixture();

        public void Dispose() => _api.Dispose();

        [Fact]
        public async Task AnActivationLink_OfAnotherForm_IsRefusedWithoutAMessage()
        {
            var login = new LoginViewModel();
            // Each wrong link differs from the accepted one in one part: a reset path, another
            // host, an ftp scheme, an empty id, or no scheme and host at all.
            foreach (var wrong in new[] { "https://www.recipes.example/user/reset/" + ActivationId, "https://evil.example/user/activate/" + ActivationId,
                "ftp://recipes.example/user/activate/" + ActivationId, "https://www.recipes.example/user/activate/", "user/activate/" + ActivationId })
            {
                Assert.False(login.IsValidActivationUrl(wrong), wrong);
                Assert.False(await login.HandleActivationAppLink(wrong));
            }
            // The pending user must stay inactive, and no dialog may have appeared for any of the
            // links.
            Assert.False(_api.Store.Users.Single(u => u.UserName == "newcook").Active);
            Assert.Empty(_api.Dialogs.Messages);
            // The same id under /user/activate/ on the recipes host is accepted, over http too, so
            // each refusal above comes from the part that was changed.
            Assert.True(login.IsValidActivationUrl("http://recipes.example/user/activate/" + ActivationId));
        }
    }
}

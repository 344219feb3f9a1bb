using AndroidHost;
using GalmeDor.Tests.Services;
using Xunit;

namespace GalmeDor.Tests.Jobs
{
    public class StartTests
    {
        [Fact]
        public void Start_ShowsLanding_AndSignInComesBackIntoTheApp()
        {
            using (var api = new ApiFixture())
            using (var device = new Device())
            {
                Assert.Contains("#btnlandingLogin Button \"Sign in\"", device.Start());

                var screen = device.Send("tap btnlandingLogin");

                Assert.Contains("browser: GET https://identity.foodhub.example/connect/authorize", screen);
                for (var i = 0; i < 10 && !screen.Contains("#startTrial"); i++)
                    screen = device.Send("screen"); // the token exchange may outlast one step
                Assert.Equal("jamie", Settings.UserName);
                Assert.Contains("#startTrial", screen); // signed in, not subscribed: the paygate
            }
        }
    }
}

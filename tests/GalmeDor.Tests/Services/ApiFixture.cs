using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using GalmeDor.Contracts.Services;
using GalmeDor.Repositories;
using GalmeDor.Repositories.Base;
using GalmeDor.Repositories.New;
using GalmeDor.Services;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace GalmeDor.Tests.Services
{
    // One per test: stubs/GalmeDorApi started in-process on a free loopback port with its seed data, the app pointed at it
    // (GALMEDOR_API_URL), and a fresh app data folder (XDG_DATA_HOME, which LocalApplicationData reads on Linux) holding
    // the settings file and the local database.
    public sealed class ApiFixture : IDisposable
    {
        private readonly string _dataHome = Path.Combine(Path.GetTempPath(), "galmedor-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string _previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly WebApplication _server;

        public GalmeDorApi.Store Store { get; }
        public GalmeDorDatabaseRepository Database { get; }
        public LogRepository Log { get; }

        public ApiFixture()
        {
            Directory.CreateDirectory(_dataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = GalmeDorApi.ApiServer.Create(url);
            _server.StartAsync().GetAwaiter().GetResult();
            Store = GalmeDorApi.ApiServer.GetStore(_server);
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, url);

            Database = new GalmeDorDatabaseRepository();
            Log = new LogRepository(Database);
        }

        public AuthenticationService NewAuthenticationService()
        {
            return new AuthenticationService(new AuthenticationRepository(Log), new IdentityRepository(Log));
        }

        public GalmeDorService NewGalmeDorService()
        {
            return new GalmeDorService(Database, new UserCollectionRepository(Log), new RecipeRepository(Log), new FileRepository(),
                new MemberRecipeRepository(Log), new MailgunRepository(Log));
        }

        // Follows the authorize URL as the browser does and returns the code the identity server redirects back with.
        public static async Task<string> AuthorizeInBrowser(string authorizeUrl)
        {
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            using (var response = await browser.SendAsync(ApiRepository.Redirect(new HttpRequestMessage(HttpMethod.Get, authorizeUrl))))
            {
                var back = response.Headers.Location;
                Assert.StartsWith(AuthenticationRepository.RedirectUri, back?.ToString());
                return HttpUtility.ParseQueryString(back.Query)["code"];
            }
        }

        // Signs in the identity stand-in's first user through the browser flow.
        public async Task<IAuthenticationService> SignIn()
        {
            var auth = NewAuthenticationService();
            Assert.True(await auth.ProcessAuthToken(await AuthorizeInBrowser(auth.CreateLoginRequest())));
            return auth;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, null);
            _server.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_server).Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previousDataHome);
            try
            {
                Directory.Delete(_dataHome, true);
            }
            catch (IOException)
            {
            }
        }

        // Stops the server replacement in the middle of a test (the servers cannot be reached); Dispose still cleans up.
        public void StopServer()
        {
            _server.StopAsync().GetAwaiter().GetResult();
        }
    }
}

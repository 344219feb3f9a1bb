using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using Android.BillingClient.Api;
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
        /// <summary>
        /// A folder of its own per fixture, so tests never share a settings file or database.
        /// </summary>
        private readonly string _dataHome = Path.Combine(Path.GetTempPath(), "galmedor-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put back whatever the variable held before; null means it was unset.
        /// </summary>
        private readonly string _previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly WebApplication _server;

        public GalmeDorApi.Store Store { get; }
        public GalmeDorDatabaseRepository Database { get; }
        public LogRepository Log { get; }
        // The dialogs stand-in the view models show their messages through, empty for each test.
        public Acr.UserDialogs.UserDialogs Dialogs { get; } = new Acr.UserDialogs.UserDialogs();

        public ApiFixture()
        {
            // Set before the database repository is built below, so its file lands in this folder
            // and not in the real app data.
            Directory.CreateDirectory(_dataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);

            // Port 0 lets the system pick a free port. The listener is stopped so the server can
            // bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _server = GalmeDorApi.ApiServer.Create(url);
            // Started synchronously because a constructor cannot await, and the server has to be
            // listening before any test uses the URL.
            _server.StartAsync().GetAwaiter().GetResult();
            Store = GalmeDorApi.ApiServer.GetStore(_server);
            // Set only once the server is up, so the app never points at a port nobody serves.
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, url);

            Database = new GalmeDorDatabaseRepository();
            Log = new LogRepository(Database);
            // Replaces the shared instance so the view models' messages reach this fixture's
            // Dialogs.
            Acr.UserDialogs.UserDialogs.Instance = Dialogs;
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

        public RecipeService NewRecipeService()
        {
            return new RecipeService(new RecipeRepository(Log), new MemberRecipeRepository(Log), new ReactionsRepository(Log),
                new JWPlayerRepository(Log), new FileRepository());
        }

        public CookbookService NewCookbookService() => new CookbookService(new CookbookRepository(Log));

        // Follows the authorize URL as the browser does and returns the code the identity server redirects back with.
        public static async Task<string> AuthorizeInBrowser(string authorizeUrl)
        {
            // Redirects are not followed, so the response that sends the browser back to the app
            // is read for its Location header.
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            using (var response = await browser.SendAsync(ApiRepository.Redirect(new HttpRequestMessage(HttpMethod.Get, authorizeUrl))))
            {
                var back = response.Headers.Location;
                // A missing Location fails here, before the query is read from it below.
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
            BillingStandIn.Reset();   // a test's purchases end with it
            Environment.SetEnvironmentVariable(ApiRepository.ApiUrlVariable, null);
            // Stopped before it is disposed.
            _server.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_server).Dispose();
            // Restoring null removes the variable again.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previousDataHome);
            try
            {
                // An IOException leaves the folder behind rather than failing the test.
                Directory.Delete(_dataHome, true);
            }
            catch (IOException)
            {
            }
        }

        // Saves made on the server side, as another device of the seed user would make them: a saved recipe, and a
        // collection holding saved recipes.
        public GalmeDorApi.SavedItem AddSavedItem(string userName, int recipeId)
        {
            var user = Store.UserByName(userName);
            var now = DateTime.UtcNow;
            var item = new GalmeDorApi.SavedItem
            {
                Id = Store.Next("saved"), UserId = user.Sub, UserVanityRef = user.VanityId, Entity = "recipe", Client = "bbcsyberel",
                ClientId = recipeId.ToString(), Source = "content-api", Created = now, Updated = now
            };
            Store.SavedItems.Add(item);
            return item;
        }

        public GalmeDorApi.UserCollection AddCollection(string userName, string title, params int[] recipeIds)
        {
            var user = Store.UserByName(userName);
            var now = DateTime.UtcNow;
            // The initializer runs in order, so VanityRef reads the sequence after Store.Next
            // above; a sequence of 7 gives "20000007".
            var collection = new GalmeDorApi.UserCollection
            {
                Id = Store.Next("collection"), UserId = user.Sub, UserVanityRef = user.VanityId, Client = "bbcsyberel", Title = title,
                Description = title, VanityRef = (20000000 + Store.Seq["collection"]).ToString(), Created = now, Updated = now
            };
            Store.Collections.Add(collection);
            foreach (var recipeId in recipeIds)
            {
                // Reuses the user's existing save of the recipe and only adds one if none exists,
                // so a recipe is never saved twice.
                var saved = Store.SavedItems.Find(s => s.UserId == user.Sub && s.ClientId == recipeId.ToString()) ?? AddSavedItem(userName, recipeId);
                Store.Connections.Add(new GalmeDorApi.ItemConnection { Id = Store.Next("connection"), CollectionId = collection.Id, SavedItemId = saved.Id, UserId = user.Sub, Added = now });
            }
            return collection;
        }

        // Stops the server replacement in the middle of a test (the servers cannot be reached); Dispose still cleans up.
        public void StopServer()
        {
            // The server is only stopped here; Dispose stops it again and disposes it.
            _server.StopAsync().GetAwaiter().GetResult();
        }
    }
}

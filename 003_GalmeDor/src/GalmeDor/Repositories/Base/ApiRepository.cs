/*
 * Sends JSON requests to a REST API through one shared HttpClient, resolving relative paths
 * against the repository's base URL and attaching the stored bearer token. Each helper goes
 * through GetUrl, then SendAsync, which builds the message, serialises any body and applies
 * Redirect, and then reads the reply. ReadAsync throws on a non-success status and otherwise
 * deserialises the body. DeleteAsync only reports success, and GetResponseAsync turns every
 * failure into an ApiResponse with Error set. Redirect is public and static, so code sending its
 * own requests, such as file downloads, can be pointed at the same override host.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using GalmeDor.Models.DTO;
using GalmeDor.Models.DTO.Response;
using Newtonsoft.Json;

namespace GalmeDor.Repositories.Base
{
    // Base of the REST repositories: JSON over HttpClient against one base URL.
    public abstract class ApiRepository
    {
        /// <summary>
        /// Name of the environment variable that Redirect reads on every request; its value must be
        /// an absolute URL, and only its scheme, host and port are used.
        /// </summary>
        public const string ApiUrlVariable = "GALMEDOR_API_URL";

        /// <summary>
        /// One client for every subclass and every call; anything specific to a request is set on
        /// its HttpRequestMessage, never on this client.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        protected string BaseUrl { get; }

        protected ApiRepository(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        // When GALMEDOR_API_URL is set, sends the request to that scheme, host and port instead,
        // with the same path and query, and keeps the original host in the Host header.
        public static HttpRequestMessage Redirect(HttpRequestMessage request)
        {
            var target = Environment.GetEnvironmentVariable(ApiUrlVariable);
            var original = request.RequestUri;
            // Each of these leaves the request untouched: no override set, a missing or relative
            // URI that has nothing to rewrite, or an override that is not an absolute URL.
            if (string.IsNullOrWhiteSpace(target) || original == null || !original.IsAbsoluteUri
                || !Uri.TryCreate(target.Trim(), UriKind.Absolute, out var to))
                return request;

            // A Host header the caller already set is kept. For example, with original host A and
            // an override of http on host B, port 5000, the request goes to B:5000 over http with
            // the same path and query, and Host stays A.
            if (request.Headers.Host == null)
                request.Headers.Host = original.Authority;
            // UriBuilder keeps the path, query and fragment. to.Port is the override scheme's
            // default port (80 or 443) when the override names none, so the original port is never
            // carried over.
            request.RequestUri = new UriBuilder(original) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri;
            return request;
        }

        protected string GetUrl(string url)
        {
            // The scheme check keeps paths that parse as absolute file URIs on the relative
            // branch. Absolute http and https URLs pass through unchanged.
            if (Uri.TryCreate(url, UriKind.Absolute, out var absolute) && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps))
                return url;
            // Exactly one slash joins the two parts: a base ending in "/v1/" plus "/recipes" gives
            // ".../v1/recipes". A null url yields the base with a trailing slash.
            return BaseUrl.TrimEnd('/') + "/" + (url ?? string.Empty).TrimStart('/');
        }

        private async Task<HttpResponseMessage> SendAsync(HttpMethod method, string url, object body = null)
        {
            // A fresh message is built on each call. The caller owns the returned response and
            // must dispose it.
            var request = new HttpRequestMessage(method, GetUrl(url));
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // The token is read from Settings when the request is sent, so a token stored after
            // sign-in applies to the next request.
            if (!string.IsNullOrEmpty(Settings.AccessToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Settings.AccessToken);
            // Redirect runs last, on the fully built message, so the headers set above are sent to
            // the override host too.
            return await Client.SendAsync(Redirect(request)).ConfigureAwait(false);
        }

        private async Task<T> ReadAsync<T>(HttpMethod method, string url, object body = null)
        {
            using (var response = await SendAsync(method, url, body).ConfigureAwait(false))
            {
                // The body is read before the status check so the exception message can include
                // the server's text.
                var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"{method} {GetUrl(url)} returned {(int)response.StatusCode} {response.ReasonPhrase}: {text}", null, response.StatusCode);
                // An empty or whitespace body gives default(T): null for reference types, 0 for an
                // int.
                return string.IsNullOrWhiteSpace(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
            }
        }

        protected Task<T> GetAsync<T>(string url) => ReadAsync<T>(HttpMethod.Get, url);

        protected Task<T> PostAsync<T>(string url, object body) => ReadAsync<T>(HttpMethod.Post, url, body);

        protected Task<T> PutAsync<T>(string url, object body) => ReadAsync<T>(HttpMethod.Put, url, body);

        protected async Task<bool> DeleteAsync(string url)
        {
            using (var response = await SendAsync(HttpMethod.Delete, url).ConfigureAwait(false))
                return response.IsSuccessStatusCode;
        }

        // Never throws: a failed request comes back with Error filled in.
        protected async Task<ApiResponse<T>> GetResponseAsync<T>(string url) where T : class
        {
            // The URL is recorded before sending, so even a failure that throws reports which
            // address it was.
            var result = new ApiResponse<T> { url = GetUrl(url) };
            try
            {
                using (var response = await SendAsync(HttpMethod.Get, url).ConfigureAwait(false))
                {
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        // A successful reply with an empty body leaves both Data and Error null.
                        result.Data = string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<T>(text);
                        return result;
                    }

                    // Uses the server's JSON error when it has a description; otherwise the
                    // description is the raw body, or the reason phrase when the body is empty.
                    result.Error = ParseError(text) ?? new Error { description = string.IsNullOrWhiteSpace(text) ? response.ReasonPhrase : text };
                    // A status given in the JSON error is kept; otherwise it is the HTTP code as
                    // text, e.g. "404".
                    result.Error.status = result.Error.status ?? ((int)response.StatusCode).ToString();
                }
            }
            catch (Exception ex)
            {
                // Status "0" marks a failure with no usable reply, including an exception while
                // deserialising a successful body.
                result.Error = new Error { status = "0", description = ex.Message, stack = ex.StackTrace };
            }
            return result;
        }

        private static Error ParseError(string text)
        {
            try
            {
                var error = JsonConvert.DeserializeObject<Error>(text);
                // Only an Error with a description counts; JSON without one, or the text "null",
                // falls back to the caller's own Error.
                return error?.description != null ? error : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

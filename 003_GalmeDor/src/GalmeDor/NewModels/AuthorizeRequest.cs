using System;
using System.Collections.Generic;
using System.Linq;

namespace GalmeDor.NewModels
{
    /// <summary>
    /// Makes Authorize requests.
    /// </summary>
	public class AuthorizeRequest
    {
        private readonly Uri _authorizeEndpoint;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizeRequest"/> class.
        /// </summary>
        /// <param name="authorizeEndpoint">AuthorizeRequest endpoint.</param>
        public AuthorizeRequest(string authorizeEndpoint)
        {
            // Throws if the string is null or not an absolute URI, so a bad endpoint fails here
            // rather than in Create.
            _authorizeEndpoint = new Uri(authorizeEndpoint);
        }

        /// <returns>The URI to open in the browser.</returns>
        public string Create(IDictionary<string, string> values)
        {
            // Pairs are joined as given, in the dictionary's order, for example {a=1, b=2} gives
            // "a=1&b=2"; an empty dictionary leaves nothing after the "?".
            var query = string.Join("&", values.Select(kvp => string.Format("{0}={1}", kvp.Key, kvp.Value)).ToArray());

            // AbsoluteUri is the normalized form of the endpoint.
            return string.Format("{0}?{1}", _authorizeEndpoint.AbsoluteUri, query);
        }
    }
}

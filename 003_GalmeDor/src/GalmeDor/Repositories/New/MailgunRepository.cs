/*
 * Emails a star rating and free-text feedback through the Mailgun messages API as a URL-encoded
 * form post. It reports the result as a bool instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using GalmeDor.Contracts.Repositories;
using GalmeDor.Contracts.Repositories.New;
using GalmeDor.NewModels.DTO;
using GalmeDor.Repositories.Base;
using Newtonsoft.Json;

namespace GalmeDor.Repositories.New
{
    // Sends the in-app rating feedback by Mailgun. Plain HttpClient: the user's access token is not sent to Mailgun.
    public class MailgunRepository : IMailgunRepository
    {
        private const string MessagesUrl = "https://api.mailgun.example/v3/mg.recipes.example/messages";

        private static readonly HttpClient Client = new HttpClient();

        private ILogRepository Logger { get; }
        public MailgunRepository(ILogRepository log)
        {
            Logger = log;
        }

        public async Task<bool> SendMessage(int rating, string text)
        {
            // For rating 4 the subject reads "GalmeDor app feedback: 4 out of 5". The body starts
            // with the rating line and Settings.UserName, then a blank line, then the user's text.
            // The rating is used as given.
            var form = new Dictionary<string, string>
            {
                { "from", "GalmeDor app <app@mg.recipes.example>" },
                { "to", "feedback@recipes.example" },
                { "subject", $"GalmeDor app feedback: {rating} out of 5" },
                { "text", $"Rating: {rating} out of 5\nUser: {Settings.UserName}\n\n{text}" }
            };

            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, MessagesUrl) { Content = new FormUrlEncodedContent(form) };
                using (var response = await Client.SendAsync(ApiRepository.Redirect(request)))
                {
                    var body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.Log(MessagesUrl + " -> " + (int)response.StatusCode + " " + body);
                        return false;
                    }

                    // A success status is not enough: the JSON must also carry a non-empty id. A
                    // null deserialized response counts as failure.
                    return !string.IsNullOrEmpty(JsonConvert.DeserializeObject<MailgunResponse>(body)?.id);
                }
            }
            catch (Exception e)
            {
                // Network and parse errors are logged with the URL and turned into false, so
                // callers never see an exception.
                Logger.Log(MessagesUrl + " -> " + e.Message);
                return false;
            }
        }
    }
}

/*
 * A property set read and written as JSON, holding member status, source, entitlement, product,
 * time period, offer, dates, price, currency, identity id and email. Each JsonProperty maps a
 * PascalCase property to its camelCase key.
 */
using Newtonsoft.Json;

namespace GalmeDor.NewModels.DTO.DataWarehouse
{
    public class Properties
    {
        [JsonProperty("memberStatus")]
        public string MemberStatus { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonProperty("entitlement")]
        public string Entitlement { get; set; }

        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("timePeriod")]
        public string TimePeriod { get; set; }

        [JsonProperty("promotionalOfferApplied")]
        public string PromotionalOfferApplied { get; set; }

        /// <summary>
        /// Dates, price and the offer field are all plain strings, so their format is whatever the
        /// caller writes, and nothing is parsed or checked here.
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        [JsonProperty("trialExpiryDate")]
        public string TrialExpiryDate { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }

        [JsonProperty("identityId")]
        public string IdentityId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}

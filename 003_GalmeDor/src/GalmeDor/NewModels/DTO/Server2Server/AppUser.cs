/*
 * Purchase and membership record for a user. Every property is a string, so Price, Version and
 * flags such as PromotionalOfferApplied arrive as raw text, and any numeric or boolean meaning has
 * to be parsed by the caller.
 */
using System;

namespace GalmeDor.NewModels.DTO.Server2Server
{
    public class AppUser
    {
        public string UserSub { get; set; }
        public string OriginalTransactionId { get; set; }
        public string OrderId { get; set; }
        public string Version { get; set; }
        public string MemberStatus { get; set; }
        public string Entitlement { get; set; }
        public string Source { get; set; }
        public string ProductName { get; set; }
        public string TimePeriod { get; set; }
        public string IdentityId { get; set; }
        public string Price { get; set; }
        public string Currency { get; set; }
        public string PromotionalOfferApplied { get; set; }
        public string Platform { get; set; }
        public string Email { get; set; }
    }
}

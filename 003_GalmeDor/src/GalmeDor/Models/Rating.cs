/*
 * A rating tied to an entity by entityId, entityType and source. Value is nullable, so a missing
 * rating differs from zero.
 */
using GalmeDor.Contracts.Models;

namespace GalmeDor.Models
{
    public class Rating : IRating
    {
        public int Id { get; set; }

        public int entityId { get; set; }

        public string entityType { get; set; }

        public string source { get; set; }

        public int? Value { get; set; }
    }
}

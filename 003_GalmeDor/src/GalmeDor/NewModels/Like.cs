/*
 * A like on a reaction: InternalId is what DeleteLike takes, and Author is read into an Author.
 */
using GalmeDor.Contracts.NewModels;
using GalmeDor.Models.Deserialization;
using Newtonsoft.Json;

namespace GalmeDor.NewModels
{
    public class Like : ILike
    {
        public string InternalId { get; set; }

        [JsonConverter(typeof(ConcreteTypeConverter<Author>))]
        public IAuthor Author { get; set; }
    }
}

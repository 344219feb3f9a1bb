/*
 * Makes the serializer build every value as a new TConcrete, so a property typed as an interface
 * or abstract class can still be deserialized.
 */
using Newtonsoft.Json.Converters;

namespace GalmeDor.Models.Deserialization
{
    public class ConcreteTypeConverter<TConcrete> : CustomCreationConverter<TConcrete> where TConcrete : new()
    {
        public override TConcrete Create(System.Type objectType)
        {
            return new TConcrete();
        }
    }
}

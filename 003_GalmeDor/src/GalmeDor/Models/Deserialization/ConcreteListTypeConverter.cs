/*
 * Reads a JSON array into a list of a concrete class, then returns it as a list of the interface
 * type. This lets an interface-typed list property be filled with a known implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace GalmeDor.Models.Deserialization
{
    public class ConcreteListTypeConverter<TConcrete, TInterface> : JsonConverter where TConcrete : TInterface, new()
    {
        /// <summary>
        /// Writing just serializes the value as it is.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => serializer.Serialize(writer, value);
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null gives null, not an empty list.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var concreteExistingValue = new List<TConcrete>();
            if (concreteExistingValue == null)
            {
                throw new JsonSerializationException("No object created.");
            }

            // Populate fills the concrete list, and Cast then rewraps each element as the
            // interface type in a new list.
            serializer.Populate(reader, concreteExistingValue);
            return concreteExistingValue.Cast<TInterface>().ToList();
        }

        public override bool CanConvert(Type objectType)
        {
            // Returning false means the converter runs only where an attribute names it, never by
            // automatic type matching.
            return false;
        }
    }
}

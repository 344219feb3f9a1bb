/*
 * Lets a list property accept either a JSON array or one bare value, and wraps a lone value in a
 * one-item list so callers always receive a list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalmeDor.Models.Deserialization
{
    public class JsonSingleValueArrayConverter<T> : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => serializer.Serialize(writer, value);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            object token = null;
            // Only one item has been specified so wrap it in a collection
            if (reader.TokenType == JsonToken.String)
            {
                // A bare string becomes a List of string whatever T is, so this branch fits only
                // string lists.
                string data = serializer.Deserialize<string>(reader);

                var content = new List<string> { data };
                token = content;
            }
            // Single object so wrap it in a collection
            else if (reader.TokenType == JsonToken.StartObject)
            {
                // A single object is read as T. For example, one ingredient group object becomes a
                // list holding that one group.
                var singleItem = serializer.Deserialize(reader, typeof(T));
                var content = new List<T> { (T)singleItem };
                token = content;
            }
            else if (reader.TokenType == JsonToken.StartArray)
            {
                // A real array is deserialized normally into the property's declared type.
                token = serializer.Deserialize(reader, objectType);
            }

            // Any other token, such as null or a number, leaves token null, so the property
            // becomes null.
            return token;
        }

        public override bool CanConvert(Type objectType)
        {
            // False means this converter applies only to properties whose attribute names it.
            return false;
        }
    }
}

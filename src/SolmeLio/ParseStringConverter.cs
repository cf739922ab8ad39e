/*
 * Reads JSON values that hold a long as a quoted string, such as "3", into long or long?
 * properties, and writes such values back out as quoted strings. A JSON null maps to null in both
 * directions.
 */
namespace SolmeLio
{
    using System;

    using Newtonsoft.Json;

    internal class ParseStringConverter : JsonConverter
    {
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            // The token is read as a string and then parsed: "16" gives 16, while "three" fails
            // the parse and ends in the throw below.
            var value = serializer.Deserialize<string>(reader);
            if (Int64.TryParse(value, out var l))
            {
                return l;
            }
            throw new Exception("Cannot unmarshal type long");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }
            var value = (long)untypedValue;
            // The value is written as a string token, so 16 goes out as "16" and a parsed template
            // keeps its quoted numbers.
            serializer.Serialize(writer, value.ToString());
        }
    }
}

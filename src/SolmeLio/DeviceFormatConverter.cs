/*
 * Maps DeviceFormat values to and from the lowercase JSON strings "bool", "uint16" and "float" for
 * Newtonsoft.Json, so the enum is written as text rather than as its integer value.
 */
namespace SolmeLio
{
    using System;

    using Newtonsoft.Json;

    internal class DeviceFormatConverter : JsonConverter
    {
        /// <summary>
        /// The converter has no fields, so this one shared instance is registered in the serializer
        /// settings and serves every call.
        /// </summary>
        public static readonly DeviceFormatConverter Singleton = new DeviceFormatConverter();

        /// <summary>
        /// It also claims the nullable form, which is why ReadJson can return null for a JSON null
        /// token.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(DeviceFormat) || t == typeof(DeviceFormat?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            // Matching is case-sensitive, so "Float" or "UINT16" match no case and end in the
            // exception below.
            var value = serializer.Deserialize<string>(reader);
            switch (value)
            {
                case "bool":
                    return DeviceFormat.Bool;
                case "uint16":
                    return DeviceFormat.Uint16;
                case "float":
                    return DeviceFormat.Float;
            }
            throw new Exception("Cannot unmarshal type DeviceFormat");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
            {
                serializer.Serialize(writer, null);
                return;
            }
            var value = (DeviceFormat)untypedValue;
            // A DeviceFormat holding a number other than 0, 1 or 2 matches no case and reaches the
            // exception below.
            switch (value)
            {
                case DeviceFormat.Bool:
                    serializer.Serialize(writer, "bool");
                    return;
                case DeviceFormat.Uint16:
                    serializer.Serialize(writer, "uint16");
                    return;
                case DeviceFormat.Float:
                    serializer.Serialize(writer, "float");
                    return;
            }
            throw new Exception("Cannot marshal type DeviceFormat");
        }
    }
}

/*
 * Holds the shared Newtonsoft.Json settings used by both FromJson and the ToJson extension, so
 * reading and writing agree on enum text, indentation and date handling.
 */
namespace SolmeLio
{
    using System;
    using System.Globalization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public partial class JalmenexCloudModel
    {
        public static JalmenexCloudModel FromJson(string json) => JsonConvert.DeserializeObject<JalmenexCloudModel>(json, Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Date strings stay as strings while parsing, and "$"-prefixed metadata properties are
        /// read as ordinary data.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Formatting = Formatting.Indented,
            Converters =
            {
                DeviceFormatConverter.Singleton,
                new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal }
            },
        };
    }
}

/*
 * Declares the JSON shape of the exported document: a model holding categories and parameters,
 * with snake_case property names fixed by JsonProperty and a ru-RU / en-US pair for display names.
 * Each parameter points to its category through a Guid that matches a category's tag.
 */
namespace SolmeLio
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public partial class JalmenexCloudModel
    {
        [JsonProperty("categories")]
        public Category[] Categories { get; set; }

        [JsonProperty("parameters")]
        public Parameter[] Parameters { get; set; }
    }

    public class Category
    {
        [JsonProperty("tag")]
        public Guid Tag { get; set; }

        [JsonProperty("name")]
        public Name Name { get; set; }

        [JsonProperty("child_categories")]
        public object[] ChildCategories { get; set; }
    }

    public class Parameter
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("read_function")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long ReadFunction { get; set; }

        [JsonProperty("write_function")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long? WriteFunction { get; set; }

        /// <summary>
        /// Holds the register number as lowercase hexadecimal text, for example register 26 becomes
        /// "1a".
        /// </summary>
        [JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// Written as "bool", "uint16" or "float" by DeviceFormatConverter from the shared
        /// settings.
        /// </summary>
        [JsonProperty("device_format")]
        public DeviceFormat DeviceFormat { get; set; }

        [JsonProperty("register_least_byte_first")]
        public bool RegisterLeastByteFirst { get; set; }

        [JsonProperty("least_register_first")]
        public bool LeastRegisterFirst { get; set; }

        [JsonProperty("measure")]
        public string Measure { get; set; }

        [JsonProperty("precision")]
        public long Precision { get; set; }

        /// <summary>
        /// Kept as a string, so decimal text such as "1.0000000" is emitted exactly as set instead
        /// of being reformatted as a number.
        /// </summary>
        [JsonProperty("multiplier")]
        public string Multiplier { get; set; }

        [JsonProperty("bitmask_enabled")]
        public bool BitmaskEnabled { get; set; }

        /// <summary>
        /// Typed as object and left null by the exporter, so it serializes as JSON null.
        /// </summary>
        [JsonProperty("bitmask_value")]
        public object BitmaskValue { get; set; }

        [JsonProperty("name")]
        public Name Name { get; set; }

        [JsonProperty("in_operative")]
        public bool InOperative { get; set; }

        [JsonProperty("in_configuration")]
        public bool InConfiguration { get; set; }

        [JsonProperty("in_manageable")]
        public bool InManageable { get; set; }

        [JsonProperty("in_parameters")]
        public bool InParameters { get; set; }

        [JsonProperty("in_tables")]
        public bool InTables { get; set; }

        [JsonProperty("in_graphs")]
        public bool InGraphs { get; set; }

        [JsonProperty("in_events")]
        public bool InEvents { get; set; }

        /// <summary>
        /// Must equal the Tag of an entry in Categories; the exporter uses one Guid for both.
        /// </summary>
        [JsonProperty("category")]
        public Guid Category { get; set; }
    }

    public class Name
    {
        [JsonProperty("ru-RU")]
        public string RuRu { get; set; }

        [JsonProperty("en-US")]
        public string EnUs { get; set; }
    }

    public static class Serialize
    {
        /// <summary>
        /// Uses Converter.Settings, so the output is indented and enums go through
        /// DeviceFormatConverter.
        /// </summary>
        public static string ToJson(this JalmenexCloudModel self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }
}

/*
 * Tests JalmenexCloudModel's JSON reading and writing and VariableConverter's mapping from network
 * variables to parameters. The JSON uses single quotes, which Json.NET accepts. Number-like fields
 * such as read_function and multiplier are stored as strings.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using ProgramRelayFbd.Messages;
using SolmeLio;
using Xunit;

namespace SolmeLio.Tests
{
	public class ModelTests
	{
		/// <summary>
		/// The fields shared by all three template parameters. Only read_function, write_function
		/// and device_format differ between them.
		/// </summary>
		private const string Parameter = "'code':'P1','address':'1','register_least_byte_first':false,'least_register_first':true,'measure':'none','precision':0,'multiplier':'1.0000000','bitmask_enabled':false,'bitmask_value':null,'name':{'ru-RU':'Т','en-US':'T'},'in_operative':true,'in_configuration':false,'in_manageable':false,'in_parameters':true,'in_tables':false,'in_graphs':false,'in_events':false,'category':'7d7c4f2e-1b7a-4c59-9a0e-4c1d2b3a4f5e'";

		private const string Template = "{'categories':[{'tag':'7d7c4f2e-1b7a-4c59-9a0e-4c1d2b3a4f5e','name':{'ru-RU':'Сетевые переменные','en-US':'Network variables'},'child_categories':[]}],'parameters':["
			+ "{'read_function':'3','write_function':null,'device_format':'bool'," + Parameter + "},"
			+ "{'read_function':'3','write_function':'16','device_format':'uint16'," + Parameter + "},"
			+ "{'read_function':'4','write_function':'6','device_format':'float'," + Parameter + "}]}";

		[Fact]
		public void TemplateIsReadAndWrittenBack()
		{
			var model = JalmenexCloudModel.FromJson(Template);

			Assert.Equal("Сетевые переменные", model.Categories[0].Name.RuRu);
			Assert.Equal(new[] { DeviceFormat.Bool, DeviceFormat.Uint16, DeviceFormat.Float }, model.Parameters.Select(p => p.DeviceFormat).ToArray());
			// The quoted read_function values "3", "3" and "4" come back as longs, and a null
			// write_function stays null.
			Assert.Equal(new long[] { 3, 3, 4 }, model.Parameters.Select(p => p.ReadFunction));
			Assert.Equal(new long?[] { null, 16, 6 }, model.Parameters.Select(p => p.WriteFunction));
			// The two token trees are compared instead of raw text, so the single-quoted input can
			// match the written output.
			Assert.True(JToken.DeepEquals(JToken.Parse(Template), JToken.Parse(model.ToJson())));
		}

		[Theory]
		[InlineData("{'parameters':[{'device_format':'int32'}]}")]
		[InlineData("{'parameters':[{'read_function':'three'}]}")]
		public void UnknownValuesAreRefused(string json)
		{
			Assert.ThrowsAny<Exception>(() => JalmenexCloudModel.FromJson(json));
		}

		[Theory]
		[InlineData(VariableType.Int, DeviceFormat.Uint16)]
		[InlineData(VariableType.Word, DeviceFormat.Uint16)]
		[InlineData(VariableType.Float, DeviceFormat.Float)]
		public void VariableBecomesParameter(VariableType type, DeviceFormat format)
		{
			// A fresh GUID shows that the category passed in is copied unchanged to the parameter.
			var category = Guid.NewGuid();
			var parameter = new VariableConverter().Convert(new NetworkVariableData { Register = 26, Type = type, NameVariable = "Temp" }, category);

			Assert.Equal("P26", parameter.Code);
			// The address is the register in lowercase hex: 26 gives "1a".
			Assert.Equal("1a", parameter.Address);
			Assert.Equal(format, parameter.DeviceFormat);
			Assert.Equal("Temp", parameter.Name.EnUs);
			Assert.Equal(category, parameter.Category);
		}

		[Fact]
		public void BoolVariableIsRefused()
		{
			var variable = new NetworkVariableData { Register = 1, Type = VariableType.Bool, NameVariable = "On" };
			// Bool has no device format mapping, so the converter refuses it.
			Assert.Throws<ArgumentOutOfRangeException>(() => new VariableConverter().Convert(variable, Guid.NewGuid()));
		}
	}
}

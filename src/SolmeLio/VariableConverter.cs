/*
 * Builds an export Parameter from one network variable. Code, address, format, name and category
 * come from the input, and every other field gets a fixed value.
 */
using System;
using ProgramRelayFbd.Messages;

namespace SolmeLio
{
	public interface IVariableConverter
	{
		Parameter Convert(NetworkVariableData variable, Guid categoryId);
	}

	public class VariableConverter : IVariableConverter
	{
		public Parameter Convert(NetworkVariableData variable, Guid categoryId)
		{
			return new Parameter
			{
				Code = $"P{variable.Register}",
				ReadFunction = 3,
				WriteFunction = 16,
				Address = variable.Register.ToString("x"),
				DeviceFormat = ConvertFormat(variable.Type),
				RegisterLeastByteFirst = false,
				LeastRegisterFirst = true,
				Measure = "none",
				Precision = 0,
				Multiplier = "1.0000000",
				BitmaskEnabled = false,
				BitmaskValue = null,
				Name = new Name()
				{
					RuRu = variable.NameVariable,
					EnUs = variable.NameVariable
				},
				InOperative = true,
				InConfiguration = false,
				InManageable = false,
				InParameters = true,
				InTables = false,
				InGraphs = false,
				InEvents = false,
				Category = categoryId
			};
		}

		private DeviceFormat ConvertFormat(VariableType type)
		{
			switch (type)
			{
				case VariableType.Int:
				case VariableType.Word:
					return DeviceFormat.Uint16;
				case VariableType.Float:
					return DeviceFormat.Float;
			}

			// Any VariableType without a case above aborts the whole export, because the
			// conversion runs inside the caller's ToArray.
			throw new ArgumentOutOfRangeException(type.ToString());
		}
	}
}

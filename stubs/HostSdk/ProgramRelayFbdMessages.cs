// Stand-in for the host IDE's add-on SDK (namespaces ProgramRelayFbd.Messages.*): only what SolmeLio and its host call.
using CommandProcessor;

namespace ProgramRelayFbd.Messages
{
	public enum VariableType
	{
		Bool,
		Int,
		Word,
		Float
	}

	public class NetworkVariableData
	{
		public int Register { get; set; }

		public VariableType Type { get; set; }

		public string NameVariable { get; set; }
	}
}

namespace ProgramRelayFbd.Messages.Commands
{
	public class GetNetworkVariablesCommand : Command
	{
	}
}

namespace ProgramRelayFbd.Messages.CommandResults
{
	public class GetNetworkVariablesResult : CommandResult
	{
		public NetworkVariableData[] Variables { get; set; }
	}
}

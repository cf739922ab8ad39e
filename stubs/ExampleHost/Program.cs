// Example host: a stand-in for the relay-programming IDE that loads the SolmeLio add-on by MEF and runs its export command.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using AddOn.Messages.CommandResults;
using AddOn.Messages.Commands;
using CommandProcessor;
using ProgramRelayFbd.Messages;
using ProgramRelayFbd.Messages.CommandResults;
using ProgramRelayFbd.Messages.Commands;
using SolmeLio;

namespace ExampleHost
{
	// The open project: its network variables, given as register:type:name.
	public class OpenProject : BaseCommandProcessor
	{
		private readonly NetworkVariableData[] _variables;

		public OpenProject(string[] variables)
			: base(null)
		{
			_variables = variables.Select(v => v.Split(new[] { ':' }, 3)).Select(p => new NetworkVariableData
			{
				Register = int.Parse(p[0]),
				Type = (VariableType)Enum.Parse(typeof(VariableType), p[1]),
				NameVariable = p[2]
			}).ToArray();
		}

		protected override CommandResult HandleCommand(Command command)
		{
			if (command is GetNetworkVariablesCommand)
			{
				return new GetNetworkVariablesResult { Variables = _variables };
			}
			throw new UnhandledCommandException(command);
		}
	}

	public class EventAggregator : IEventAggregator
	{
	}

	public static class Program
	{
		public static ICommandProcessor LoadAddOn(params string[] variables)
		{
			var container = new CompositionContainer(new AssemblyCatalog(typeof(JalmenexCloudExportModule).Assembly));
			container.ComposeExportedValue<ICommandProcessor>("CloudExport", new OpenProject(variables));
			container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
			return container.GetExportedValue<ICommandProcessor>();
		}

		[STAThread]
		public static void Main(string[] args)
		{
			var addOn = LoadAddOn(args);
			var menuItem = addOn.Handle(new GetMenuItemCommand()).ThrowIfCommandExecutedWithException().As<GetMenuItemResult>();
			Console.WriteLine(menuItem.Title);
			var result = addOn.Handle(new ExecuteCommand { CommandUId = menuItem.CommandUId });
			Console.WriteLine(result.Exception?.Message ?? result.As<SuccessfulWithMessageResult>().Message);
		}
	}
}

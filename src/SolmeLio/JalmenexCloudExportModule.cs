/*
 * Adds one menu entry to the host command pipeline. When that entry is executed, it asks the
 * imported "CloudExport" processor for its network variables and turns each variable into a
 * parameter under one new category. It then saves the model as JSON to a file the user picks. The
 * id returned with the menu item is the only id an ExecuteCommand may carry for this instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using AddOn.Messages.CommandResults;
using AddOn.Messages.Commands;
using CommandProcessor;
using SolmeLio.Properties;
using ProgramRelayFbd.Messages.CommandResults;
using ProgramRelayFbd.Messages.Commands;
using Command = CommandProcessor.Command;

namespace SolmeLio
{
	[Export(typeof(ICommandProcessor))]
	public class JalmenexCloudExportModule : BaseCommandProcessor
	{
		private readonly Guid _commandUId;
		private readonly ICommandProcessor _logicContextCommandProcessor;

		[ImportingConstructor]
		public JalmenexCloudExportModule(
			[Import("CloudExport")] ICommandProcessor logicContextCommandProcessor,
			[Import] IEventAggregator eventAggregator)
			: base(null)
		{
			_logicContextCommandProcessor = logicContextCommandProcessor
			                                ?? throw new ArgumentNullException(nameof(logicContextCommandProcessor));
			_commandUId = Guid.NewGuid();
		}

		protected override CommandResult HandleCommand(Command command)
		{
			switch (command)
			{
				case GetMenuItemCommand _:
					return HandleGetMenuItemCommand();
				case ExecuteCommand c:
					return HandleExecuteCommand(c);
				default:
					throw new UnhandledCommandException(command);
			}
		}

		private static readonly IDictionary<string, string> VariableNameGroupName = new Dictionary<string, string>()
		{
			{"RuRu", "Сетевые переменные"},
			{"EnUs", "Network variables"}
		};

		private CommandResult HandleExecuteCommand(ExecuteCommand executeCommand)
		{
			// This rejects execute requests meant for other menu items, because their id differs
			// from the one HandleGetMenuItemCommand hands out.
			if (!Equals(executeCommand.CommandUId, _commandUId))
			{
				throw new InvalidOperationException();
			}

			var result = _logicContextCommandProcessor
				.Handle(new GetNetworkVariablesCommand())
				.ThrowIfCommandExecutedWithException()
				.As<GetNetworkVariablesResult>();
			
			var converter = new VariableConverter();

			// Each export gets a fresh category id. Every parameter's Category is set to it, so
			// they all sit under the single category built below.
			var categoryId = Guid.NewGuid();

			var category = new Category()
			{
				Name = new Name()
				{
					RuRu = VariableNameGroupName["RuRu"],
					EnUs = VariableNameGroupName["EnUs"]
				},
				Tag = categoryId,
				ChildCategories = new object[] { }
			};

			// The query is deferred, so conversion runs at ToArray below, before the dialog opens.
			// An ArgumentOutOfRangeException for an unsupported variable type is raised there too.
			var variables = result.Variables.Select(v => converter.Convert(v, categoryId));

			var model = new JalmenexCloudModel
			{
				Categories = new[] {category},
				Parameters = variables.ToArray()
			};

			using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
			{
				saveFileDialog.DefaultExt = "json";
				saveFileDialog.FileName = "Device";
				var dialogResult = saveFileDialog.ShowDialog();
				switch (dialogResult)
				{
					case System.Windows.Forms.DialogResult.Yes:
					case System.Windows.Forms.DialogResult.OK:
						System.IO.File.WriteAllText(saveFileDialog.FileName, model.ToJson());
						break;
					default:
						// Closing or cancelling the dialog surfaces as OperationCanceledException,
						// so nothing is written and no success message is returned.
						throw new OperationCanceledException();
				}
			}

			return new SuccessfulWithMessageResult(Resources.ExportSuccess);
		}

		private CommandResult HandleGetMenuItemCommand()
		{
			var title = string.Format(Resources.AddOnTitle, Resources.BrireRenCloudBrand);
			return new GetMenuItemResult(_commandUId, title, string.Empty);
		}
	}
}

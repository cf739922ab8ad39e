/*
 * Tests the add-on as a host would use it. Each test loads the add-on through Program.LoadAddOn,
 * giving network variables as register:type:name, then sends it menu-item and execute commands.
 * Errors are read from the returned CommandResult, not from thrown exceptions. Export answers the
 * Save dialog that an export opens by polling the open forms from a WinForms timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AddOn.Messages.CommandResults;
using AddOn.Messages.Commands;
using CommandProcessor;
using ExampleHost;
using Xunit;

namespace SolmeLio.Tests
{
	public class AddOnTests
	{
		/// <summary>
		/// Any exception returned in the result is rethrown first, so a failure shows its own error
		/// rather than a failed cast to GetMenuItemResult.
		/// </summary>
		private static GetMenuItemResult MenuItem(ICommandProcessor addOn) =>
			addOn.Handle(new GetMenuItemCommand()).ThrowIfCommandExecutedWithException().As<GetMenuItemResult>();

		/// <summary>
		/// Walks the control tree depth-first, giving each child and then its descendants. The root
		/// control itself is left out.
		/// </summary>
		private static IEnumerable<Control> AllControls(Control control) =>
			control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

		// Answers the add-on's Save dialog: saves to path, or cancels where path is null.
		private static CommandResult Export(ICommandProcessor addOn, string path)
		{
			var menuItem = MenuItem(addOn);
			using (var timer = new Timer { Interval = 200 })
			{
				timer.Tick += (sender, e) =>
				{
					// Forms and controls are copied to lists first, because the click below can
					// close a form and change Application.OpenForms during the loop.
					foreach (var controls in Application.OpenForms.Cast<Form>().Select(AllControls).ToList())
					{
						// The form holding a ComboBox whose text is "Device" is taken as the
						// dialog; any form without one is skipped.
						var fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.Text == "Device");
						if (fileName == null)
						{
							continue;
						}
						// The timer is stopped before clicking, so a later tick can't act on the
						// same dialog again.
						timer.Stop();
						// With a null path the text is left unchanged, and Cancel is pressed
						// instead of Save.
						fileName.Text = path ?? fileName.Text;
						controls.OfType<Button>().First(b => b.Text.Contains(path == null ? "Cancel" : "Save")).PerformClick();
					}
				};
				// The timer starts before Handle is called, so its ticks can answer the dialog
				// while Handle has not yet returned.
				timer.Start();
				return addOn.Handle(new ExecuteCommand { CommandUId = menuItem.CommandUId });
			}
		}

		[Fact]
		public void MenuItemIsTitledFromResources()
		{
			var menuItem = MenuItem(Program.LoadAddOn());

			Assert.Equal("Export to BrireRen Cloud", menuItem.Title);
			Assert.NotEqual(Guid.Empty, menuItem.CommandUId);
		}

		[Fact]
		public void OtherCommandIsUnhandled()
		{
			var result = Program.LoadAddOn().Handle(new Command());
			Assert.Throws<UnhandledCommandException>(() => result.ThrowIfCommandExecutedWithException());
		}

		[Fact]
		public void NetworkVariablesAreExportedAsTemplate()
		{
			// A fresh GUID file name in the temp folder keeps test runs apart; the file is deleted
			// once it has been read.
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

			var result = Export(Program.LoadAddOn("26:Float:Temp", "3:Int:Count"), path);

			Assert.Equal("Export completed", result.ThrowIfCommandExecutedWithException().As<SuccessfulWithMessageResult>().Message);
			var model = JalmenexCloudModel.FromJson(File.ReadAllText(path));
			File.Delete(path);
			Assert.Equal("Network variables", model.Categories.Single().Name.EnUs);
			// Register 26 becomes code P26 and address "1a", which is 26 in lowercase hex, while
			// register 3 gives "P3" and "3".
			Assert.Equal(new[] { "P26", "P3" }, model.Parameters.Select(p => p.Code));
			Assert.Equal(new[] { "1a", "3" }, model.Parameters.Select(p => p.Address));
			// Float maps to DeviceFormat.Float and Int to Uint16.
			Assert.Equal(new[] { DeviceFormat.Float, DeviceFormat.Uint16 }, model.Parameters.Select(p => p.DeviceFormat).ToArray());
			Assert.Equal(new[] { "Temp", "Count" }, model.Parameters.Select(p => p.Name.RuRu));
			// Every parameter refers to the tag of the single generated category.
			Assert.All(model.Parameters, p => Assert.Equal(model.Categories[0].Tag, p.Category));
		}

		[Fact]
		public void ExportErrorsComeBackAsResults()
		{
			var addOn = Program.LoadAddOn("26:Float:Temp");
			// Cancelling the dialog gives OperationCanceledException, and an unknown CommandUId
			// gives InvalidOperationException, both carried inside the result.
			Assert.Throws<OperationCanceledException>(() => Export(addOn, null).ThrowIfCommandExecutedWithException());
			Assert.Throws<InvalidOperationException>(() => addOn.Handle(new ExecuteCommand { CommandUId = Guid.NewGuid() }).ThrowIfCommandExecutedWithException());
			// A Bool variable gives ArgumentOutOfRangeException even though the dialog answer here
			// would be Cancel.
			Assert.Throws<ArgumentOutOfRangeException>(() => Export(Program.LoadAddOn("1:Bool:On"), null).ThrowIfCommandExecutedWithException());
		}
	}
}

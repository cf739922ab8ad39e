// Stand-in for the host IDE's add-on SDK (namespaces AddOn.Messages.*): only what SolmeLio and its host call.
using System;
using CommandProcessor;

namespace AddOn.Messages.Commands
{
	public class GetMenuItemCommand : Command
	{
	}

	public class ExecuteCommand : Command
	{
		public Guid CommandUId { get; set; }
	}
}

namespace AddOn.Messages.CommandResults
{
	public class GetMenuItemResult : CommandResult
	{
		public GetMenuItemResult(Guid commandUId, string title, string description)
		{
			CommandUId = commandUId;
			Title = title;
		}

		public Guid CommandUId { get; }

		public string Title { get; }
	}

	public class SuccessfulWithMessageResult : CommandResult
	{
		public SuccessfulWithMessageResult(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}
}

// Stand-in for the host IDE's add-on SDK (namespace CommandProcessor): only what SolmeLio calls.
using System;
using System.Runtime.ExceptionServices;

namespace CommandProcessor
{
	public class Command
	{
	}

	public class CommandResult
	{
		public Exception Exception { get; set; }
	}

	public interface ICommandProcessor
	{
		CommandResult Handle(Command command);
	}

	public interface IEventAggregator
	{
	}

	public class UnhandledCommandException : Exception
	{
		public UnhandledCommandException(Command command)
			: base($"Unhandled command {command.GetType().Name}")
		{
		}
	}

	public abstract class BaseCommandProcessor : ICommandProcessor
	{
		private readonly BaseCommandProcessor _next;

		protected BaseCommandProcessor(BaseCommandProcessor next)
		{
			_next = next;
		}

		public CommandResult Handle(Command command)
		{
			try
			{
				return HandleCommand(command);
			}
			catch (UnhandledCommandException) when (_next != null)
			{
				return _next.Handle(command);
			}
			catch (Exception exception)
			{
				return new CommandResult { Exception = exception };
			}
		}

		protected abstract CommandResult HandleCommand(Command command);
	}

	public static class CommandResultExtensions
	{
		public static CommandResult ThrowIfCommandExecutedWithException(this CommandResult result)
		{
			if (result.Exception != null)
			{
				ExceptionDispatchInfo.Capture(result.Exception).Throw();
			}
			return result;
		}

		public static T As<T>(this CommandResult result) where T : CommandResult => (T)result;
	}
}

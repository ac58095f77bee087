/*
 * Writes log messages to standard output, each prefixed with the current UTC time and a severity
 * word. Every method builds one line with string.Format and the shared FormattedCurrentTime
 * property.
 */
using System;

namespace Renmevik.Component.TaggingSession
{
	public class ConsoleLogger : ILogger
	{
		public ConsoleLogger()
		{
		}

		public void LogError(string message, Exception exception)
		{
			if (exception != null)
			{
				Console.WriteLine(string.Format("{0} ERROR. {1} \n{2}", FormattedCurrentTime, message, exception));
			}
			else 
			{
				Console.WriteLine(string.Format("{0} ERROR. {1}", FormattedCurrentTime, message));
			}
		}

		/// <summary>
		/// Writes nothing when exception is null, unlike the overload that also takes a message,
		/// which then logs the message alone.
		/// </summary>
		public void LogError(Exception exception)
		{
			if (exception != null)
			{
				Console.WriteLine(string.Format("{0} ERROR. {1}", FormattedCurrentTime, exception));
			}
		}

		public void LogError(string message)
		{
			Console.WriteLine(string.Format(" {0} ERROR. {1}", FormattedCurrentTime, message));
		}

		public void LogWarning(string message)
		{
			Console.WriteLine(string.Format(" {0} WARNING. {1}", FormattedCurrentTime, message));
		}

		public void LogInfo(string message)
		{
			Console.WriteLine(string.Format("{0} INFO. {1}", FormattedCurrentTime, message));
		}

		/// <summary>
		/// This is the only virtual method, so a subclass can override verbose output alone.
		/// </summary>
		public virtual void LogVerbose(string message)
		{
			Console.WriteLine(string.Format("{0} VERBOSE. {1}", FormattedCurrentTime, message));
		}

		string FormattedCurrentTime { get { return DateTime.UtcNow.ToString("MM/dd/yyyy HH:mm:ss.fff"); } }
	}
}

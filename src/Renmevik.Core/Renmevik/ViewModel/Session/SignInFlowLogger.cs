/*
 * Adapts MicroFlow's logger interface to LogHelper. Every Write overload checks the level against
 * Verbosity, formats with string.Format when arguments are given, and writes an info entry through
 * the static UI handler. The Exception overloads go through Write at Error level, so they obey the
 * same filter.
 */
using System;

using MicroFlow;

using Renmevik.Component.ReporterLib;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public class SignInFlowLogger : ILogger
	{
		#region ILogger Members

		public LogLevel Verbosity
		{
			get;
			set;
		}

		public void Write(LogLevel level, string message)
		{
			// A level passes only if every bit it has is also set in Verbosity, so a Verbosity of
			// 0 suppresses any nonzero level.
			if ((this.Verbosity & level) == level)
			{
				// Every passing level, errors included, is written as an info entry.
				LogHelper.LogInfo(ViewModelBase.SystemUIHandlerStatic, message);
			}
		}

		public void Write(LogLevel level, string format, object arg0)
		{
			if ((this.Verbosity & level) == level)
			{
				LogHelper.LogInfo(ViewModelBase.SystemUIHandlerStatic, string.Format(format, arg0));
			}
		}

		public void Write(LogLevel level, string format, object arg0, object arg1)
		{
			if ((this.Verbosity & level) == level)
			{
				LogHelper.LogInfo(ViewModelBase.SystemUIHandlerStatic, string.Format(format, arg0, arg1));
			}
		}

		public void Write(LogLevel level, string format, object arg0, object arg1, object arg2)
		{
			if ((this.Verbosity & level) == level)
			{
				LogHelper.LogInfo(ViewModelBase.SystemUIHandlerStatic, string.Format(format, arg0, arg1, arg2));
			}
		}

		public void Write(LogLevel level, string format, params object[] args)
		{
			if ((this.Verbosity & level) == level)
			{
				LogHelper.LogInfo(ViewModelBase.SystemUIHandlerStatic, string.Format(format, args));
			}
		}

		public void Exception(Exception exception)
		{
			this.Write(LogLevel.Error, exception.ToString());
		}

		public void Exception(string message, Exception exception)
		{
			// Message and exception text are joined by a CRLF line break, with the exception
			// formatted through its ToString.
			this.Write(LogLevel.Error, "{0}\r\n{1}", message, exception);
		}

		#endregion
	}
}

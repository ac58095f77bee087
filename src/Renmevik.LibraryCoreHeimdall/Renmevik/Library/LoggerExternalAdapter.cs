/*
 * Forwards log calls to an optional external logger and drops each message unless the logger
 * exists and its level allows it.
 */
using System;

namespace Renmevik.Library
{
	internal class LoggerExternalAdapter: IInternalLogger
	{
		private IExternalLogger m_logger;
		public LoggerExternalAdapter(IExternalLogger logger)
		{
			m_logger = logger;
		}

		public void LogError(Exception exception, string format = null, params object[] args)
		{
			// Errors pass at any level except NoLogging; the other methods rely on LoggingLevel
			// ordering and need at least their own level.
			if (m_logger != null && m_logger.Level != LoggingLevel.NoLogging)
			{
				m_logger.LogError(exception, format, args);
			}
		}
		
		public void LogWarning(string format, params object[] args)
		{
			if (m_logger != null && m_logger.Level >= LoggingLevel.Warning)
			{
				m_logger.LogWarning(format, args);
			}
		}
		
		public void LogVerbose(string format, params object[] args)
		{
			if (m_logger != null && m_logger.Level >= LoggingLevel.Verbose)
			{
				m_logger.LogVerbose(format, args);
			}
		}
		
		public void LogInfo(string format, params object[] args)
		{
			if (m_logger != null && m_logger.Level >= LoggingLevel.Information)
			{
				m_logger.LogInfo(format, args);
			}
		}
	}
}

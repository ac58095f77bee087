/*
 * Gives the media component one static entry point for logging, backed by a single
 * IComponentLogger held in a static field shared by every caller. Nothing is logged until
 * ComponentLogger is assigned; before that every log method returns without doing anything,
 * MustLog reports false and LoggingLevel reports NoLogging. Each log call forwards the message
 * with a second argument of 0.
 */
using Renmevik.Component.ReporterLib;

namespace Renmevik.Component.Media
{
    public static class Logger
    {
        public static LoggingLevel LoggingLevel
        {
            get 
            {
                if (g_componentLogger == null)
                {
                    // With no logger the level reads as NoLogging, so callers that check the level skip
                    // building messages.
                    return LoggingLevel.NoLogging;
                }
                else
                {
                    return g_componentLogger.InternalLoggingLevel;
                }
            }
        }

        public static IComponentLogger ComponentLogger 
        {
            get { return g_componentLogger; }
            // Assigning replaces the logger for all callers at once; assigning null turns logging
            // off again.
            set { g_componentLogger = value; }
        }

        /// <summary>
        /// Asks LoggingLevelUtils whether a message at loggingLevel passes the logger's
        /// InternalLoggingLevel.
        /// </summary>
        public static bool MustLog(LoggingLevel loggingLevel)
        {
            if (g_componentLogger == null)
            {
                return false;
            }

            return LoggingLevelUtils.MustLog(loggingLevel, g_componentLogger.InternalLoggingLevel);
        }

        /// <summary>
        /// Neither this overload nor the named ones below consult MustLog; they forward without
        /// checking the level themselves.
        /// </summary>
        public static void Log(string msg, LoggingLevel loggingLevel)
        {
            if (g_componentLogger == null)
            {
                return;
            }

            // Only Error, Warning, Information and Verbose are routed. Any other level, NoLogging
            // included, is dropped without logging.
            if (loggingLevel == LoggingLevel.Error)
            {
                g_componentLogger.LogError(msg, 0);
            }
            else if (loggingLevel == LoggingLevel.Warning)
            {
                g_componentLogger.LogWarning(msg, 0);
            }
            else if (loggingLevel == LoggingLevel.Information)
            {
                g_componentLogger.LogInfo(msg, 0);
            }
            else if (loggingLevel == LoggingLevel.Verbose)
            {
                g_componentLogger.LogVerbose(msg, 0);
            }
        }

        /// <summary>
        /// Goes straight to LogError whatever the current logging level.
        /// </summary>
        public static void LogError(string msg)
        {
            if (g_componentLogger == null)
            {
                return;
            }
            g_componentLogger.LogError(msg, 0);
        }

        public static void LogWarning(string msg)
        {
            if (g_componentLogger == null)
            {
                return;
            }
            g_componentLogger.LogWarning(msg, 0);
        }

        public static void LogInfo(string msg)
        {
            if (g_componentLogger == null)
            {
                return;
            }
            g_componentLogger.LogInfo(msg, 0);
        }

        /// <summary>
        /// The overload without a level goes to LogVerbose, not LogInfo.
        /// </summary>
        public static void Log(string msg)
        {
            if (g_componentLogger == null)
            {
                return;
            }
            g_componentLogger.LogVerbose(msg, 0);
        }

        #region Private members

        private static IComponentLogger g_componentLogger;
        private const int skipFramesCount = 0;

        #endregion Private members
    }
}

using System;
using System.ComponentModel;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Static helper class for logging, check if the logger is null,...
    /// </summary>
    public static class LogHelper
    {
        //
        // M E T H O D S
        //

        /// <summary>
        /// Helper function used to log async error
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="args"></param>
        public static void LogAsyncArguments(IComponentLogger logger, AsyncCompletedEventArgs args)
        {
            if (logger == null)
                return;

            // args itself is not null-checked, so a null args throws NullReferenceException.
            if (args.Error == null)
                return;

            // This goes through the skipFramesCount-free overload, which skips its own wrapper
            // frame.
            logger.LogError(args.Error);
        }

        /// <summary>
        /// Helper function used to log async error
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="context"></param>
        /// <param name="args"></param>
        public static void LogAsyncArguments(IComponentLogger logger, string context, AsyncCompletedEventArgs args)
        {
            if (logger == null)
                return;

            if (args.Error == null)
                return;

            if (!string.IsNullOrEmpty(context))
            {
                logger.LogError(context, args.Error);
            }
            else
            {
                logger.LogError(args.Error);
            }
        }

        /// <summary>
        /// Gentle request to log an exception
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="exception">Exception to log</param>
        /// <param name="skipFramesCount"></param>
        public static void LogException(IComponentLogger logger, Exception exception, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            if (exception == null)
                return;

            // The default of 0 is enough, because frames inside logger types and ReporterLib are
            // skipped during the frame search.
            logger.LogError(exception, skipFramesCount);
        }

        /// <summary>
        /// Gentle request to log an exception
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="context"></param>
        /// <param name="exception">Exception to log</param>
        /// <param name="skipFramesCount"></param>
        public static void LogException(IComponentLogger logger, string context, Exception exception, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            if (exception == null)
                return;

            if (!string.IsNullOrEmpty(context))
            {
                logger.LogError(context, exception, skipFramesCount);
            }
            else
            {
                logger.LogError(exception, skipFramesCount);
            }
        }

        /// <summary>
        /// Gentle request to log an error message
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="message">Message to log</param>
        /// <param name="skipFramesCount"></param>
        public static void LogError(IComponentLogger logger, string message, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            // Empty messages are dropped here, unlike a direct logger call, which would log "No
            // message".
            if (string.IsNullOrEmpty(message))
                return;
            
            logger.LogError(message, skipFramesCount);
        }

        /// <summary>
        /// Gentle request to log a message as information
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="message">Message to log</param>
        /// <param name="skipFramesCount"></param>
        [Obsolete("Use LogHelper.LogInfo or LogHelper.LogVerbose")]
        public static void LogMessage(IComponentLogger logger, string message, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            if (string.IsNullOrEmpty(message))
                return;
            
            logger.LogInfo(message, skipFramesCount);
        }

        /// <summary>
        /// Gentle request to log a warning message
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="message">Message to log</param>
        /// <param name="skipFramesCount"></param>
        public static void LogWarning(IComponentLogger logger, string message, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            if (string.IsNullOrEmpty(message))
                return;

            logger.LogWarning(message, skipFramesCount);
        }

        /// <summary>
        /// Gentle request to log an information message
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="message">Message to log</param>
        /// <param name="skipFramesCount"></param>
        public static void LogInfo(IComponentLogger logger, string message, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            if (string.IsNullOrEmpty(message))
                return;

            logger.LogInfo(message, skipFramesCount);
        }

        /// <summary>
        /// Gentle request to log a verbose message
        /// </summary>
        /// <param name="logger">The logger, may be null</param>
        /// <param name="message">Message to log</param>
        /// <param name="skipFramesCount"></param>
        public static void LogVerbose(IComponentLogger logger, string message, int skipFramesCount = 0)
        {
            if (logger == null)
                return;

            if (string.IsNullOrEmpty(message))
                return;

            logger.LogVerbose(message, skipFramesCount);
        }
    }
}

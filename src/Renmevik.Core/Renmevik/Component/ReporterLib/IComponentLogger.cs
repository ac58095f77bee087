using System;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Interface for managing logging
    /// </summary>
    public interface IComponentLogger
    {
        //
        // P R O P E R T I E S
        //


        /// <summary>
        /// Logging level
        /// </summary>
        LoggingLevel InternalLoggingLevel { get; set; }



        //
        // M E T H O D S
        //

        /// <summary>
        /// Callback method for logging
        /// </summary>
        /// <param name="args"></param>
        void Log(LoggingEventArgs args);

        /// <summary>
        /// Logging a fatal error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        void LogError(string message, Exception exception);

        /// <summary>
        /// Logging a fatal error
        /// </summary>
        /// <param name="exception"></param>
        void LogError(Exception exception);

        /// <summary>
        /// Logging a fatal error
        /// </summary>
        /// <param name="message"></param>
        void LogError(string message);

        /// <summary>
        /// Logging a warning
        /// </summary>
        /// <param name="message"></param>
        void LogWarning(string message);

        /// <summary>
        /// Logging a verbose info
        /// </summary>
        /// <param name="message"></param>
        void LogVerbose(string message);

        /// <summary>
        /// Logging an info
        /// </summary>
        /// <param name="message"></param>
        void LogInfo(string message);



        /// <summary>
        /// Logging a fatal error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        /// <param name="skipFramesCount">How many frames to skip to get the source file and line number</param>
        void LogError(string message, Exception exception, int skipFramesCount);

        /// <summary>
        /// Logging a fatal error
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="skipFramesCount">How many frames to skip to get the source file and line number</param>
        void LogError(Exception exception, int skipFramesCount);

        /// <summary>
        /// Logging a fatal error
        /// </summary>
        /// <param name="message"></param>
        /// <param name="skipFramesCount">How many frames to skip to get the source file and line number</param>
        void LogError(string message, int skipFramesCount);

        /// <summary>
        /// Logging a warning
        /// </summary>
        /// <param name="message"></param>
        /// <param name="skipFramesCount">How many frames to skip to get the source file and line number</param>
        void LogWarning(string message, int skipFramesCount);

        /// <summary>
        /// Logging a verbose info
        /// </summary>
        /// <param name="message"></param>
        /// <param name="skipFramesCount">How many frames to skip to get the source file and line number</param>
        void LogVerbose(string message, int skipFramesCount);

        /// <summary>
        /// Logging an info
        /// </summary>
        /// <param name="message"></param>
        /// <param name="skipFramesCount">How many frames to skip to get the source file and line number</param>
        void LogInfo(string message, int skipFramesCount);
    }
}

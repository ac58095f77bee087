using System;

namespace Renmevik.Library
{
    /// <summary>
    /// External logging interface: this interface will be implemented in TIVUFrontend
    /// and this will be the way we communicate to it the outputs of the Document engine:
    /// errors, but also traces can go there. 
    /// WARNING: since this is a device called from all over the document code, throwing an exception
    /// from there is strongly forbidden!
    /// </summary>
    public interface IExternalLogger
    {
        /// <summary>
        /// Gets the logging level which is allowed (there might be more or less verbose log)
        /// </summary>
        LoggingLevel Level { get; }

        /// <summary>
        /// Logs an error
        /// </summary>
        /// <param name="exception"> an exception object in case error occurs in thrown exception context, or null</param>
        /// <param name="format">format string a la Console.WriteLine</param>        
        /// <param name="args">format arguments</param>
        void LogError(Exception exception, string format, params object[] args);

        /// <summary>
        /// Logs an warning which should be user-recoverable (log with Information is even less verbose).
        /// </summary>
        /// <param name="format">format string a la Console.WriteLine</param>        
        /// <param name="args">format arguments</param>
        void LogWarning(string format, params object[] args);        

        /// <summary>
        /// Logs great verbosity of debug logger to dump data
        /// </summary>
        /// <param name="format">format string a la Console.WriteLine</param>        
        /// <param name="args">format arguments</param>
        void LogVerbose(string format, params object[] args);        

        /// <summary>
        /// Logger informational, mostly for reporting debug data in a not-too-much-verbose way
        /// </summary>
        /// <param name="format">format string a la Console.WriteLine</param>        
        /// <param name="args">format arguments</param>
         void LogInfo(string format, params object[] args);
    }
}

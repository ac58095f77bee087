namespace Renmevik.Library
{
    /// <summary>
    /// Logging levels an external logger can accept, from least to most verbose
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// Nothing is logged
        /// </summary>
        NoLogging = 1,

        /// <summary>
        /// Only errors are logged
        /// </summary>
        Error = 2,

        /// <summary>
        /// Errors and warnings are logged
        /// </summary>
        Warning = 3,

        /// <summary>
        /// Errors, warnings and informational messages are logged
        /// </summary>
        Information = 4,

        /// <summary>
        /// Everything is logged
        /// </summary>
        Verbose = 5,
    }
}

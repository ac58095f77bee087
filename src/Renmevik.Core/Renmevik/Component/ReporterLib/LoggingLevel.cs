namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Enumeration for the Reporter level
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// Log deactivation 
        /// </summary>
        NoLogging = 0,

        /// <summary>
        /// Error logging activation (critical logging error)
        /// </summary>
        Error = 1,

        /// <summary>
        /// Error + warning level logging
        /// </summary>
        Warning = 2,
        
        /// <summary>
        /// Error + warning + information levels logging
        /// </summary>
        Information = 3,

        /// <summary>
        /// Error + warning + information + verbose levels logging
        /// </summary>
        Verbose = 4,
        Debug = 5
    }
}

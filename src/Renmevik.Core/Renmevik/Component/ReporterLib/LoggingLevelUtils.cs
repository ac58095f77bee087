namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Static helper class to analyse/manage the Currently used LoggingLevel
    /// </summary>
    public class LoggingLevelUtils
    {
        //
        // M E T H O D S
        //

        /// <summary>
        /// Decide if the currently used Logger must log a specified level
        /// </summary>
        /// <param name="currentLogLevel"></param>
        /// <param name="applicationLogLevel"></param>
        /// <returns></returns>
        public static bool MustLog(LoggingLevel currentLogLevel, LoggingLevel applicationLogLevel)
        {
            // Higher enum values mean more detail: with application level Warning (2), Error (1)
            // and Warning are logged but Information (3) is not. NoLogging (0) passes only level
            // 0.
            return currentLogLevel <= applicationLogLevel;
        }
    }
}

/*
 * Static methods construct a logger at the given logging level and return it typed as its
 * interface.
 */
namespace Renmevik.Component.ReporterLib
{
    public class ReporterLibFactory
    {
        public static IComponentLogger CreateComponentLogger(LoggingLevel loggingLevel)
        {
            return new ComponentLogger(loggingLevel);
        }

        /// <summary>
        /// Passes fileName to the constructor unchanged, with no validation here.
        /// </summary>
        public static IFileComponentLogger CreateFileComponentLogger(LoggingLevel loggingLevel, string fileName)
        {
            return new FileComponentLogger(loggingLevel, fileName);
        }
    }
}

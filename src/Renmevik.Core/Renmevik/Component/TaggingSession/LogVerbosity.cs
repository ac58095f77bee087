/*
 * Log levels, declared from Error through Verbose with values 0 to 3.
 */
namespace Renmevik.Component.TaggingSession
{
    public enum LogVerbosity
    {
        Error,

        Warning,

        Information,

        Verbose
    }
}

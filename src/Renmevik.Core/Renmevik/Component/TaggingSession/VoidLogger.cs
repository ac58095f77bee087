/*
 * Implements the logger interface with methods that discard every message and exception, for
 * callers that need a logger object but want no output.
 */
using System;

namespace Renmevik.Component.TaggingSession
{
    public class VoidLogger : ILogger
    {
        public VoidLogger()
        {

        }

        public void LogError(string message, Exception exception)
        {
        }

        public void LogError(Exception exception)
        {
        }

        public void LogError(string message)
        {
        }

        public void LogInfo(string message)
        {
        }

        public void LogVerbose(string message)
        {
        }

        public void LogWarning(string message)
        {
        }
    }
}

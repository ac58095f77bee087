using System;

namespace Renmevik.Library
{
    /// <summary>
    /// The library's own logger (DocumentFactory.Logger); LoggerExternalAdapter forwards it to the
    /// application's IExternalLogger.
    /// </summary>
    internal interface IInternalLogger
    {
        void LogError(Exception exception, string format = null, params object[] args);

        void LogWarning(string format, params object[] args);

        void LogVerbose(string format, params object[] args);

        void LogInfo(string format, params object[] args);
    }
}

using System;

namespace Renmevik.Common
{
    public delegate void ErrorOnServerReportedHandler();

    /// <summary>
    /// Sends exceptions to the server for logging; OnErrorOnServerReported tells when one was
    /// reported.
    /// </summary>
    public interface IErrorServerReporter
    {
        event ErrorOnServerReportedHandler OnErrorOnServerReported;

        void ReportErrorOnServer(Exception exception, object context);
    }
}

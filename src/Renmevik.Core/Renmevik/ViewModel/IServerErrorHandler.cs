/*
 * Holds an error server reporter and a flag for logging errors on the server.
 */
using Renmevik.Common;

namespace Renmevik.ViewModel
{
    public interface IServerErrorHandler
    {
        IErrorServerReporter ErrorServerReporter { get; set; }
        bool LogErrorOnServer { get; set; }
    }
}

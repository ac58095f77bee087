using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;
using Renmevik.ViewModel;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Process-wide settings of QueryRetry: which failures of a web-service call are tried again,
    /// the session whose token is refreshed when the service rejects it, and how completions are
    /// delivered.
    /// </summary>
    public class QueryRetryStrategy
    {
        private static readonly QueryRetryStrategy g_instance = new QueryRetryStrategy();

        public static QueryRetryStrategy Instance
        {
            get { return g_instance; }
        }

        private QueryRetryStrategy()
        {
        }

        /// <summary>
        /// The session whose token is refreshed and then used again when the service answers that
        /// the token is invalid.
        /// </summary>
        public ISessionManager SessionManager { get; set; }

        public bool DoRetryOnTimeout { get; set; }

        public bool DoRetryOnNetworkError { get; set; }

        public bool DoRetryOnInvalidToken { get; set; }

        /// <summary>
        /// The default of QueryRetry.AskUserBeforeRetry: a retry waits for the user's consent,
        /// asked through ErrorReporter.
        /// </summary>
        public bool AskUserBeforeRetry { get; set; }

        /// <summary>
        /// True: completions are raised on the thread that completes the call; false: they are
        /// posted to ExtendedDispatcher.Dispatcher when there is one.
        /// </summary>
        public bool WantSynchronousNotifications { get; set; }

        public IComponentLogger ComponentLogger { get; set; }

        /// <summary>
        /// Asks the user whether a failed call is tried again (when AskUserBeforeRetry).
        /// </summary>
        public IErrorReporter ErrorReporter { get; set; }
    }
}

using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;
using Renmevik.ViewModel;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// One asynchronous web-service call made through an adapter, tried again as
    /// QueryRetryStrategy allows: after a timeout or a network error, and after a rejected token
    /// once the session has refreshed it. The caller's completed event gets the first success or
    /// the last failure.
    /// </summary>
    public abstract class QueryRetryBase
    {
        /// <summary>
        /// Attempts made at most for one call.
        /// </summary>
        private const int MAX_ATTEMPTS = 3;

        private readonly string m_securityToken;
        private readonly Action m_query;
        private int m_attempts;
        private bool m_tokenRefreshed;

        protected QueryRetryBase(string securityToken, Action query)
        {
            m_securityToken = securityToken;
            m_query = query;
            AskUserBeforeRetry = QueryRetryStrategy.Instance.AskUserBeforeRetry;
        }

        /// <summary>
        /// The name of the call, for the log.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// When true, a retry waits for the user's consent, asked through
        /// QueryRetryStrategy.ErrorReporter; without one the call is not tried again.
        /// </summary>
        public bool AskUserBeforeRetry { get; set; }

        /// <summary>
        /// The token to send: the one given, or the session's after it has been refreshed.
        /// </summary>
        public string GetSecurityToken()
        {
            ISessionManager sessionManager = QueryRetryStrategy.Instance.SessionManager;
            if (m_tokenRefreshed && sessionManager != null)
            {
                return sessionManager.SecurityToken;
            }
            return m_securityToken;
        }

        public void Try()
        {
            m_attempts++;
            m_query();
        }

        /// <summary>
        /// Called with each completion of the call: true when it is tried again, false when the
        /// completion is to be raised.
        /// </summary>
        protected bool RetryOn(AsyncCompletedEventArgs e)
        {
            if (e.Error == null || e.Cancelled || m_attempts >= MAX_ATTEMPTS)
            {
                return false;
            }
            QueryRetryStrategy strategy = QueryRetryStrategy.Instance;
            if (AskUserBeforeRetry && strategy.ErrorReporter == null)
            {
                return false;
            }
            Exception exception = WebServiceClientResultException.GetResultException(e.Error);
            ServiceRemoteException remoteException = exception as ServiceRemoteException;
            if (remoteException != null
                && remoteException.RemoteExceptionType == ServiceRemoteException.RemoteExceptionTypeEnum.FaultException_SecurityIndentificationFailedFault)
            {
                if (!strategy.DoRetryOnInvalidToken || strategy.SessionManager == null || m_tokenRefreshed)
                {
                    return false;
                }
                return AskThen(exception, e, () => RefreshTokenAndRetry(strategy.SessionManager));
            }
            if (exception is ServiceConnectionException)
            {
                bool isTimeout = e.Error is TimeoutException;
                if ((isTimeout && strategy.DoRetryOnTimeout) || (!isTimeout && strategy.DoRetryOnNetworkError))
                {
                    return AskThen(exception, e, () =>
                    {
                        Log("retry after " + e.Error.GetType().Name);
                        Try();
                    });
                }
            }
            return false;
        }

        /// <summary>
        /// Retries at once, or once the user has confirmed it; when the user declines, the failed
        /// completion is raised after all.
        /// </summary>
        private bool AskThen(Exception exception, AsyncCompletedEventArgs e, Action retry)
        {
            if (!AskUserBeforeRetry)
            {
                retry();
                return true;
            }
            IErrorReporter reporter = QueryRetryStrategy.Instance.ErrorReporter;
            EventHandler<UserExceptionConfirmationEventArgs> handler = null;
            handler = (sender, args) =>
            {
                if (args.UserState != this)
                {
                    return;
                }
                reporter.UserExceptionConfirmed -= handler;
                if (args.Confirmation == UserExceptionConfirmation.Confirmed)
                {
                    retry();
                }
                else
                {
                    Raise(e);
                }
            };
            reporter.UserExceptionConfirmed += handler;
            reporter.ConfirmException(exception, this);
            return true;
        }

        /// <summary>
        /// Raises the caller's completed event with the given completion.
        /// </summary>
        protected abstract void Raise(AsyncCompletedEventArgs e);

        private void RefreshTokenAndRetry(ISessionManager sessionManager)
        {
            PropertyChangedEventHandler handler = null;
            handler = (sender, args) =>
            {
                if (args.PropertyName == "SecurityToken")
                {
                    sessionManager.PropertyChanged -= handler;
                    m_tokenRefreshed = true;
                    Log("retry with a refreshed token");
                    Try();
                }
            };
            sessionManager.PropertyChanged += handler;
            sessionManager.RefreshToken();
        }

        /// <summary>
        /// Raises the completion on the calling thread, or on the dispatcher when asynchronous
        /// notifications are wanted and there is one.
        /// </summary>
        protected static void Notify(Action raise)
        {
            if (!QueryRetryStrategy.Instance.WantSynchronousNotifications && ExtendedDispatcher.Dispatcher != null)
            {
                ExtendedDispatcher.Dispatcher.BeginInvoke(raise);
            }
            else
            {
                raise();
            }
        }

        private void Log(string message)
        {
            IComponentLogger logger = QueryRetryStrategy.Instance.ComponentLogger;
            if (logger != null)
            {
                logger.LogInfo(string.Format("QueryRetry {0}: {1} (attempt {2})", Name, message, m_attempts + 1));
            }
        }
    }

    /// <summary>
    /// QueryRetry for a call without a result.
    /// </summary>
    public class QueryRetry : QueryRetryBase
    {
        private readonly EventHandler<AsyncCompletedEventArgs> m_completed;
        private object m_sender;

        public QueryRetry(string securityToken, Action query, EventHandler<AsyncCompletedEventArgs> completed)
            : base(securityToken, query)
        {
            m_completed = completed;
        }

        /// <summary>
        /// For the calls whose token travels inside their own arguments.
        /// </summary>
        public QueryRetry(Action query, EventHandler<AsyncCompletedEventArgs> completed)
            : this(null, query, completed)
        {
        }

        public void CompletedAsyncAction(object sender, AsyncCompletedEventArgs e)
        {
            m_sender = sender;
            if (!RetryOn(e))
            {
                Raise(e);
            }
        }

        protected override void Raise(AsyncCompletedEventArgs e)
        {
            if (m_completed != null)
            {
                Notify(() => m_completed(m_sender, e));
            }
        }
    }

    /// <summary>
    /// QueryRetry for a call with a result of type T.
    /// </summary>
    public class QueryRetry<T> : QueryRetryBase
    {
        private readonly EventHandler<AsyncCompletedEventArgs<T>> m_completed;
        private object m_sender;

        public QueryRetry(string securityToken, Action query, EventHandler<AsyncCompletedEventArgs<T>> completed)
            : base(securityToken, query)
        {
            m_completed = completed;
        }

        /// <summary>
        /// For the calls that take no token (they create one).
        /// </summary>
        public QueryRetry(Action query, EventHandler<AsyncCompletedEventArgs<T>> completed)
            : this(null, query, completed)
        {
        }

        public void CompletedAsyncAction(object sender, AsyncCompletedEventArgs<T> e)
        {
            m_sender = sender;
            if (!RetryOn(e))
            {
                Raise(e);
            }
        }

        protected override void Raise(AsyncCompletedEventArgs e)
        {
            if (m_completed != null)
            {
                Notify(() => m_completed(m_sender, (AsyncCompletedEventArgs<T>)e));
            }
        }
    }
}

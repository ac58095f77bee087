/*
 * Reports exceptions for the presenter by showing an alert through the local shell handler and,
 * when configured, passing them to a server reporter held by a ServerErrorHandler. ReportException
 * is the entry point and walks each exception's InnerException chain to classify it. Connection
 * errors get a throttled connection-failure alert and are never sent to the server; other errors
 * are alerted with their full message chain. The isOutOfBrowser constructor chooses the shell,
 * browser, application and full-screen handlers; the parameterless one leaves them null. In the
 * logging interface, the skipFrameCount overloads forward to the shorter overloads.
 */
using System;

using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.Component.ReporterLib;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Model.Session;
using System.Windows;
using System.Windows.Threading;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// This class manages the notification of exceptions and provides many useful services like
	/// server error reporter registration.
	/// </summary>
	public class PresenterUIHandler : BindableObject, ISystemUIHandler, IErrorReporter, IComponentLogger
	{
        //############################################################
        #region Constructors

        public PresenterUIHandler()
        {
            // The throttle flag starts open so the first connection error can be alerted. The
            // server error handler always exists, so ReportExceptionOnServer reads it without a
            // null check.
            m_showServiceConnectionError = true;
            m_serverErrorHandler = new ServerErrorHandler();
        }

        /// <summary>
        /// The shell, browser and application-size handlers of the web page, or of the installed
        /// (out-of-browser) application; full screen is handled the same way in both.
        /// </summary>
        public PresenterUIHandler(bool isOutOfBrowser) : this()
        {
            // Chains to the parameterless constructor first, so the error handler and throttle
            // flag are set before the platform-specific handlers are chosen.
            if (isOutOfBrowser)
            {
                m_localShellHandler = new OutOfBrowserLocalShellHandler();
                m_browserManager = new OutOfBrowserBrowserManager();
                m_applicationInfo = new OutOfBrowserApplicationInfo();
            }
            else
            {
                m_localShellHandler = new LocalShellHandler();
                m_browserManager = new BrowserManager();
                m_applicationInfo = new ApplicationInfo();
            }
            m_fullscreenHandler = new FullscreenHandler();
        }

        #endregion
        //############################################################
        #region ISystemUIHandler implementation

        public IServerErrorHandler ServerErrorHandler => m_serverErrorHandler;

        public ILocalShellHandler LocalShellHandler => m_localShellHandler;

        public IFullscreenHandler FullscreenHandler => m_fullscreenHandler;

        public IBrowserManager BrowserManager => m_browserManager;

        /// <summary>
        /// Opaque information that will be part of the error report to help identify more precisely the context
        /// in which the error occured (like user status, current page...).
        /// </summary>
        public object Context
        {
            get { return m_context; }
            set { m_context = value; }
        }

        /// <summary>
        /// The command handler used to check if commands can be executed or not
        /// </summary>
        public DependencyObject CommandHandler
        {
            get { return m_commandHandler; }
            set { m_commandHandler = value; }
        }

        public ISystemInfo SystemInfo => null;

        public IApplicationInfo ApplicationInfo => m_applicationInfo;

        #endregion
        //############################################################
        #region IErrorReporter Members

        public void ReportException(Exception ex)
        {
            // HandleInvalidTokenException returns false as written, so this early return is not
            // taken. Every exception goes on to both the client alert and the server path, in that
            // order.
            if (HasRemoteAccessRightsException(ex) && HandleInvalidTokenException())
                return;

            ReportExceptionOnClient(ex);
            ReportExceptionOnServer(ex);
        }

		public void ConfirmException(Exception ex)
		{
			ConfirmException(ex, null);
		}

		/// <summary>
		/// Reports first, then raises UserExceptionConfirmed synchronously with Confirmation None
		/// and the caller's userState passed back unchanged; with no subscribers only the report
		/// happens.
		/// </summary>
		public void ConfirmException(Exception ex, object userState)
		{
			ReportException(ex);
			if (UserExceptionConfirmed != null)
				UserExceptionConfirmed(this, new UserExceptionConfirmationEventArgs { Confirmation = UserExceptionConfirmation.None, UserState = userState });
		}

		public event EventHandler<UserExceptionConfirmationEventArgs> UserExceptionConfirmed;

		/// <summary>
		/// Checks the exception, and then each InnerException in turn, for a ServiceRemoteException
		/// whose type is RemoteAccessRightsException. A null exception ends the walk with false,
		/// and any error during the check is swallowed so reporting itself cannot throw.
		/// </summary>
		private bool HasRemoteAccessRightsException(Exception ex)
		{
			try
			{
				if (ex != null)
				{
					if (ServiceRemoteExceptionHasRemoteAccessRightsException(ex as ServiceRemoteException) ||
						HasRemoteAccessRightsException(ex.InnerException))
						return true;
				}
			}
			catch (Exception)
			{
				// The exception handler MUST NOT fail!
			}
			return false;
		}

		private bool ServiceRemoteExceptionHasRemoteAccessRightsException(ServiceRemoteException serviceRemoteException)
		{
			return serviceRemoteException != null && serviceRemoteException.RemoteExceptionType == ServiceRemoteException.RemoteExceptionTypeEnum.RemoteAccessRightsException;
		}

		/// <summary>
		/// Compares runtime types exactly, so a subclass of the requested type does not match. Like
		/// the access-rights check, it recurses through InnerException and returns false on null or
		/// on any internal error.
		/// </summary>
		private bool HasAnExceptionOfType(Exception ex, Type type)
		{
			try
			{
				if (ex != null)
				{
					if (ex.GetType() == type)
						return true;
					if (HasAnExceptionOfType(ex.InnerException, type))
						return true;
				}
			}
			catch (Exception)
			{
				// The exception handler MUST NOT fail!
			}
			return false;
		}

        /// <summary>
        /// Builds one line per exception down the chain. For an exception "A" whose inner is "B",
        /// the result is "A", newline, "B", newline; the null end of the chain adds the empty
        /// string.
        /// </summary>
        private string GetInnerMessage(Exception ex)
        {
            string result = string.Empty;
            if (ex != null)
                result += ex.Message + Environment.NewLine + GetInnerMessage(ex.InnerException);
            return result;
        }

        private string GetInnerStackTrace(Exception ex)
        {
            string result = string.Empty;
            if (ex != null)
                result += ex.StackTrace + Environment.NewLine + GetInnerStackTrace(ex.InnerException);
            return result;
        }

		private void ReportExceptionOnClient(Exception exception)
		{
			// Connection errors take their own throttled path; every other error is alerted only
			// when a local shell handler exists (none without the isOutOfBrowser constructor).
			if (HasAnExceptionOfType(exception, typeof(ServiceConnectionException)))
				ReportServiceConnectionExceptionOnClient();
			else if (this.LocalShellHandler != null)
			{
				string errorTitle = PresenterCommonStrings.IDS_TxtError;
				string errorMessage = string.Empty;
                string innerException = string.Empty;
                // With a null exception the alert still shows the title alone. Otherwise the outer
                // message follows the title directly, and the inner messages, starting from the
                // first InnerException, come after a blank line.
                if (exception != null)
                {
                    errorMessage = exception.Message;
                    innerException = GetInnerMessage(exception.InnerException);
                }
                this.LocalShellHandler.Alert(errorTitle + errorMessage + Environment.NewLine + Environment.NewLine + innerException);
            }
        }

        /// <summary>
        /// Throttles connection alerts. The first one closes m_showServiceConnectionError and
        /// starts a one-second DispatcherTimer whose tick reopens it, so further connection errors
        /// within that second are dropped without any alert.
        /// </summary>
        private void ReportServiceConnectionExceptionOnClient()
        {
            if (m_showServiceConnectionError && !this.BrowserMustHideServiceConnectionError)
            {
                m_showServiceConnectionError = false;

                if (this.LocalShellHandler != null)
                {
                    string errorTitle = PresenterCommonStrings.IDS_TxtServiceError;
                    string errorMessage = PresenterCommonStrings.IDS_TxtVerifyConnexion;

                    this.LocalShellHandler.Alert(errorTitle + errorMessage);
                }

                // A new timer is created per accepted alert, and the flag stays false until it
                // ticks, so at most one timer is pending at a time. The timer is set up even when
                // no shell handler exists, keeping the throttle consistent.
                DispatcherTimer timerShowCinetypeConnexionError = new DispatcherTimer();
                timerShowCinetypeConnexionError.Interval = new TimeSpan(0, 0, 1);
                timerShowCinetypeConnexionError.Tick += new EventHandler(TimerShowServiceConnectionError_Tick);
                timerShowCinetypeConnexionError.Start();
            }
        }

		private void TimerShowServiceConnectionError_Tick(object sender, EventArgs e)
		{
			DispatcherTimer timer = sender as DispatcherTimer;
			if (timer != null)
			{
				// Unsubscribing and stopping on the first tick makes the timer fire once. Removing
				// a newly created delegate works because delegates for the same target and method
				// compare equal.
				timer.Tick -= new EventHandler(TimerShowServiceConnectionError_Tick);
				timer.Stop();
			}
			m_showServiceConnectionError = true;
		}

		private bool BrowserMustHideServiceConnectionError
		{
			get { return false; }
		}

        /// <summary>
        /// Sends to the server only when three things hold: a reporter is registered, the exception
        /// chain holds no ServiceConnectionException, and LogErrorOnServer is on, which
        /// ServerErrorHandler starts off. m_context travels with the report to describe where the
        /// error happened.
        /// </summary>
        private void ReportExceptionOnServer(Exception exception)
        {
            try
            {
                if (this.ServerErrorHandler.ErrorServerReporter != null &&
                    !HasAnExceptionOfType(exception, typeof(ServiceConnectionException)) &&
                    this.ServerErrorHandler.LogErrorOnServer)
                    this.ServerErrorHandler.ErrorServerReporter.ReportErrorOnServer(exception, m_context);
            }
            catch (Exception)
            {
                // Just swallow any error since the service might be unavailable and it's not up to the client to have to deal with it
            }
        }

		private void m_errorServerReporter_OnErrorOnServerReported()
		{
		}

		private bool HandleInvalidTokenException()
		{
			return false;
		}

        #endregion

        #region IComponentLogger

        public LoggingLevel InternalLoggingLevel
        {
            get => LoggingLevel.Debug;
            set { }
        }

        /// <summary>
        /// The skipFrameCount overloads drop that argument and forward to the overload without it.
        /// </summary>
        public void LogError(string message, Exception exception, int skipFrameCount)
        {
            LogError(message, exception);
        }

        public void LogError(string message, Exception exception)
        {
        }

        public void LogError(Exception exception, int skipFrameCount)
        {
            LogError(exception);
        }

        public void LogError(Exception exception)
        {
        }

        public void LogError(string message, int skipFrameCount)
        {
            LogError(message);
        }

        public void LogError(string message)
        {
        }

        public void LogWarning(string message, int skipFrameCount)
        {
            LogWarning(message);
        }

        public void LogWarning(string message)
        {
        }

        public void LogVerbose(string message, int skipFrameCount)
        {
            LogVerbose(message);
        }

        public void LogVerbose(string message)
        {
        }

        public void LogInfo(string message, int skipFrameCount)
        {
            LogInfo(message);
        }

        public void LogInfo(string message)
        {
        }

        public void Log(LoggingEventArgs args)
        {
        }

        #endregion

        //############################################################
        #region Variables

        private object m_context;
        private DependencyObject m_commandHandler;
		private bool m_showServiceConnectionError;
		private IServerErrorHandler m_serverErrorHandler;
		private ILocalShellHandler m_localShellHandler;
		private IFullscreenHandler m_fullscreenHandler;
		private IBrowserManager m_browserManager;
		private IApplicationInfo m_applicationInfo;
        #endregion
    }
}

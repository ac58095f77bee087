/*
 * Central Android presenter service that hands out the browser, fullscreen, local shell and
 * server-error handlers, reports exceptions and writes logs. Setting ActivityContext forwards the
 * context to the fullscreen and local shell handlers. ReportException first checks the exception
 * chain for a remote-access-rights error and may stop there; otherwise it alerts the user through
 * LocalShellHandler and then hands the error to the server reporter. Connection errors are alerted
 * at most once per one-second window, with the polling timer re-arming the alert. The logging
 * methods write each entry to the Android log under the "renmevik" tag and then to a file logger.
 */
using System;
using System.Windows;
using System.Windows.Threading;

using Android.Content;
using Android.Util;

using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Control.MonoDroid.Presenter
{
    public class PresenterUIHandler : BindableObject, ISystemUIHandler, IErrorReporter, IComponentLogger
    {
        #region Members

        object m_presenterContext;
        DependencyObject m_commandHandler;
        /// <summary>
        /// True when the next connection error may be shown; cleared when one is shown and set
        /// again by the timer tick.
        /// </summary>
        bool m_showServiceConnectionError = true;
        Context m_activityContext;

        DispatcherTimer m_pollingTimer;
        ServerErrorHandler m_serverErrorHandler;
        LocalShellHandler m_localShellHandler;
        FullscreenHandler m_fullscreenHandler;
        BrowserManager m_browserManager;
        Android.OS.Handler uiHandler;
        Renmevik.Component.ReporterLib.FileComponentLogger m_fileComponentLogger;
        Renmevik.Component.ReporterLib.LoggingLevel m_internalLoggingLevel;
        #endregion

        #region Constructor, helpers
        public PresenterUIHandler(string fileProviderAuthorities)
        {
            m_serverErrorHandler = new ServerErrorHandler();
            // Passing this lets the shell handler read FileLoggerPath when attaching logs to an
            // error report.
            m_localShellHandler = new LocalShellHandler(this, fileProviderAuthorities);
            m_fullscreenHandler = new FullscreenHandler ();
            m_browserManager = new BrowserManager();
            m_pollingTimer = new DispatcherTimer();
            // One-second interval; the tick handler stops the timer after the first tick.
            m_pollingTimer.Interval = new TimeSpan(0, 0, 1);
			
            uiHandler = new Android.OS.Handler ();

            m_internalLoggingLevel = Renmevik.Component.ReporterLib.LoggingLevel.Information;
            m_fileComponentLogger = new FileComponentLogger(m_internalLoggingLevel, "MonoDroid");
        }

        public object ActivityContext
        {
            get { return m_activityContext; }
            set 
            { 
                // Any non-Context object throws InvalidCastException here; null is passed on and
                // clears the context in both handlers.
                m_activityContext = (Context)value;
                m_fullscreenHandler.ActivityContext = (Context)value;
                m_localShellHandler.ActivityContext = (Context)value;
            }
        }

        #endregion
        #region ISystemUIHandler Members

        public IServerErrorHandler ServerErrorHandler
        {
            get { return m_serverErrorHandler; }
        }

        public ILocalShellHandler LocalShellHandler
        {
            get { return m_localShellHandler; }
        }

        public IFullscreenHandler FullscreenHandler
        {
            get { return m_fullscreenHandler; }
        }

        public IBrowserManager BrowserManager
        {
            get { return m_browserManager; }
        }

        public Object Context
        {
            get { return m_presenterContext; }
            set { m_presenterContext = value; }
        }

        public DependencyObject CommandHandler
        {
            get { return m_commandHandler; }
            set { m_commandHandler = value; }
        }

        public ISystemInfo SystemInfo
        {
            // SystemInfo and ApplicationInfo throw NotSupportedException.
            get { throw new NotSupportedException(); }
        }

        public IApplicationInfo ApplicationInfo
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IErrorReporter Members

        public void ReportException(Exception ex)
        {
            // A remote-access-rights error anywhere in the chain skips both reports when
            // HandleInvalidTokenException returns true, which happens whenever the presenter
            // context is an IPresenterContext and reading it does not throw.
            if (HasRemoteAccessRightsException(ex))
                if (HandleInvalidTokenException())
                    return;

            // Client first, then server; the server report is skipped for connection errors.
            ReportExceptionOnClient(ex);
            ReportExceptionOnServer(ex);
        }

        public void ConfirmException(Exception ex)
        {
            ConfirmException(ex, null);
        }

        public void ConfirmException(Exception ex, Object userState)
        {
            // A new thread is needed because LocalShellHandler.Confirm blocks and throws on the UI
            // thread; UserExceptionConfirmed is therefore raised on that worker thread, with
            // Submit for a positive answer and Skip otherwise.
            new System.Threading.Thread(delegate()
            {
                string confirmText = PresenterCommonStrings.IDS_ConfirmException;
                bool confirm = LocalShellHandler.Confirm(confirmText);

				if (UserExceptionConfirmed != null)
                {
                    var userExceptionConfirmationEventArgs = new UserExceptionConfirmationEventArgs();
                    userExceptionConfirmationEventArgs.Confirmation = confirm ? UserExceptionConfirmation.Submit : UserExceptionConfirmation.Skip;
                    userExceptionConfirmationEventArgs.UserState = userState;
                    UserExceptionConfirmed(this, userExceptionConfirmationEventArgs);
                }
            }
            ).Start();
        }

        public event EventHandler<UserExceptionConfirmationEventArgs> UserExceptionConfirmed;
        #endregion
        #region Private helpers

        /// <summary>
        /// Walks the InnerException chain recursively; any exception thrown while checking is
        /// swallowed and counts as false.
        /// </summary>
        bool HasRemoteAccessRightsException(Exception ex)
        {
            try
            {
                if (ex != null)
                    if (ServiceRemoteExceptionHasRemoteAccessRightsException(ex as ServiceRemoteException)
                        || HasRemoteAccessRightsException(ex.InnerException))
                        return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        bool ServiceRemoteExceptionHasRemoteAccessRightsException(ServiceRemoteException serviceRemoteException)
        {
            // An exception of another type arrives as null from the as cast and yields false.
            return serviceRemoteException != null && serviceRemoteException.RemoteExceptionType == ServiceRemoteException.RemoteExceptionTypeEnum.RemoteAccessRightsException;
        }

        /// <summary>
        /// Matches the exact runtime type anywhere in the chain; subclasses of the given type do
        /// not count.
        /// </summary>
        bool HasAnExceptionOfType (Exception ex, Type type)
        {
            try
            {
                if (ex != null)
                    if (ex.GetType () == type
                        || HasAnExceptionOfType (ex.InnerException, type))
                        return true;
            }
            catch (Exception)
            {
            }
	
            return false;
        }

        string GetInnerMessage(Exception ex)
        {
            string message = string.Empty;

            if (ex != null)
                message += ex.Message + Environment.NewLine + GetInnerMessage(ex.InnerException);

            return message;
        }

        string GetInnerStackTrace(Exception ex)
        {
            string message = string.Empty;

            if (ex != null)
                message += ex.StackTrace + Environment.NewLine + GetInnerStackTrace(ex.InnerException);

            return message;
        }

        void ReportExceptionOnClient(Exception exception)
        {
            // A connection error anywhere in the chain takes the throttled path instead of the
            // generic alert.
            if (HasAnExceptionOfType (exception, typeof (ServiceConnectionException)))
            {
                ReportServiceConnectionExceptionOnClient();
                return;
            }

            string text = PresenterCommonStrings.IDS_TxtErrorNoColon;
            string details = string.Empty;
            string innerDetails = string.Empty;

            if (exception != null)
            {
                details += Environment.NewLine + exception.Message;
                innerDetails = GetInnerMessage(exception.InnerException);
            }

            // Alert text is the error heading, a blank line, the top message, two more line breaks
            // and one line per inner message; passing the exception appends the exception text and
            // adds a Report button.
            LocalShellHandler.Alert(text + Environment.NewLine + details + Environment.NewLine + Environment.NewLine + innerDetails, exception);
        }

        void ReportServiceConnectionExceptionOnClient()
        {
            // Example: connection errors at 0 s and 0.5 s show one alert; the tick about a second
            // after the first re-arms the flag, so an error at 1.2 s shows another.
            if (m_showServiceConnectionError && !BrowserMustHideServiceConnectionError)
            {
                m_showServiceConnectionError = false;
                //ServiceConnection message is 2 lines in English but might be slit in 3 or 4 lines in
                //other languages
                string line1 = PresenterCommonStrings.IDS_TxtServiceError;
                string line2 = PresenterCommonStrings.IDS_TxtVerifyConnexion;

                LocalShellHandler.Alert(line1 + Environment.NewLine + line2);

                // The tick handler is attached only when the timer is idle and detaches itself on
                // the tick, so it is never subscribed twice.
                if (!m_pollingTimer.IsEnabled)
                {
                    m_pollingTimer.Tick += TimerShowServiceConnectionError_Tick;
                    m_pollingTimer.Start();
                }
            }
        }

        /// <summary>
        /// One-shot: unsubscribes and stops the timer before re-enabling the connection alert.
        /// </summary>
        void TimerShowServiceConnectionError_Tick(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            if (timer != null)
            {
                timer.Tick -= TimerShowServiceConnectionError_Tick;
                timer.Stop();
            }

            m_showServiceConnectionError = true;
        }

        bool BrowserMustHideServiceConnectionError
        {
            get
            {
                return false;
            }
        }

        void ReportExceptionOnServer(Exception exception)
        {
            try
            {
                // Requires a server reporter, no connection error in the chain and
                // LogErrorOnServer; the presenter context is passed along, and any failure is
                // swallowed so reporting cannot throw back to the caller.
                if (ServerErrorHandler.ErrorServerReporter != null &&
                    !HasAnExceptionOfType (exception, typeof (ServiceConnectionException)) && // no need to log service connection exception on 
                    ServerErrorHandler.LogErrorOnServer)
                    ServerErrorHandler.ErrorServerReporter.ReportErrorOnServer(exception, m_presenterContext);
            }
            catch (Exception)
            {
            }
        }

        void m_errorServerReporter_OnErrorOnServerReported()
        {
        }

        /// <summary>
        /// Returns true when m_presenterContext is an IPresenterContext, right away if embedded,
        /// otherwise after reading IsUserLoggedIn; returns false when it is not set, is another
        /// type, or reading the session throws.
        /// </summary>
        bool HandleInvalidTokenException()
        {
            try
            {
                IPresenterContext presenterContext = m_presenterContext as IPresenterContext;
                if (presenterContext != null)
                {
                    if (presenterContext.IsEmbedded)
                        return true;
                    bool isLoggedIn = presenterContext.SessionManager.IsUserLoggedIn;
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        #endregion

        #region IComponentLogger Members

        /// <summary>
        /// LocalShellHandler uses the directory of this path to gather log files for an error
        /// report.
        /// </summary>
        public string FileLoggerPath
        {
            get
            {
                if (m_fileComponentLogger != null)
                    return m_fileComponentLogger.Path;

                return null;
            }
        }

        public Renmevik.Component.ReporterLib.LoggingLevel InternalLoggingLevel
        {
            get { return m_internalLoggingLevel; }
            set { m_internalLoggingLevel = value; }
        }

        /// <summary>
        /// Structured log entries are not supported and throw.
        /// </summary>
        public void Log(LoggingEventArgs args)
        {
            //IComponentLogger override
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each overload without a skipFramesCount forwards 1 to its counterpart.
        /// </summary>
        public void LogError(Exception exception)
        {
            LogError(exception, 1);
        }

        /// <summary>
        /// Writes to the device log under the "renmevik" tag with the managed thread id, then to the
        /// log file if there is one.
        /// </summary>
        public void LogError(Exception exception, int skipFramesCount)
        {
            Android.Util.Log.Error("renmevik", "{0}, in threadId = {1}", ExceptionFactory.ExceptionAsString (exception), System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (m_fileComponentLogger != null)
                m_fileComponentLogger.LogError(exception, skipFramesCount);
        }

        public void LogError(string context, Exception exception)
        {
            LogError(context, exception, 1);
        }

        /// <summary>
        /// Example: context Load on managed thread 5 logs "Load ---&gt; &lt;exception text&gt;, in
        /// threadId = 5", where the exception text comes from ExceptionFactory.ExceptionAsString.
        /// </summary>
        public void LogError(string context, Exception exception, int skipFramesCount)
        {
            Android.Util.Log.Error("renmevik", "{0} ---> {1}, in threadId = {2}", context, ExceptionFactory.ExceptionAsString(exception), System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (m_fileComponentLogger != null)
                m_fileComponentLogger.LogError(context, exception, skipFramesCount);
        }

        public void LogError(string message)
        {
            LogError(message, 1);
        }

        /// <summary>
        /// Plain messages go to the Android log at error level, then to the file logger when it
        /// exists.
        /// </summary>
        public void LogError(string message, int skipFramesCount)
        {
            Android.Util.Log.Error("renmevik", "{0}, in threadId = {1}", message, System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (m_fileComponentLogger != null)
                m_fileComponentLogger.LogError(message, skipFramesCount);
        }

        public void LogWarning(string message)
        {
            LogWarning(message, 1);
        }

        /// <summary>
        /// Same pattern at warning level; the verbose and info overloads below differ only in the
        /// Android priority and the file logger method they call.
        /// </summary>
        public void LogWarning(string message, int skipFramesCount)
        {
            Android.Util.Log.Warn("renmevik", "{0}, in threadId = {1}", message, System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (m_fileComponentLogger != null)
                m_fileComponentLogger.LogWarning(message, skipFramesCount);
        }

        public void LogVerbose(string message)
        {
            LogVerbose(message, 1);
        }

        public void LogVerbose(string message, int skipFramesCount)
        {
            Android.Util.Log.Verbose("renmevik", "{0}, in threadId = {1}", message, System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (m_fileComponentLogger != null)
                m_fileComponentLogger.LogVerbose(message, skipFramesCount);
        }

        public void LogInfo(string message)
        {
            LogInfo(message, 1);
        }

        public void LogInfo(string message, int skipFramesCount)
        {
            Android.Util.Log.Info("renmevik", "{0}, in threadId = {1}", message, System.Threading.Thread.CurrentThread.ManagedThreadId);

            if (m_fileComponentLogger != null)
                m_fileComponentLogger.LogInfo(message, skipFramesCount);
        }

        #endregion
    }
}

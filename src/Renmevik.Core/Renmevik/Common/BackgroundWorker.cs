using System;
using System.Threading;
using Renmevik.Common;
using Renmevik.Library;

namespace Renmevik.Common
{
    /// <summary>
    /// Base class from which all background workers and contractors should inherit
    /// </summary>
    public abstract class BackgroundWorker : IBackgroundWorker
    {
        protected string m_displayName;
        protected string m_description;
        protected EventWaitHandle m_resumeEvent;
        protected EventWaitHandle m_suspendEvent;
        protected EventWaitHandle m_cancelEvent;
        protected EventWaitHandle m_responseEvent;        
        protected Thread m_workerThread;
        /// <summary>
        /// Default WaitRetryTimeOut in milliseconds.
        /// </summary>
        private const int WAIT_BEFORE_RETRY = 3 * 1000; // 3 Seconds
        private object m_lock = new object();
        /// <summary>
        /// Guarded by m_lock; always write through the State setter so listeners are notified.
        /// </summary>
        protected Renmevik.Common.BackgroundWorkerState m_state;
        
        private IAggregatedObject m_extension;

        /// <summary>
        /// Constructor
        /// </summary>
        public BackgroundWorker()
        {
            Id = Guid.NewGuid();
            SessionId = Guid.Empty;
            // NotReady is outside CanResume, so a derived class must move the state to Pending or
            // Suspended before Resume can start work.
            State = BackgroundWorkerState.NotReady;
            WorkLoad = 1;
            WaitRetryTimeOut = WAIT_BEFORE_RETRY;
        }

        /// <summary>
        /// Constructor with session ID
        /// </summary>
        /// <param name="sessionId">Session ID</param>
        public BackgroundWorker(Guid sessionId): this()
        {
            SessionId = sessionId;
        }

        #region Virtual Methods

        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="msg">Error message</param>
        /// <param name="exception">Exception whose call-stack will be included</param>
        protected virtual void LogError(string msg, Exception exception)
        {
        }
        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="msg">Error message</param>
        protected virtual void LogError(string msg)
        {
        }

        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="ex">Exception</param>
        protected virtual void LogError(Exception ex)
        {
        }

        /// <summary>
        /// Log warning message
        /// </summary>
        /// <param name="msg">message</param>
        protected virtual void LogWarning(string msg)
        {
        }

        /// <summary>
        /// Log message
        /// </summary>
        /// <param name="msg">message</param>
        protected virtual void LogInfo(string msg)
        {
        }
        /// <summary>
        /// Log message with detailed information
        /// </summary>
        /// <param name="msg">message</param>
        protected virtual void LogVerbose(string msg)
        {
        }

        /// <summary>
        /// Handler for event in which work failed 
        /// </summary>
        protected virtual void NotifyBackgroundWorkFailed()
        {
            if (BackgroundWorkFailed != null)
                BackgroundWorkFailed(this);
        }

        /// <summary>
        /// Handler for event in which work completed successfully
        /// </summary>
        protected virtual void NotifyBackgroundWorkCompleted()
        {
            if (BackgroundWorkCompleted != null)
                BackgroundWorkCompleted(this);
        }

        /// <summary>
        /// Handler for event in which something within the backgroundworker has changed
        /// </summary>
        protected virtual void NotifyBackgroundWorkModified(string propertyName)
        {
            if (BackgroundWorkModified != null)
                BackgroundWorkModified(this, propertyName);
        }

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Block of code representing the execute function
        /// </summary>
        protected abstract void DoWorkInternal();

        #endregion

        #region Events

        /// <summary>
        /// Work has failed
        /// </summary>
        public event WorkFailedHandler BackgroundWorkFailed;

        /// <summary>
        /// Work has completed
        /// </summary>
        public event WorkCompletedHandler BackgroundWorkCompleted;

        /// <summary>
        /// Some modification to the work enitity (name, description, state)
        /// </summary>
        public event WorkModifiedHandler BackgroundWorkModified;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the unique id for this work instance
        /// </summary>
        public virtual Guid Id { get; private set; }

        /// <summary>
        /// Gets the guid for the workflow session in which this work instance was created.
        /// </summary>
        public virtual Guid SessionId { get; protected set; }
        /// <summary>
        /// Gets or Set the object name
        /// </summary>
        public virtual string Name
        {
            get
            {
                return m_displayName;
            }

            set
            {
                if (m_displayName != value)
                {
                    m_displayName = value;
                    this.NotifyBackgroundWorkModified("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public virtual string Description
        {
            get
            {
                return m_description;
            }

            set
            {
                if (m_description != value)
                {
                    m_description = value;
                    this.NotifyBackgroundWorkModified("Description");
                }
            }
        }


        /// <summary>
        /// Gets or sets the state. Overridable in order to allow to providing implementation varying with clients
        /// like when the state switches to one specific value, the client can take over particular treatments.
        /// </summary>
        public virtual BackgroundWorkerState State
        {
            get
            {
                lock (m_lock)
                {
                    return m_state;
                }
            }
            protected set
            {
                // Compared outside the lock; the log and the notification run outside it too, so
                // handlers may read State without blocking.
                if (m_state != value)
                {
                    lock (m_lock)
                    {
                        m_state = value;
                    }
                    LogInfo(String.Format("{0}: State switching to {1}", this.GetType(), m_state));
                    this.NotifyBackgroundWorkModified("State");
                }

            }
        }

        /// <summary>
        ///  Gets or sets the work current load in relation with its contractors.
        /// </summary>
        public float WorkLoad { get; set; }
            
             
        /// <summary>
        /// Gets a value indicating whether this instance is considered "alive", which includes all states above Ready, through to Complete.
        /// </summary>
        /// <returns>True if the background worker is considered alive</returns>
        public virtual bool IsAlive
        {
            get
            {
                // Alive means running or parked in a suspend; Completed, Cancelled and Error are
                // not alive.
                return IsRunning || State == BackgroundWorkerState.Suspended || State == BackgroundWorkerState.Suspending;
            }

        }

        /// <summary>
        /// Gets a value indicating whether the state is a running state, which includes Running, Resuming and Cancelling states
        /// </summary>
        /// <returns>True if the background worker is running</returns>
        public virtual bool IsRunning
        {
            get
            {
                return State == BackgroundWorkerState.Running || State == BackgroundWorkerState.Resuming || State == BackgroundWorkerState.Cancelling;
            }
        }

        /// <summary>
        /// Gets or sets the progress of this BackgroundWorker as reported by itself. 
        /// </summary>
        public virtual double Progress
        {
            get;
            protected set;
        }

        /// <summary>
        /// Represents the error that ocurred in this BackgroundWorker
        /// </summary>
        public virtual Exception Error
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets a value to indicate whether this instance can accept the event Resume
        /// </summary>
        public bool CanResume
        {
            get
            {
                // Pending is the only initial state from which Resume starts work.
                return State == BackgroundWorkerState.Pending || State == BackgroundWorkerState.Suspended || State == BackgroundWorkerState.Suspending;
            }
        }

        /// <summary>
        /// Starts off the work of this BackgroundWorker. This method should only be called once, when all the preparations have 
        /// been completed and the work should begin. 
        /// </summary>
        public virtual void Resume()
        {
            // Calling Resume while Running, Resuming or Cancelling is a no-op rather than an
            // error.
            if (IsRunning)  // is already running --> nothing to do
                return;

            Error = null;
            LogInfo(String.Format("{0}: Resume ({1})", this.GetType(), Id));

            try
            {
                if (!CanResume)
                    throw new BackgroundWorkerException(BackgroundWorkerExceptionCode.InvalidState, new string[] { State.ToString(), String.Format("{0}: Resume", this.GetType()) });

                // Resuming is set before PrepareWork so a contractor's booked subcontractors see
                // the parent already leaving Pending.
                State = BackgroundWorkerState.Resuming;

                // Events and thread are created lazily and only once per run; Clear nulls them so
                // the next Resume rebuilds them.
                if (m_workerThread == null)
                    this.PrepareWork();

                // Suspend is cleared before resume is signalled so a worker blocked in
                // CheckUserRequest sees resume and not a stale suspend.
                m_suspendEvent.Reset();
                m_resumeEvent.Set();

                // A thread parked in a suspend is already alive and only needs the resume event; a
                // fresh thread is started once.
                if (!m_workerThread.IsAlive)
                    m_workerThread.Start();            
            }
            catch (Exception ex)
            {
                // Any failure here tears down events and thread, then reports the error through
                // State and BackgroundWorkFailed.
                this.Clear(true);
                LogError(ex);
                Error = ex;
                State = BackgroundWorkerState.Error;
                NotifyBackgroundWorkFailed();
            }
        }

        /// <summary>
        /// Suspends the work currently in progress. Work will not actually resume until <see cref="Renmevik.Common.IBackgroundWorker.Resume"/> is called.
        /// </summary>
        public virtual void Suspend()
        {
            if(State == BackgroundWorkerState.Suspended || State == BackgroundWorkerState.Suspending)
                return;
            LogInfo(String.Format("{0}: Suspend ({1})", this.GetType(), Id));

            // WorkerThread is null ==> worker has not been started, hence nothing to suspend
            if ((m_workerThread == null) || !m_workerThread.IsAlive)
            {
                State = BackgroundWorkerState.Suspended;
                return;
            }
            State = BackgroundWorkerState.Suspending;

            // Resume is cleared before suspend is set, mirroring Resume, so the worker never sees
            // both signalled.
            m_resumeEvent.Reset();
            m_suspendEvent.Set();
        }

        /// <summary>
        /// Cancels the work in progress. Implemenation is responsibe for actually causing the work thread to terminate.
        /// </summary>
        public virtual void Cancel()
        {
            if(State == BackgroundWorkerState.Cancelled || State == BackgroundWorkerState.Cancelling)
                return;
            LogInfo(String.Format("{0}: Cancel ({1})", this.GetType(), Id));

            // WorkerThread is null ==> worker has not been started, it is already cancelled
            if ((m_workerThread == null) || !m_workerThread.IsAlive)
            {
                State = BackgroundWorkerState.Cancelled;
                this.Clear(true);
                return;
            }

            State = BackgroundWorkerState.Cancelling;

            // Only signals; the worker thread stops when it next reaches CheckUserRequest or a
            // wait.
            m_cancelEvent.Set();
        }

        /// <summary>
        /// Clear the worker so its state is clean for a subsequent restart.
        /// Implementation to over load this methods must call the base class implementation
        /// as last instructions.
        /// </summary>
        public virtual void Clear(bool nuke)
        {
            LogInfo(String.Format("{0}: Clear (nuke = {1})", this.GetType(), nuke));
            
            // Each handle is released and nulled so PrepareWork recreates it and the null checks
            // in the wait helpers skip it.
            if (m_resumeEvent != null)
            {
                m_resumeEvent.Close();
                m_resumeEvent.Dispose();
                m_resumeEvent = null;
            }
            if (m_suspendEvent != null)
            {
                m_suspendEvent.Close();
                m_suspendEvent.Dispose();
                m_suspendEvent = null;
            }
            if (m_cancelEvent != null)
            {
                m_cancelEvent.Close();
                m_cancelEvent.Dispose();
                m_cancelEvent = null;
            }
            if (m_responseEvent != null)
            {
                m_responseEvent.Close();
                m_responseEvent.Dispose();
                m_responseEvent = null;
            }

            if (m_workerThread != null)
            {
                // The thread is only dropped, not aborted; a still-running thread keeps executing.
                m_workerThread = null;
            }
        }

        /// <summary>
        /// Gets or sets the waiting time in milliseconds between two successive attempts
        /// </summary>
        public int WaitRetryTimeOut { get; set; }

        /// <summary>
        /// Gets or sets the aggregated object of this instance
        /// </summary>
        public virtual IAggregatedObject Extension
        {
            get
            {
                return m_extension;
            }

            set
            {
                // The previous extension is detached before being replaced so it never stays
                // attached to this instance.
                if (value == null)
                {
                    if (m_extension != null)
                        m_extension.InitAggregate(null);
                    m_extension = null;
                    return;
                }

                if (m_extension != value)
                {
                    if (m_extension != null)
                        m_extension.InitAggregate(null);
                    m_extension = value;
                    m_extension.InitAggregate(this);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize the work so that it is alive and prepped to process. Creates the synchronization
        /// events and the worker thread.
        /// </summary>
        protected virtual void PrepareWork()
        {
            if (m_resumeEvent == null)
                m_resumeEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
            if (m_suspendEvent == null)
                m_suspendEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            if (m_cancelEvent == null)
                m_cancelEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            if (m_responseEvent == null) 
                m_responseEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            if (m_workerThread == null)
                m_workerThread = new Thread(new ThreadStart(this.DoWork));            
        }

        /// <summary>
        /// Invokes the BackgroundWorker by calling DoWorkInternal. 
        /// </summary>
        protected virtual void DoWork()
        {
            LogVerbose(
                string.Format("{0}: Start worker thread ({1})", this.GetType(), Id));

            try
            {
                // State becomes Running only once the thread executes, so IsRunning stays false
                // until the thread has started.
                State = BackgroundWorkerState.Running;
                this.DoWorkInternal();
                // A final poll lets a cancel or suspend that arrived during the last step take
                // effect before the work is concluded.
                this.CheckUserRequest();
            }
            catch (Exception ex)
            {
                // Covers both failures and user cancellation, which arrives as a
                // BackgroundWorkerException.
                this.HandleAsyncException(ex);
                return;
            }

            // concluding the work is outside of the above try/catch in order not to go through
            // HandleAsyncException here if error occurs in there
            try
            {
                this.ConcludeWork();
            }
            catch (Exception ex)
            {
                LogWarning(
                    string.Format("{0}: Worker has error in ConcludeWork ({1})", this.GetType(), Id));
                Error = ex;
                State = BackgroundWorkerState.Error;
                NotifyBackgroundWorkFailed();
            }           
        }

        /// <summary>
        /// Operations to perform after a successful work execute
        /// </summary>
        protected virtual void ConcludeWork()
        {
            // Clear(false) runs before Completed is set, so completion listeners see the resources
            // already released.
            Clear(false);
            State = BackgroundWorkerState.Completed;
            NotifyBackgroundWorkCompleted();
        }

        /// <summary>
        /// Check if the user has requested an action (such as a cancel). Actions that occur on this event
        /// should only occur after the operation has either completed, or when a lock has been acquired 
        /// for a transaction (avoid leaving resources in a recoverable state).
        /// </summary>
        protected virtual void CheckUserRequest()
        {
            LogVerbose(string.Format("{0}: CheckUserRequest", this.GetType()));

            int index;
            // WaitAny returns the lowest signalled index, so cancel wins when cancel and suspend
            // are both set.
            WaitHandle[] wh = new EventWaitHandle[] { m_cancelEvent, m_suspendEvent };
            // A zero timeout only polls; with nothing signalled it returns WaitTimeout and work
            // continues.
            index = WaitHandle.WaitAny(wh, 0);

            if (index == 0)
            {
                LogInfo(String.Format("{0}.CheckUserRequest: Cancel has been requested", this.GetType()));
                throw new BackgroundWorkerException(BackgroundWorkerExceptionCode.UserCancelRequest);
            }
            else if (index == 1)
            {
                LogInfo(String.Format("{0}.CheckUserRequest: Suspend has been requested", this.GetType()));
                // The worker thread blocks here without a timeout until cancel or resume is
                // signalled.
                State = BackgroundWorkerState.Suspended;
                wh = new EventWaitHandle[] { m_cancelEvent, m_resumeEvent };
                int result = WaitHandle.WaitAny(wh);
                if (result == 0)
                {
                    LogWarning(String.Format("{0}.CheckUserRequest: Cancel has been requested while in Suspend", this.GetType()));
                    throw new BackgroundWorkerException(BackgroundWorkerExceptionCode.UserCancelRequest);
                }
                else if (result == 1)
                {
                    LogWarning(String.Format("{0}.CheckUserRequest: Resume has been requested while in Suspend", this.GetType()));
                    State = BackgroundWorkerState.Running;
                }
            }
        }

        /// <summary>
        /// Wait before a retry attempt.
        /// </summary>
        protected virtual void WaitBeforeRetry()
        {
            WaitBeforeRetry(WaitRetryTimeOut);
        }

        /// <summary>
        /// Wait before a retry attempt.
        /// </summary>
        protected virtual void WaitBeforeRetry(int timeout)
        {
            int index;
            WaitHandle[] wh = new EventWaitHandle[] { m_cancelEvent, m_suspendEvent };
            // Cancel and suspend cut the wait short, so a retry delay never delays a user request.
            index = WaitHandle.WaitAny(wh, timeout);

            // user cancel or suspend request
            if (index == 0 || index == 1)
            {
                // Only the worker thread may raise the cancel exception or block in a suspend;
                // other threads just end the wait early.
                if (Thread.CurrentThread.ManagedThreadId == m_workerThread.ManagedThreadId)
                {
                    LogWarning(String.Format("{0}.WaitBeforeRetry: User has requested a cancel or a suspend {1} --> handle event", this.GetType(), index));
                    CheckUserRequest();
                }
            }
            // retry timeout
            else
            {
                LogWarning(String.Format("{0}.WaitBeforeRetry: Wait has timed-out --> retry", this.GetType()));
            }
        }

        /// <summary>
        /// Reset the response semaphore for async call
        /// </summary>
        protected virtual void ResetAsyncCallResponse()
        {
            LogVerbose("Resetting async call response event");

            // Skipped after Clear has disposed the handle.
            if (m_responseEvent != null)
                m_responseEvent.Reset();
        }

        /// <summary>
        /// Acknowledge the response of an async. call to the semaphore
        /// </summary>
        protected void AcknowledgeAsyncCallResponse()
        {
            LogVerbose("async call response event");

            if (m_responseEvent != null)
                m_responseEvent.Set();
        }

        /// <summary>
        /// Wait after a response from an async. call. Doesn't return until a response is received
        /// </summary>
        /// <param name="treatUserRequest">True if cancel or suspend request shall be treated while waiting</param>
        protected void WaitAsyncCallResponse(bool treatUserRequest = true)
        {
            LogVerbose("Waiting on async call response event or user requests");

            if (treatUserRequest)
            {
                // After Clear the handles are gone and there is nothing to wait on, so the call
                // returns without waiting.
                if ((m_cancelEvent == null) || (m_suspendEvent == null) || (m_responseEvent == null))
                    return;

                int index;
                WaitHandle[] wh = new EventWaitHandle[] { m_cancelEvent, m_suspendEvent, m_responseEvent };
                // Waits without a timeout; the response is signalled by
                // AcknowledgeAsyncCallResponse from another thread.
                index = WaitHandle.WaitAny(wh);

                // user cancel or suspend request
                if (index == 0 || index == 1)
                {
                    LogWarning(String.Format("{0}.WaitAsyncCallResponse: User has requested a cancel or a suspend {1} --> handle event", this.GetType(), index));
                    // CheckUserRequest either throws on cancel or returns after resume; then the
                    // wait for the response starts again.
                    CheckUserRequest();
                    WaitAsyncCallResponse();
                }
                // async. call response
                else if (index == 2)
                {
                    LogVerbose(String.Format("{0}.WaitAsyncCallResponse : Async. call response received", this.GetType()));

                    if (m_responseEvent != null)
                    {
                        LogVerbose(String.Format("{0}.WaitAsyncCallResponse : reset async. call response event", GetType()));
                        // Reset before returning so the next async call has to wait for its own
                        // acknowledgement.
                        m_responseEvent.Reset();
                    }

                    if (Error != null)
                    {
                        // Error may have been set by another thread, such as a failed
                        // subcontractor, and is rethrown on the worker thread.
                        throw Error;
                    }
                }
            }
            else
            {
                if (m_responseEvent == null)
                    return;

                // Cancel and suspend are not observed here; only the response ends this wait.
                m_responseEvent.WaitOne();

                if (m_responseEvent != null)
                {
                    LogVerbose(String.Format("{0}.WaitAsyncCallResponse : reset async. call response event", GetType()));
                    m_responseEvent.Reset();
                }
                if (Error != null)
                {
                    throw Error;
                }
            }
        }
        /// <summary>
        /// Handle exception released within scope of async execution block.
        /// </summary>
        /// <param name="ex">exception to be handled</param>
        protected virtual void HandleAsyncException(Exception ex)
        {
            // A user cancel is expected and not logged as an error.
            if (!BackgroundWorkerException.IsUserCancelException(ex))
                LogError(ex);

            try
            {
                // Resources are released before the final state is published, and a failure while
                // clearing does not stop that state change.
                Clear(true);
            }
            catch (Exception clearEx)
            {
                LogError(
                    new Exception( string.Format("{0}: Exception attempting to clear the resources", this.GetType()), clearEx));
            }

            // Exception resulting from a regular cancel request
            if (BackgroundWorkerException.IsUserCancelException(ex))
            {
                // Cancel request did not result in exception
                if (Error == null)
                {
                    LogInfo(
                        string.Format("{0}: Worker is cancelled ({1})", this.GetType(), Id));
                    State = BackgroundWorkerState.Cancelled;
                    // A plain cancel raises no failure event.
                    return;
                }
                // Other exception resulted and has requested worker cancellation
                else
                {
                    LogWarning(
                        string.Format("{0}: Worker has error ({1}) and has cancelled itself",this.GetType(), Id));
                    State = BackgroundWorkerState.Error;
                    NotifyBackgroundWorkFailed();
                }                
            }
            // Regular exception resulted from async. execution block
            else
            {
                LogWarning(
                    string.Format("{0}: Worker has error ({1})", this.GetType(), Id));
                Error = ex;
                State = BackgroundWorkerState.Error;
                NotifyBackgroundWorkFailed();
            }
        }

        /// <summary>
        /// Invokes the action, retrying it when the exception belongs to the retry exception set.
        /// </summary>
        /// <param name="action">action to be invoked</param>

        protected virtual void RetryOnExceptionType(Action action, Predicate<Exception> retryOnException,
            Predicate<Exception> waitBeforeRetryOnException, long maxNbrRetries)
        {
            // The first call is not a retry, so up to maxNbrRetries + 1 calls are made:
            // maxNbrRetries 2 gives 3 calls; 0 or less gives one.
            long nbrRetries = 0;
            bool retry = false;
            do
            {
                retry = false;
                try
                {
                    action.Invoke();
                }
                catch (Exception exp)
                {
                    // A cancel always propagates at once and is never retried.
                    if (BackgroundWorkerException.IsUserCancelException(exp))
                    {
                        // user request, simply rethrow it
                        LogInfo(String.Format("Call to {0} has been canceled", action.Method.ToString()));
                        throw exp;
                    }
                    else
                    {
                        string errorString = string.Format("Call to {0} has failed in {1}. Error is {2}",
                        action.Method.ToString(), this.GetType().ToString(), exp.ToString());

                        LogWarning(errorString);

                        // A null retry predicate means no exception is retried.
                        if (nbrRetries < maxNbrRetries && retryOnException != null && retryOnException(exp))
                        {
                            LogWarning(String.Format("Exception belongs to 'retry' exception set. Retrying..(attempt: {0} of {1})", nbrRetries, maxNbrRetries));
                            retry = true;
                            nbrRetries++;
                            if (waitBeforeRetryOnException != null && waitBeforeRetryOnException(exp))
                            {
                                LogWarning(String.Format("Exception belongs to 'wait before retry' exception set. Wait before retrying.."));
                                WaitBeforeRetry();
                            }
                            else
                            {
                                // A 1 ms wait still lets a pending cancel or suspend be handled
                                // between attempts.
                                WaitBeforeRetry(1);
                            }                        
                        }
                        else
                        {
                            LogWarning(
                                String.Format("Either error does not belong to defined exception set or max. nbr. of attempts exceeded (attempt: {0} of {1}). Giving up", nbrRetries, maxNbrRetries));

                            Exception wrappedExp = new Exception(
                                string.Format("Call to {0} has failed in {1}.", action.Method.ToString(), GetType().ToString()), exp);
                            LogError(wrappedExp);

                            // The original exception is rethrown; the wrapped one only adds
                            // context to the log.
                            throw exp;
                        }
                    }
                }
            } while (retry);
        }

        /// <summary>
        /// Invokes the function, retrying it when the exception belongs to the retry exception set.
        /// </summary>
        /// <param name="action">function to be invoked</param>
        protected virtual T RetryOnExceptionType<T>(Func<T> action, Predicate<Exception> retryOnException,
           Predicate<Exception> waitBeforeRetryOnException, long maxNbrRetries)
        {
            long nbrRetries = 0;
            bool retry = false;
            do
            {
                try
                {
                    // A successful call returns at once; the loop repeats only after a caught,
                    // retryable exception.
                    return action();
                }
                catch (Exception exp)
                {
                    if (BackgroundWorkerException.IsUserCancelException(exp))
                    {
                        // user request, simply rethrow it
                        LogInfo(String.Format("Call to {0} has been canceled", action.Method.ToString()));
                        throw exp;
                    }
                    else
                    {
                        string errorString = string.Format("Call to {0} has failed in {1}. Error is {2}", 
                        action.ToString(), GetType().ToString(), exp.ToString());                       
                        
                        LogWarning(errorString);

                        if (nbrRetries < maxNbrRetries && retryOnException != null && retryOnException(exp))
                        {
                            LogWarning(String.Format("Exception belongs to 'retry' exception set. Retrying..(attempt: {0} of {1})", nbrRetries, maxNbrRetries));
                            retry = true;
                            nbrRetries++;
                            if (waitBeforeRetryOnException != null && waitBeforeRetryOnException(exp))
                            {
                                LogWarning(String.Format("Exception belongs to 'wait before retry' exception set. Wait before retrying.."));
                                WaitBeforeRetry();
                            }
                            else
                            {
                                WaitBeforeRetry(1);
                            }                            
                        }
                        else
                        {
                            LogWarning(
                                String.Format("Either error does not belong to defined exception set or max. nbr. of attempts exceeded (attempt: {0} of {1}). Giving up", nbrRetries, maxNbrRetries));
                            Exception wrappedExp = new Exception(
                                string.Format("Call to {0} has failed in {1}.", action.ToString(), GetType().ToString()), exp);
                            LogError(wrappedExp);

                            throw exp;
                        }
                    }
                }
            } while (retry);

            return default(T);
        }

        #endregion
    }

}

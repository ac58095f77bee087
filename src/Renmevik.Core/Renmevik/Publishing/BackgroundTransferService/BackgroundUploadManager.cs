/*
 * Manages background upload jobs and the upload sessions that authorize them. The abstract base
 * keeps jobs in a dictionary keyed by job id, guarded by m_transferJobLock; a session is the set
 * of jobs whose SessionId matches, plus one credentials entry in m_sessionsCredentials. Opening a
 * session asks the web service for an upload context, stores the returned credentials and pushes
 * them into the jobs already in the session; jobs created later copy them from the dictionary.
 * Closing or aborting sends the stored token and key to the upload context service and drops the
 * entry. Each session operation has a blocking form and an event-raising form.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using System.Net;
using System.Threading;
using Renmevik.Model.WebSession;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Web;
using Renmevik.MediaServerUploadService.Core;

namespace Renmevik.Publishing.BackgroundTransferService
{
    public class BackgroundUploadManager : BackgroundTransferJobManager, IBackgroundUploadManager
    {
        /// <summary>
        /// Created on first read of Instance and kept for the process lifetime; the constructor is
        /// private, so Instance is the only way to get a manager of this type.
        /// </summary>
        private static IBackgroundUploadManager m_singleton = null;

        /// <summary>
        /// Retry budget shared by the event-raising open and close: the counter starts at 0 and a
        /// retry is sent while it is below 5, so one request is followed by at most 5 retries, 6
        /// calls in all.
        /// </summary>
        const int MAX_NBR_ATTEMPTS = 5;
        /// <summary>
        /// Delay in milliseconds (60 000, one minute) that WaitBeforeRetry blocks before a retry
        /// after a network error; timeouts retry with no delay.
        /// </summary>
        const int WAIT_BEFORE_RETRY = 60 * 1000;
        #region ctor
        private BackgroundUploadManager()
            : base()
        {
        }
        #endregion ctor

        #region static properties
        /// <summary>
        /// Accessor to the singleton
        /// </summary>
        public static IBackgroundUploadManager Instance
        {
            get
            {
                if (m_singleton == null)
                {
                    m_singleton = new BackgroundUploadManager();
                }

                return m_singleton;
            }
        }
        #endregion static properties

        #region overrides
        /// <summary>
        /// Instantiate a background upload job
        /// </summary>
        /// <returns></returns>
        public override IBackgroundTransferJob CreateJob()
        {
            // Creation and registration happen under the lock so that GetJob, GetJobsInSession and
            // RemoveJob never see the dictionary mid-update.
            lock (m_transferJobLock)
            {
                IBackgroundTransferJob job = new BackgroundUploadJob(m_logger);
                // Dictionary.Add throws if a job with the same Id is already registered.
                m_backgroundTransferJobs.Add(job.Id, job);
                return job;
            }
        }

        /// <summary>
        /// Instantiate a background upload job in a session
        /// </summary>
        /// <returns></returns>
        public override IBackgroundTransferJob CreateJobInSession(Guid sessionId)
        {
            lock (m_transferJobLock)
            {
                IBackgroundTransferJob job = new BackgroundUploadJob(sessionId, m_logger);
                m_backgroundTransferJobs.Add(job.Id, job);
                // If the session is already open the job gets its credentials now; otherwise the
                // open completion handler assigns them to every job found in the session at that
                // moment.
                if (m_sessionsCredentials.ContainsKey(sessionId))
                    job.Credentials = m_sessionsCredentials[sessionId];
                return job;
            }
        }
        #endregion overrides

        #region Session Management Methods

        public event SessionEventHandler SessionClosed;
        public event SessionEventHandler SessionOpened;
        public event SessionEventHandler SessionAborted;

        /// <summary>
        /// Convenience overload that passes a null remote root folder, so the document id is used
        /// as the folder.
        /// </summary>
        public void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken)
        {
            OpenSessionAsync(sessionIdentifier, documentId, collectionId, securityToken, null);
        }

        /// <summary>
        /// Raises SessionOpened exactly once per call: with a null exception on success, or with
        /// the error once retries are exhausted or the error is not retryable.
        /// </summary>
        public void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteRootFolder)
        {
            CBSUploadContextRequest request = new CBSUploadContextRequest();
            request.DocumentGuid = documentId;
            // Null or empty folder falls back to the document guid as text, so each document gets
            // its own remote root by default.
            request.RootFolder = string.IsNullOrEmpty(remoteRootFolder) ? documentId.ToString() : remoteRootFolder;

            // Captured by the completion lambda, so it keeps counting across every retry issued
            // from inside the handler for this one call.
            int nbrOfAttempts = 0;

            WebServiceClient cbsService = WebServiceClient.Create();
            // The handler re-sends the same request on the same client, so it runs once per
            // attempt and is the only place the retry loop lives.
            cbsService.CreateMediaUploadSessionContextCompleted += (sender, e) =>
            {
                if (e.Error == null)
                {
                    // Static and shared by all adapters, so the media server address from the most
                    // recently opened session is the one later upload context calls use.
                    UploadContextServiceClientAdapter.Hostaddress = e.Result.MediaServerAddress;
                    BackgroundTransferCredentials credentials = new BackgroundTransferCredentials(e.Result);
                    lock (m_transferJobLock)
                    {
                        IJobSession jobsInSession = GetJobsInSession(sessionIdentifier);
                        // Dictionary.Add requires that the session id is not already open; a
                        // second open with the same id throws here, inside the handler.
                        m_sessionsCredentials.Add(sessionIdentifier, credentials);
                        foreach (IBackgroundTransferJob job in jobsInSession)
                            job.Credentials = credentials;
                    }
                    if (SessionOpened != null)
                        SessionOpened.Invoke(this, sessionIdentifier, null);
                }
                else
                {
                    string log = string.Format("BackgroundUploadManager has failed initiating the upload session. Error is {0}", e.Error);
                    LogHelper.LogError(m_logger, log, 0);

                    // Only network and timeout errors are retried; a fault carrying a service
                    // error code such as an invalid token falls through and gives up at once.
                    if (IsNetworkException(e.Error) || IsTimeOutException(e.Error))
                    {
                        if (nbrOfAttempts < MAX_NBR_ATTEMPTS)
                        {
                            log = string.Format("Error is due to a timeout or network problem. Retrying  (attempt: {0} of {1})",
                                nbrOfAttempts, MAX_NBR_ATTEMPTS);
                            LogHelper.LogWarning(m_logger, log, 0);

                            if (IsNetworkException(e.Error))
                            {

                                log = string.Format("Error is network problem. Waiting before retrying");
                                LogHelper.LogWarning(m_logger, log, 0);

                                // Blocks the thread running this completion handler for a full
                                // minute before the next request is sent.
                                WaitBeforeRetry();
                            }
                            nbrOfAttempts++;
                            // Returning here skips the failure event, so listeners see only the
                            // final outcome of the whole retry chain.
                            cbsService.CreateMediaUploadSessionContextAsync(collectionId, request, securityToken);
                            return;
                        }
                    }
                    log = string.Format("Error is either not due to a timeout/network problem or max. nbr. of attempts exceeded (attempt: {0} of {1}). Giving up",
                                nbrOfAttempts, MAX_NBR_ATTEMPTS);
                    LogHelper.LogException(m_logger, log, e.Error, 0);

                    if (SessionOpened != null)
                        SessionOpened.Invoke(this, sessionIdentifier, BackgroundTransferException.GetWebResultException(e));
                }
            };

            cbsService.CreateMediaUploadSessionContextAsync(collectionId, request, securityToken);
        }

        public void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken)
        {
            OpenSession(sessionIdentifier, documentId, collectionId, securityToken, null);
        }

        /// <summary>
        /// Blocking form of the open: no SessionOpened event is raised, and any failure is rethrown
        /// on the calling thread instead.
        /// </summary>
        public void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteRootFolder)
        {
            CBSUploadContextRequest request = new CBSUploadContextRequest();
            request.DocumentGuid = documentId;
            request.RootFolder = string.IsNullOrEmpty(remoteRootFolder) ? documentId.ToString() : remoteRootFolder;

            // Manual-reset event set by the completion handler; the caller waits on it so the
            // method returns only after the response has been processed.
            EventWaitHandle responseAcknowledged = new EventWaitHandle(false, EventResetMode.ManualReset);
            Exception responseException = null;

            WebServiceClient cbsService = WebServiceClient.Create();
            cbsService.CreateMediaUploadSessionContextCompleted += (sender, e) =>
            {
                // Everything in the handler is wrapped so that an exception here, such as a
                // duplicate session id in the credentials dictionary, is handed to the waiting
                // caller and the event is still set.
                try
                {
                    if (e.Error == null)
                    {
                        UploadContextServiceClientAdapter.Hostaddress = e.Result.MediaServerAddress;
                        BackgroundTransferCredentials credentials = new BackgroundTransferCredentials(e.Result);
                        lock (m_transferJobLock)
                        {
                            IJobSession jobsInSession = GetJobsInSession(sessionIdentifier);
                            m_sessionsCredentials.Add(sessionIdentifier, credentials);
                            foreach (IBackgroundTransferJob job in jobsInSession)
                                job.Credentials = credentials;
                        }
                    }
                    else
                    {
                        string log = string.Format("BackgroundUploadManager has failed initiating the upload session. Error is {0}", e.Error);
                        LogHelper.LogError(m_logger, log, 0);
                        responseException = e.Error;
                    }
                }
                catch (Exception ex)
                {
                    responseException = ex;
                }
                // Set outside the try so the waiting caller is released on every path, success or
                // failure.
                responseAcknowledged.Set();
            };
            cbsService.CreateMediaUploadSessionContextAsync(collectionId, request, securityToken);

            responseAcknowledged.WaitOne();
            responseAcknowledged.Close();
            responseAcknowledged.Dispose();

            if (responseException != null)
            {
                // Rethrows the service or handler exception on the caller's thread; the
                // credentials entry is added only on success, so a failed open leaves the session
                // closed.
                throw responseException;
            }
        }

        /// <summary>
        /// Blocking open for a content pool channel: the root folder is always the document guid,
        /// the session id is passed as user state, and SessionOpened is raised on success as well
        /// as the wait being released.
        /// </summary>
        public void OpenSessionForContentPool(Guid sessionIdentifier, Guid documentId, long channelId, string securityToken)
        {
            CBSUploadContextRequest request = new CBSUploadContextRequest();
            request.DocumentGuid = documentId;
            request.RootFolder = documentId.ToString();

            EventWaitHandle responseAcknowledged = new EventWaitHandle(false, EventResetMode.ManualReset);
            Exception responseException = null;

            WebServiceClient cbsService = WebServiceClient.Create();
            cbsService.CreateMediaUploadSessionContextForContentPoolCompleted += (sender, e) =>
                {
                    if (e.Error == null)
                    {
                        UploadContextServiceClientAdapter.Hostaddress = e.Result.MediaServerAddress;
                        // Unlike the other opens, this handler updates the credentials and jobs
                        // without taking m_transferJobLock.
                        IJobSession jobsInSession = GetJobsInSession(sessionIdentifier);
                        BackgroundTransferCredentials credentials = new BackgroundTransferCredentials(e.Result);
                        m_sessionsCredentials.Add(sessionIdentifier, credentials);
                        foreach (IBackgroundTransferJob job in jobsInSession)
                            job.Credentials = credentials;
                        if (SessionOpened != null)
                            SessionOpened.Invoke(this, sessionIdentifier, null);
                    }
                    else
                    {
                        string log = string.Format("BackgroundUploadManager has failed initiating the upload session. Error is {0}", e.Error);
                        LogHelper.LogError(m_logger, log, 0);
                        responseException = e.Error;
                    }
                    // Released on both branches so the caller resumes; on failure the service
                    // error is rethrown below.
                    responseAcknowledged.Set();
                };
            cbsService.CreateMediaUploadSessionContextForContentPoolAsync(channelId, request, securityToken, sessionIdentifier);

            responseAcknowledged.WaitOne();
            responseAcknowledged.Close();
            responseAcknowledged.Dispose();

            if (responseException != null)
            {
                throw responseException;
            }
        }

        /// <summary>
        /// Precondition: the session must be open, otherwise ArgumentException is thrown before any
        /// request is sent.
        /// </summary>
        public void CloseSessionAsync(Guid sessionId)
        {
           
            int nbrOfAttempts = 0;

            if (!m_sessionsCredentials.ContainsKey(sessionId))
                throw new ArgumentException();

            UploadContextEndOrAbortRequest request = new UploadContextEndOrAbortRequest();
            UploadContextServiceClientAdapter uploadContextService = new UploadContextServiceClientAdapter();
            uploadContextService.EndUploadContextCompleted += (sender, e) =>
                {
                    if (e.Error == null)
                    {
                        // Credentials are removed only after the service confirms; the jobs keep
                        // the credentials they were given, unlike an abort, which clears them.
                        if (m_sessionsCredentials.ContainsKey(sessionId))
                            m_sessionsCredentials.Remove(sessionId);
                        if (SessionClosed != null)
                            SessionClosed.Invoke(this, sessionId, null);
                    }
                    else
                    {
                        string log = string.Format("BackTransferJobManager has failed closing transfer session. Error is {0}", e.Error);
                        LogHelper.LogError(m_logger, log, 0);

                        if (IsNetworkException(e.Error) || IsTimeOutException(e.Error))
                        {
                            if (nbrOfAttempts < MAX_NBR_ATTEMPTS)
                            {
                                log = string.Format("Error is due to a timeout or network problem. Retrying  (attempt: {0} of {1})",
                                    nbrOfAttempts, MAX_NBR_ATTEMPTS);
                                LogHelper.LogWarning(m_logger, log, 0);

                                if (IsNetworkException(e.Error))
                                {

                                    log = string.Format("Error is network problem. Waiting before retrying");
                                    LogHelper.LogWarning(m_logger, log, 0);

                                    WaitBeforeRetry();
                                }
                                nbrOfAttempts++;
                                // The token and key are read from the dictionary on each retry,
                                // which works because the entry is removed only on success.
                                uploadContextService.EndUploadContextAsync(m_sessionsCredentials[sessionId].SecurityToken,
                                    m_sessionsCredentials[sessionId].SymetricEncryptionKey,
                                    request,
                                    sessionId);
                                return;
                            }
                        }
                        log = string.Format("Error is either not due to a timeout/network problem or max. nbr. of attempts exceeded (attempt: {0} of {1}). Giving up",
                                    nbrOfAttempts, MAX_NBR_ATTEMPTS);
                         LogHelper.LogException(m_logger, log, e.Error, 0);

                        // Raised with an exception only after giving up; a success raises it with
                        // null.
                        if (SessionClosed != null)
                            SessionClosed.Invoke(this, sessionId, BackgroundTransferException.GetWebResultException(e)); 
                    }
                };
            uploadContextService.EndUploadContextAsync(m_sessionsCredentials[sessionId].SecurityToken, m_sessionsCredentials[sessionId].SymetricEncryptionKey, request, sessionId);
        }

        /// <summary>
        /// Blocking close: waits for the end-context response, removes the credentials on success
        /// and rethrows the service error on failure; it raises no SessionClosed event.
        /// </summary>
        public void CloseSession(Guid sessionId)
        {
            if (!m_sessionsCredentials.ContainsKey(sessionId))
                throw new ArgumentException();

            UploadContextEndOrAbortRequest request = new UploadContextEndOrAbortRequest();
            UploadContextServiceClientAdapter uploadContextService = new UploadContextServiceClientAdapter();

            Exception responseException = null;
            EventWaitHandle serviceResponse = new EventWaitHandle(false, EventResetMode.ManualReset);
            uploadContextService.EndUploadContextCompleted += (sender, e) =>
            {
                if (e.Error == null)
                {
                    if (m_sessionsCredentials.ContainsKey(sessionId))
                        m_sessionsCredentials.Remove(sessionId);
                }
                else
                {
                    string log = string.Format("BackTransferJobManager has failed closing transfer session. Error is {0}", e.Error);
                    LogHelper.LogError(m_logger, log, 0);
                    responseException = e.Error;
                }
                serviceResponse.Set();
            };

            // The request object is empty; the session is identified by the stored security token
            // and encrypted with the stored symmetric key.
            uploadContextService.EndUploadContextAsync(m_sessionsCredentials[sessionId].SecurityToken, m_sessionsCredentials[sessionId].SymetricEncryptionKey, request, sessionId);

            serviceResponse.WaitOne();
            serviceResponse.Close();
            serviceResponse.Dispose();
            if (responseException != null)
                throw responseException;
        }


        /// <summary>
        /// Event-raising abort with no retry; whatever the outcome, the handler forgets the
        /// session's credentials, clears them on its jobs and raises SessionAborted with the
        /// result-derived exception.
        /// </summary>
        public void AbortSessionAsync(Guid sessionId)
        {

            if (!m_sessionsCredentials.ContainsKey(sessionId))
                throw new ArgumentException();

            UploadContextEndOrAbortRequest request = new UploadContextEndOrAbortRequest();
            UploadContextServiceClientAdapter uploadContextService = new UploadContextServiceClientAdapter();
            uploadContextService.AbortUploadContextCompleted += (sender, e) =>
            {
                // This logging call runs on every completion, success included.
                LogHelper.LogAsyncArguments(m_logger, "BackTransferJobManager has failed aborting transfer session", e);
                Exception exception = BackgroundTransferException.GetWebResultException(e);
                
                // Cleanup does not depend on the outcome, so after an abort completes the session
                // always reads as not opened.
                if (m_sessionsCredentials.ContainsKey(sessionId))
                    m_sessionsCredentials.Remove(sessionId);
                foreach (IBackgroundTransferJob job in GetJobsInSession(sessionId))
                    job.Credentials = null;
                if (SessionAborted != null)
                    SessionAborted.Invoke(this, sessionId, exception);
            };
            uploadContextService.AbortUploadContextAsync(m_sessionsCredentials[sessionId].SecurityToken, m_sessionsCredentials[sessionId].SymetricEncryptionKey, request, sessionId);
        }

        /// <summary>
        /// Blocking abort: session cleanup runs whether or not the service call failed, and the
        /// service error is rethrown only when the result yields an exception.
        /// </summary>
        public void AbortSession(Guid sessionId)
        {
            if (!m_sessionsCredentials.ContainsKey(sessionId))
                throw new ArgumentException();

            UploadContextEndOrAbortRequest request = new UploadContextEndOrAbortRequest();
            UploadContextServiceClientAdapter uploadContextService = new UploadContextServiceClientAdapter();
            Exception responseException = null;
            EventWaitHandle serviceResponse = new EventWaitHandle(false, EventResetMode.ManualReset);

            uploadContextService.AbortUploadContextCompleted += (sender, e) =>
                {
                    Exception exception = BackgroundTransferException.GetWebResultException(e);
                    if (exception != null)
                    {
                        LogHelper.LogException(m_logger, "BackTransferJobManager has failed aborting transfer session", exception, 0);
                        // The rethrown value is e.Error, not the exception derived from the result
                        // that decided whether to rethrow.
                        responseException = e.Error;
                    }
                    if (m_sessionsCredentials.ContainsKey(sessionId))
                        m_sessionsCredentials.Remove(sessionId);
                    // Jobs stay registered but lose their credentials, so they cannot keep
                    // uploading in the aborted session.
                    foreach (IBackgroundTransferJob job in GetJobsInSession(sessionId))
                        job.Credentials = null;

                    serviceResponse.Set();
                };
            uploadContextService.AbortUploadContextAsync(m_sessionsCredentials[sessionId].SecurityToken, m_sessionsCredentials[sessionId].SymetricEncryptionKey, request, sessionId);

            serviceResponse.WaitOne();
            serviceResponse.Close();
            serviceResponse.Dispose();
            if (responseException != null)
                throw responseException;
        }

        /// <summary>
        /// A session counts as opened exactly while it has a credentials entry; a successful open
        /// adds it, a successful close or any completed abort removes it.
        /// </summary>
        public bool IsSessionOpened(Guid sessionId)
        {
            return m_sessionsCredentials.ContainsKey(sessionId);
        }
        #endregion Session Management Methods


        #region Static methods
        /// <summary>
        /// Makes a file name usable in a web path: only the part before the extension is escaped,
        /// and the extension is appended unchanged. For example "my file.txt" becomes "my%20file"
        /// after escaping, then "my_20file" once every '%' is turned into '_', and finally
        /// "my_20file.txt".
        /// </summary>
        public static string GetSafeNameForWeb(string name)
        {
            // Also drops any directory part of the input, so only the bare file name is escaped.
            string safeName = Path.GetFileNameWithoutExtension(name);
            safeName = Uri.EscapeUriString(safeName);
            // Each Replace turns a character into its %XX form; the later '%'-to-'_' step then
            // rewrites every such escape as '_' followed by two hex digits.
            safeName = safeName.Replace("/", Uri.HexEscape('/'));
            safeName = safeName.Replace("\\", Uri.HexEscape('\\'));
            safeName = safeName.Replace(":", Uri.HexEscape(':'));
            safeName = safeName.Replace("*", Uri.HexEscape('*'));
            safeName = safeName.Replace("?", Uri.HexEscape('?'));
            safeName = safeName.Replace("\"", Uri.HexEscape('"'));
            safeName = safeName.Replace("<", Uri.HexEscape('<'));
            safeName = safeName.Replace(">", Uri.HexEscape('>'));
            safeName = safeName.Replace("|", Uri.HexEscape('|'));
            safeName = safeName.Replace("#", Uri.HexEscape('#'));
            safeName = safeName.Replace("&", Uri.HexEscape('&'));
            safeName = safeName.Replace(";", Uri.HexEscape(';'));
            safeName = safeName.Replace("+", Uri.HexEscape('+'));
            // Runs after the single-character replacements, so only literal double dots from the
            // name are affected.
            safeName = safeName.Replace("..", Uri.HexEscape('.') + Uri.HexEscape('.'));
            safeName = safeName.Replace((char)0xA3, (char)0x005F);// Pound / Euro / broken bar signs
            safeName = safeName.Replace((char)0x20AC, (char)0x005F);
            safeName = safeName.Replace((char)0xA6, (char)0x005F);
            safeName = safeName.Replace('#', '_');
            // Runs last among the replacements, so no '%' survives in the result, whether it came
            // from the input or from escaping.
            safeName = safeName.Replace('%', '_');
            string extension = Path.GetExtension(name);
            if (!string.IsNullOrEmpty(extension))
                safeName += extension;
            return safeName;
        } 
        #endregion Static methods



        /// <summary>
        /// Waits on an event that nothing ever sets, so WaitOne always runs to its 60-second
        /// timeout and works as a blocking sleep for the calling thread.
        /// </summary>
        protected void WaitBeforeRetry()
        {
            EventWaitHandle serviceResponse = new EventWaitHandle(false, EventResetMode.ManualReset);
            serviceResponse.WaitOne(WAIT_BEFORE_RETRY);
            serviceResponse.Dispose();
        }
    }

    public abstract class BackgroundTransferJobManager : IBackgroundTransferManager
    {
        /// <summary>
        /// Every registered job keyed by its Id; reads and writes go through m_transferJobLock in
        /// the shown job methods.
        /// </summary>
        protected Dictionary<Guid, IBackgroundTransferJob> m_backgroundTransferJobs = new Dictionary<Guid, IBackgroundTransferJob>();
        /// <summary>
        /// One credentials entry per open session, keyed by session id; its presence is what
        /// IsSessionOpened reports.
        /// </summary>
        protected Dictionary<Guid, IBackgroundTransferCredentials> m_sessionsCredentials = new Dictionary<Guid, IBackgroundTransferCredentials>();
        protected object m_transferJobLock = new object();
        /// <summary>
        /// Static, so the logger set through any manager instance is shared by every manager and by
        /// the jobs they create.
        /// </summary>
        protected static IComponentLogger m_logger;
        protected BackgroundTransferJobManager()
        {
        }
        #region static methods
        public IComponentLogger Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }
        /// <summary>
        /// Reads a service error code carried as the text of a FaultException message. Example: a
        /// message of "42" returns true with 42; a non-numeric message returns false with errorCode
        /// 0 from TryParse; a non-fault exception returns false with -1.
        /// </summary>
        public static bool TryGetFaultExceptionErrorCode(Exception exception, out int errorCode)
        {
            errorCode = -1;
            FaultException faultException = exception as FaultException;
            if (faultException == null)
                return false;
                        
            return Int32.TryParse(faultException.Message, out errorCode);
        }

        public static bool IsInvalidTokenError(Exception exception)
        {
            int errorCode = -1;

            // True only for a fault whose message parses to the media file token error code.
            return TryGetFaultExceptionErrorCode(exception, out errorCode) && errorCode == (int)ServiceErrorCode.MediaFileTokenError;
        }
        
        /// <summary>
        /// Decides whether an error is worth retrying as a network problem.
        /// </summary>
        public static bool IsNetworkException(Exception exception)
        {
            if (exception is FaultException)
            {
                int errorCode = -1;
                if (TryGetFaultExceptionErrorCode(exception, out errorCode))
                {
                    // These two service codes mean the server answered, so such faults are
                    // excluded even though FaultException derives from CommunicationException.
                    if (errorCode == (int)ServiceErrorCode.NotProcessUnavailable || errorCode == (int)ServiceErrorCode.MediaFileTokenError)
                        return false;
                }
            }

            // ActionNotSupportedException is itself a CommunicationException, so it must be
            // excluded explicitly; any other fault, communication or web error counts as a network
            // error.
            return !(exception is ActionNotSupportedException) &&
                    ((exception is EndpointNotFoundException) || (exception is CommunicationException) || (exception is WebException));
        }


        public static bool IsTimeOutException(Exception exception)
        {
            return (exception is TimeoutException);
        } 
        #endregion static methods


        #region abstract methods
        public abstract IBackgroundTransferJob CreateJob();
        public abstract IBackgroundTransferJob CreateJobInSession(Guid sessionId); 
        #endregion abstract methods

        #region Job Management Methods

        /// <summary>
        /// Returns null for an unknown id but throws for Guid.Empty.
        /// </summary>
        public IBackgroundTransferJob GetJob(Guid identifier)
        {
            lock (m_transferJobLock)
            {
                if (identifier == Guid.Empty)
                    throw new ArgumentException("Invalid identifier (empty)");

                if (!m_backgroundTransferJobs.ContainsKey(identifier))
                    return null;

                return m_backgroundTransferJobs[identifier];
            }
        }

        public IJobSession GetJobsInSession(Guid sessionId)
        {
            lock (m_transferJobLock)
            {
                if (sessionId == Guid.Empty)
                    throw new ArgumentException("Invalid identifier (empty)");

                // Builds a new list on each call, so callers can enumerate the result while jobs
                // are added or removed. The scan is linear over all jobs; a session with no jobs
                // yields an empty list.
                List<IBackgroundTransferJob> session = new JobsSession();
                foreach (KeyValuePair<Guid, IBackgroundTransferJob> job in m_backgroundTransferJobs)
                {
                    if (job.Value.SessionId == sessionId)
                        session.Add(job.Value);
                }
                return session as IJobSession;
            }
        }

        /// <summary>
        /// Removing an unknown id does nothing; removing a job whose IsAlive is true logs an error
        /// and throws, leaving the job registered.
        /// </summary>
        public void RemoveJob(Guid identifier)
        {
            lock (m_transferJobLock)
            {
                // Not being able to remove an non-existing job is a silently ok situation
                if (!m_backgroundTransferJobs.ContainsKey(identifier))
                    return;

                // Not being able to remove a running job however is an exception
                if (m_backgroundTransferJobs[identifier].IsAlive)
                {
                    LogHelper.LogError(m_logger, string.Format("Attempting to remove running  job {0}", identifier), 0);
                    throw new BackgroundTransferException(BackgroundTransferExceptionCode.CannotRemoveRunningJob);
                }

                m_backgroundTransferJobs.Remove(identifier);
            }
        }

        /// <summary>
        /// Works on a snapshot of the session's jobs, so removing them while iterating is allowed;
        /// if one is still running, RemoveJob throws, jobs removed earlier stay removed, and the
        /// credentials entry is kept.
        /// </summary>
        public void RemoveJobsOfSession(Guid sessionId)
        {
            foreach (IBackgroundTransferJob job in GetJobsInSession(sessionId))
                RemoveJob(job.Id);
            if (m_sessionsCredentials.ContainsKey(sessionId))
                m_sessionsCredentials.Remove(sessionId);
        } 
        #endregion Job Management Methods
    }

    /// <summary>
    /// The concrete list returned by GetJobsInSession; it adds session-wide progress to the plain
    /// job list.
    /// </summary>
    class JobsSession : List<IBackgroundTransferJob>, IJobSession
    {
        public ITransferJobProgress SessionProgress
        {
            get
            {
                // Totals are unsigned 64-bit sums over every job's progress; an empty session
                // reports 0 of 0 bytes.
                UInt64 bytesTotal = 0;
                UInt64 bytesTransferred = 0;

                foreach (IBackgroundTransferJob job in this)
                {
                    bytesTotal += job.TransferProgress.BytesTotal;
                    bytesTransferred += job.TransferProgress.BytesTransferred;
                }

                // Built fresh on each read, so it reflects the jobs' progress at that moment
                // rather than a cached value.
                return new TransferJobProgress(bytesTransferred, bytesTotal);
            }
        }
    }
}

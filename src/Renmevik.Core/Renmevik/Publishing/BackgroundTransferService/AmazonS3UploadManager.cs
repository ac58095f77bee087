/*
 * Manages cloud upload sessions through one shared instance. It creates upload jobs, asks a web
 * service for an upload context, and turns the reply (bucket, root folder, region name, temporary
 * keys) into transfer credentials stored per session id in the base class's credential map. Jobs
 * created before a session opens wait without credentials. When the reply arrives, every job
 * already in the session receives them, and jobs created later pick them up at creation. Opening
 * can block and rethrow the service error, or report through SessionOpened with retries. Aborting
 * deletes the cloud objects of completed jobs before forgetting the credentials.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel;

using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;

using Renmevik.Component.ReporterLib;
using Renmevik.Common;
using Renmevik.Library.Web;
using Renmevik.Model.WebSession;

namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// The job map, the session credential map, the logger and m_transferJobLock come from the base
    /// class; the lock is taken when jobs are created and while the blocking OpenSession stores and
    /// hands out credentials.
    /// </summary>
    public class AmazonS3UploadManager : BackgroundTransferJobManager, IBackgroundUploadManager
    {
        #region Private Members
        /// <summary>
        /// Created on the first read of Instance; the private constructor leaves Instance as the
        /// only way to obtain a manager.
        /// </summary>
        private static IBackgroundUploadManager m_singleton = null;
        /// <summary>
        /// Number of retries OpenSessionAsync makes after the first failed request, so at most six
        /// requests are sent for one open.
        /// </summary>
        private const int MAX_NBR_ATTEMPTS = 5;
        /// <summary>
        /// Delay in milliseconds (60 s) before a retry, applied only when the failure is a network
        /// error; timeouts are resent at once.
        /// </summary>
        private const int WAIT_BEFORE_RETRY = 60000;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised by CloseSessionAsync with a null error once the credentials are dropped.
        /// </summary>
        public event SessionEventHandler SessionClosed;
        /// <summary>
        /// Raised by OpenSessionAsync with a null error on success, or with the exception when no
        /// bucket came back, retries ran out or the error was not retryable.
        /// </summary>
        public event SessionEventHandler SessionOpened;
        /// <summary>
        /// Raised by AbortSessionAsync after the cloud delete has been started and the session
        /// closed.
        /// </summary>
        public event SessionEventHandler SessionAborted;
        #endregion

        #region Construction
        private AmazonS3UploadManager()
        {
        }

        public static IBackgroundUploadManager Instance 
        { 
            get
            {
                if (m_singleton == null)
                {
                    m_singleton = new AmazonS3UploadManager();
                }
                return m_singleton;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Stored as given with no range check; the default is one request at a time.
        /// </summary>
        private int m_numConcurrentRequests = 1;

        public int NumConcurrentRequests
        {
            get
            {
                return m_numConcurrentRequests;
            }
            set
            {
                m_numConcurrentRequests = value;
            }
        }
        #endregion

        #region Job and Session
        public override IBackgroundTransferJob CreateJob()
        {
            lock (m_transferJobLock)
            {
                // The job has no session id and no credentials; it is registered under its Id in
                // the shared job map.
                IBackgroundTransferJob upload = new AmazonS3PausableUploadJob(m_logger);
                m_backgroundTransferJobs.Add(upload.Id, upload);
                return upload;
            }
        }

        /// <summary>
        /// If the session is already open, the new job receives its credentials at once; otherwise
        /// it stays without them until an open method hands credentials to every job in the
        /// session.
        /// </summary>
        public override IBackgroundTransferJob CreateJobInSession(Guid sessionId)
        {
            lock(m_transferJobLock)
            {
                IBackgroundTransferJob job = new AmazonS3PausableUploadJob(sessionId, m_logger);
                m_backgroundTransferJobs.Add(job.Id, job);
                if (m_sessionsCredentials.ContainsKey(sessionId))
                {
                    job.Credentials = m_sessionsCredentials[sessionId];
                }
                return job;
            }
        }

        public void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken)
        {
            OpenSession(sessionIdentifier, documentId, collectionId, securityToken, null);
        }

        /// <summary>
        /// Blocks the caller until the service answers. The completion handler records any failure
        /// in responseException and signals the handle, after which the failure is thrown on the
        /// calling thread. No retries are made here.
        /// </summary>
        public void OpenSession(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteFolder)
        {
            EventWaitHandle responseAcknowledged = new EventWaitHandle(false, EventResetMode.AutoReset);
            Exception responseException = null;

            CBSUploadContextRequest uploadContextRequest = new CBSUploadContextRequest();
            uploadContextRequest.DocumentGuid = documentId;
            uploadContextRequest.RootFolder = remoteFolder;
            uploadContextRequest.DirectUpload = true;

            WebServiceClient cbsService = WebServiceClient.Create();

            cbsService.CreateMediaUploadSessionContextCompleted += (sender, e) =>
            {
                if (e.Error == null)
                {
                    // s3 bucket 
                    string bucketname = e.Result.AWSBucket;
                    // A reply without a bucket counts as a failure: nothing is stored, so the
                    // session stays closed and IsSessionOpened returns false.
                    if (string.IsNullOrEmpty(bucketname))
                    {
                        Exception ex = ExceptionFactory.CreateException("No AWSBucket, is the channel on the cloud?");
                        LogHelper.LogException(m_logger, ex);
                        responseException = ex;
                    }
                    else
                    {
                        // Example: with remoteFolder null or empty the server's
                        // ValidatedRootFolder is used; with remoteFolder set to a path, that path
                        // is kept even if the server validated another one.
                        string s3RootFolderName = string.IsNullOrEmpty(remoteFolder) ? e.Result.ValidatedRootFolder : remoteFolder;
                        string info = string.Format("AmazonS3UploadManager::OpenSession succeeded. Root folder name is '{0}'", s3RootFolderName);
                        LogHelper.LogInfo(m_logger, info);

                        // geographic or logical endpoint to which the request is directed
                        RegionEndpoint regionEndPoint = GetEndPointFromMediaServerAddress(e.Result.MediaServerAddress);

                        // The temporary keys and the resolved region travel with the bucket and
                        // root folder in one credentials object that all jobs of the session
                        // share.
                        AmazonS3TransferCredentials transferCredentials = new AmazonS3TransferCredentials(documentId, bucketname, s3RootFolderName)
                        {
                            AWSAccessKeyId = e.Result.AWSCredentials.AWSAccessKeyId,
                            AWSSecretAccessKey = e.Result.AWSCredentials.AWSSecretAccessKey,
                            AWSSessionToken = e.Result.AWSCredentials.AWSSessionToken,
                            RegionEndPoint = regionEndPoint
                        };

                        try
                        {
                            // Reading the session's jobs, storing the credentials and assigning
                            // them happen under the same lock as CreateJobInSession, so a new job
                            // either is in this list or finds the stored credentials.
                            lock (m_transferJobLock)
                            {
                                IJobSession jobs = GetJobsInSession(sessionIdentifier);
                                m_sessionsCredentials.Add(sessionIdentifier, transferCredentials);

                                foreach (IBackgroundTransferJob job in jobs)
                                {
                                    job.Credentials = transferCredentials; // now all other jobs can go
                                }
                            }
                        }
                        catch (ArgumentException ex)
                        {
                            // An ArgumentException raised in the block, such as when the session
                            // id already has credentials, is kept for the waiting caller instead
                            // of escaping the callback.
                            LogHelper.LogException(m_logger, ex);
                            responseException = ex;
                        }
                    }
                }
                else
                {
                    string error = string.Format("AmazonS3UploadManager::OpenSession has failed initiating the upload session. Error is {0}", e.Error);
                    LogHelper.LogError(m_logger, error);
                    responseException = e.Error;
                }
                // Signalled on every path through the handler, including failures, so WaitOne
                // below returns once the service answers.
                responseAcknowledged.Set();
            };

            cbsService.CreateMediaUploadSessionContextAsync(collectionId, uploadContextRequest, securityToken);
            responseAcknowledged.WaitOne();
            // The handle is released only after WaitOne returns, when the handler's Set has
            // already run.
            responseAcknowledged.Close();
            responseAcknowledged.Dispose();
            if (responseException != null)
            {
                // Moves the stored service or validation error from the callback to the caller's
                // thread.
                throw responseException;
            }
        }

        public void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken)
        {
            OpenSessionAsync(sessionIdentifier, documentId, collectionId, securityToken, null);
        }

        /// <summary>
        /// Returns at once; the outcome arrives through SessionOpened, raised from the completion
        /// handler. The handler stays subscribed on the same client, so each resend re-enters it,
        /// and nbrOfAttempts, captured by the lambda, counts across attempts.
        /// </summary>
        public void OpenSessionAsync(Guid sessionIdentifier, Guid documentId, long collectionId, string securityToken, string remoteFolder)
        {
            int nbrOfAttempts = 0;

            CBSUploadContextRequest uploadContextRequest = new CBSUploadContextRequest();
            uploadContextRequest.DocumentGuid = documentId;
            uploadContextRequest.RootFolder = remoteFolder;
            uploadContextRequest.DirectUpload = true;

            WebServiceClient cbsService = WebServiceClient.Create();

            cbsService.CreateMediaUploadSessionContextCompleted += (sender, e) =>
            {
                if (e.Error == null)
                {
                    IJobSession jobs = GetJobsInSession(sessionIdentifier);
                    // s3 bucket 
                    string bucketname = e.Result.AWSBucket;
                    if (string.IsNullOrEmpty(bucketname))
                    {
                        Exception ex = ExceptionFactory.CreateException("No AWSBucket, is the channel on the cloud?");
                        LogHelper.LogException(m_logger, ex);
                        if (SessionOpened != null)
                        {
                            SessionOpened(this, sessionIdentifier, ex);
                        }
                    }
                    else
                    {
                        string s3RootFolderName = string.IsNullOrEmpty(remoteFolder) ? e.Result.ValidatedRootFolder : remoteFolder;
                        string info = string.Format("AmazonS3UploadManager::OpenSessionAsync succeeded. Root folder name is '{0}'", s3RootFolderName);
                        LogHelper.LogInfo(m_logger, info);

                        // geographic or logical endpoint to which the request is directed
                        RegionEndpoint regionEndPoint = GetEndPointFromMediaServerAddress(e.Result.MediaServerAddress);

                        AmazonS3TransferCredentials transferCredentials = new AmazonS3TransferCredentials(documentId, bucketname, s3RootFolderName)
                        {
                            AWSAccessKeyId = e.Result.AWSCredentials.AWSAccessKeyId,
                            AWSSecretAccessKey = e.Result.AWSCredentials.AWSSecretAccessKey,
                            AWSSessionToken = e.Result.AWSCredentials.AWSSessionToken,
                            RegionEndPoint = regionEndPoint
                        };

                        // From here on, CreateJobInSession gives new jobs of this session these
                        // credentials directly.
                        m_sessionsCredentials.Add(sessionIdentifier, transferCredentials);
                        
                        foreach (IBackgroundTransferJob job in jobs)
                        {
                            job.Credentials = transferCredentials; // now all other jobs can go
                        }
                        if (SessionOpened != null)
                        {
                            SessionOpened(this, sessionIdentifier, null);
                        }
                    }
                }
                else // e.Error != null
                {
                    Int32 errorCode = -1;
                    // The fault code, when one can be read, only changes the log text; the retry
                    // decision below does not use it.
                    if (TryGetFaultExceptionErrorCode(e.Error, out errorCode))
                    {
                        LogHelper.LogException(m_logger, string.Format("AmazonS3UploadManager::OpenSessionAsync: CreateMediaUploadSessionContextAsync generated an exception, error code = {0}", errorCode), e.Error);
                    }
                    else
                    {
                        // some other exception
                        LogHelper.LogException(m_logger, "AmazonS3UploadManager::OpenSessionAsync: CreateMediaUploadSessionContextAsync generated an exception", e.Error);
                    }

                    // Only network and timeout errors are retried. Failures one to five raise
                    // nbrOfAttempts to 1..5 and resend. The sixth failure finds the count at 5 and
                    // reports the error. A network error sleeps 60 s first, blocking the thread
                    // that runs the handler.
                    if (IsNetworkException(e.Error) || IsTimeOutException(e.Error))
                    {
                        if (nbrOfAttempts < MAX_NBR_ATTEMPTS)
                        {
                            int waitTime = WAIT_BEFORE_RETRY;
                            nbrOfAttempts++;
                            if (IsNetworkException(e.Error))
                            {
                                string waitmsg = string.Format("Error is network problem. Waiting {0} before retrying...", waitTime);
                                LogHelper.LogWarning(m_logger, waitmsg);
                                Thread.Sleep(waitTime);
                            }
                            string msg = string.Format("Error is due to a timeout or network problem. Retrying... (attempt: {0} of {1})", nbrOfAttempts, MAX_NBR_ATTEMPTS);
                            LogHelper.LogWarning(m_logger, msg);
                            cbsService.CreateMediaUploadSessionContextAsync(collectionId, uploadContextRequest, securityToken);
                        }
                        else
                        {
                            string msg = string.Format("Error max nbr. of attempts exceeded (attempt: {0} of {1}). Giving up", nbrOfAttempts, MAX_NBR_ATTEMPTS);
                            LogHelper.LogException(m_logger, msg, e.Error);
                            if (SessionOpened != null)
                            {
                                SessionOpened(this, sessionIdentifier, BackgroundTransferException.GetWebResultException(e));
                            }
                        }
                    }
                    else
                    {
                        // unrecognized exception, let's go on
                        LogHelper.LogException(m_logger, "Error is neither due to a timeout nor network problem.", e.Error);
                        // Any other error is reported to listeners at once, with no retry.
                        if (SessionOpened != null)
                        {
                            SessionOpened(this, sessionIdentifier, BackgroundTransferException.GetWebResultException(e));
                        }
                    }
                }
            };

            cbsService.CreateMediaUploadSessionContextAsync(collectionId, uploadContextRequest, securityToken);
        }

        /// <summary>
        /// Blocking open like OpenSession, but for a channel's content pool. The request carries no
        /// root folder, the server's ValidatedRootFolder is always used, and the session id is sent
        /// along with the request.
        /// </summary>
        public void OpenSessionForContentPool(Guid sessionIdentifier, Guid documentId, long channelId, string securityToken)
        {
            EventWaitHandle responseAcknowledged = new EventWaitHandle(false, EventResetMode.AutoReset);
            Exception responseException = null;

            CBSUploadContextRequest uploadContextRequest = new CBSUploadContextRequest();
            uploadContextRequest.DocumentGuid = documentId;
            uploadContextRequest.DirectUpload = true;

            WebServiceClient cbsService = WebServiceClient.Create();

            cbsService.CreateMediaUploadSessionContextForContentPoolCompleted += (sender, e) =>
            {
                if (e.Error == null)
                {
                    IJobSession jobs = GetJobsInSession(sessionIdentifier);
                    // s3 bucket 
                    string bucketname = e.Result.AWSBucket;
                    if (string.IsNullOrEmpty(bucketname))
                    {
                        Exception ex = ExceptionFactory.CreateException("No AWSBucket, is the channel on the cloud?");
                        LogHelper.LogException(m_logger, ex);
                        responseException = ex;
                    }
                    else
                    {
                        // No caller-supplied folder exists here, so the server's validated root
                        // folder is used as is.
                        string s3RootFolderName = e.Result.ValidatedRootFolder;
                        string info = string.Format("AmazonS3UploadManager::OpenSessionForContentPool succeeded. Root folder name is '{0}'", s3RootFolderName);
                        LogHelper.LogInfo(m_logger, info);

                        // geographic or logical endpoint to which the request is directed
                        RegionEndpoint regionEndPoint = GetEndPointFromMediaServerAddress(e.Result.MediaServerAddress);
                        
                        AmazonS3TransferCredentials transferCredentials = new AmazonS3TransferCredentials(documentId, bucketname, s3RootFolderName)
                        {
                            AWSAccessKeyId = e.Result.AWSCredentials.AWSAccessKeyId,
                            AWSSecretAccessKey = e.Result.AWSCredentials.AWSSecretAccessKey,
                            AWSSessionToken = e.Result.AWSCredentials.AWSSessionToken,
                            RegionEndPoint = regionEndPoint
                        };

                        m_sessionsCredentials.Add(sessionIdentifier, transferCredentials);

                        foreach (IBackgroundTransferJob job in jobs)
                        {
                            job.Credentials = transferCredentials; // now all other jobs can go
                        }
                    }
                }
                else
                {
                    string error = string.Format("AmazonS3UploadManager::OpenSessionForContentPool has failed initiating the upload session. Error is {0}", e.Error);
                    LogHelper.LogError(m_logger, error);
                    responseException = e.Error;
                }
                responseAcknowledged.Set();
            };

            cbsService.CreateMediaUploadSessionContextForContentPoolAsync(channelId, uploadContextRequest, securityToken, sessionIdentifier);
            responseAcknowledged.WaitOne();
            responseAcknowledged.Close();
            responseAcknowledged.Dispose();
            if (responseException != null)
            {
                throw responseException;
            }
        }

        /// Returns the RegionEndpoint given its AWSSystemName
        private RegionEndpoint GetEndPointFromMediaServerAddress(string p)
        {
            // The media server address from the reply is read as a region system name; for example
            // "eu-west-1" resolves to that region's endpoint. The log prints the input name, then
            // the endpoint.
            RegionEndpoint regionEndPtFromReq = RegionEndpoint.GetBySystemName(p);
            string logmsg = string.Format("AmazonS3UploadManager. Endpoint: '{1}' -> '{0}'", regionEndPtFromReq, p);
            LogHelper.LogInfo(m_logger, logmsg);
            return regionEndPtFromReq;
        }

        /// <summary>
        /// Order matters: the delete needs the session's credentials to build the request and the
        /// S3 client, so closing first would leave nothing to erase. The delete is only started,
        /// not awaited, before the credentials are dropped.
        /// </summary>
        public void AbortSession(Guid sessionIdentifier)
        {
            //Erase remote file
            EraseTargetFilesOfSession(sessionIdentifier);
            CloseSession(sessionIdentifier);
        }

        /// <summary>
        /// Runs the abort on the calling thread, then raises SessionAborted with no error; failures
        /// of the cloud delete only reach the log.
        /// </summary>
        public void AbortSessionAsync(Guid sessionIdentifier)
        {
            AbortSession(sessionIdentifier);
            if (SessionAborted != null)
            {
                SessionAborted(this, sessionIdentifier, null);
            }
        }

        /// <summary>
        /// Only forgets the credentials; the session's jobs stay in the job map. An unknown id is a
        /// no-op.
        /// </summary>
        public void CloseSession(Guid sessionIdentifier)
        {
            if (m_sessionsCredentials.ContainsKey(sessionIdentifier))
            {
                m_sessionsCredentials.Remove(sessionIdentifier);
            }
        }

        /// <summary>
        /// Closes synchronously, then raises SessionClosed with a null error.
        /// </summary>
        public void CloseSessionAsync(Guid sessionIdentifier)
        {
            CloseSession(sessionIdentifier);
            if (SessionClosed != null)
            {
                SessionClosed(this, sessionIdentifier, null);
            }
        }

        /// <summary>
        /// A session counts as open once credentials are stored, so a failed open or a reply
        /// without a bucket leaves it closed.
        /// </summary>
        public bool IsSessionOpened(Guid sessionIdentifier)
        {
            return m_sessionsCredentials.ContainsKey(sessionIdentifier);
        }
        #endregion

        #region Private
        /// <summary>
        /// Each early return skips the delete without a message: no jobs, no credentials, no
        /// completed job keys, or no client. The delete runs as a task whose continuation only logs
        /// the outcome; nothing waits for it or reports it to the caller.
        /// </summary>
        protected void EraseTargetFilesOfSession(Guid sessionIdentifier)
        {
            //Do not erase anything if no job associated with the session
            if (GetJobsInSession(sessionIdentifier).Count == 0)
            {
                return;
            }

            DeleteObjectsRequest deleteObjectsRequest = GetDeleteObjectsRequestFor(sessionIdentifier);
            if(deleteObjectsRequest == null)
            {
                return;
            }
            LogHelper.LogInfo(m_logger, string.Format("AmazonS3UploadManager: preparing to erase {0} cloud files of session {1}", deleteObjectsRequest.Objects.Count, sessionIdentifier));

            if (deleteObjectsRequest.Objects.Count == 0)
            {
                return;
            }

            AmazonS3Client s3Client = GetAmazonS3ClientFor(sessionIdentifier);

            if (s3Client == null)
            {
                return;
            }

            Task<DeleteObjectsResponse> task = s3Client.DeleteObjectsAsync(deleteObjectsRequest);

            task.ContinueWith(
                (Task<DeleteObjectsResponse> e) =>
                {
                    // A faulted task is logged and handling stops; otherwise only a completed,
                    // non-cancelled task has a response to inspect.
                    if (task.Exception != null)
                    {
                        LogHelper.LogException(m_logger, string.Format("AmazonS3UploadManager: an error occured attempting to erase cloud files of session {0}", sessionIdentifier), task.Exception);
                        return;
                    }

                    if ((task.IsCanceled == false) && (task.IsCompleted == true))
                    {
                        DeleteObjectsResponse response = task.Result;
                        // Per-object failures come back in DeleteErrors rather than as a task
                        // fault, so they are counted and logged as a warning.
                        if (response.DeleteErrors.Count == 0)
                        {
                            LogHelper.LogInfo(m_logger, string.Format("AmazonS3UploadManager: erasing cloud files has completed successfully"));
                        }
                        else
                        {
                            LogHelper.LogWarning(m_logger, string.Format("AmazonS3UploadManager: erasing cloud files has completed with {0} errors", response.DeleteErrors.Count));
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Builds a batch delete for the session's bucket. It lists the cloud key of each Completed
        /// AmazonS3UploadJob or AmazonS3PausableUploadJob with a non-empty key. Example: three
        /// jobs, two Completed with keys and one still running, give two keys. If no job is
        /// Completed the request is empty, and the caller skips it.
        /// </summary>
        internal DeleteObjectsRequest GetDeleteObjectsRequestFor(Guid sessionIdentifier)
        {
            //Do not erase anything if no job associated with the session
            if (GetJobsInSession(sessionIdentifier).Count == 0)
            {
                return null;
            }

            DeleteObjectsRequest deleteObjectsRequest = new DeleteObjectsRequest();

            // GetCredentialsFor returns null for a session with no credentials, so nothing
            // can be deleted if the session has jobs but was never opened.
            AmazonS3TransferCredentials credentials = GetCredentialsFor(sessionIdentifier);
            if (credentials == null)
            {
                return null;
            }
            deleteObjectsRequest.BucketName = credentials.BucketName;

            foreach (IBackgroundTransferJob job in GetJobsInSession(sessionIdentifier))
            {
                if (job.State == BackgroundWorkerState.Completed)
                {
                    string cloudFileKey = null;

                    if (job is AmazonS3UploadJob)
                    {
                        cloudFileKey = (job as AmazonS3UploadJob).CloudFileKey;
                    }
                    else if (job is AmazonS3PausableUploadJob)
                    {
                        cloudFileKey = (job as AmazonS3PausableUploadJob).CloudFileKey;
                    }
                    if (!string.IsNullOrEmpty(cloudFileKey))
                    {
                        deleteObjectsRequest.AddKey(cloudFileKey);
                    }
                }
            }

            return deleteObjectsRequest;
        }
        /// <summary>
        /// Returns null for an unknown session, and also when the stored credentials are not
        /// AmazonS3TransferCredentials, because of the as cast.
        /// </summary>
        internal AmazonS3TransferCredentials GetCredentialsFor(Guid sessionIdentifier)
        {
            if (!m_sessionsCredentials.ContainsKey(sessionIdentifier))
            {
                return null;
            }

            return m_sessionsCredentials[sessionIdentifier] as AmazonS3TransferCredentials;
        }

        /// <summary>
        /// Builds a new client on each call from the session's stored credentials, with a
        /// five-minute timeout and up to two SDK retries per request. A non-null session token,
        /// even an empty one, selects temporary session credentials; otherwise only the access key
        /// pair is used. Returns null when the session has no credentials.
        /// </summary>
        internal AmazonS3Client GetAmazonS3ClientFor(Guid sessionIdentifier)
        {
            AmazonS3TransferCredentials credentials = GetCredentialsFor(sessionIdentifier);
            if (credentials == null)
            {
                return null;
            }

            var config = new AmazonS3Config()
            {
                RegionEndpoint = credentials.RegionEndPoint,
                Timeout = TimeSpan.FromMinutes(5),
                MaxErrorRetry = 2,
            };

            AWSCredentials awsCredentials = null;

            if (credentials.AWSSessionToken != null)
            {
                awsCredentials = new SessionAWSCredentials(credentials.AWSAccessKeyId, credentials.AWSSecretAccessKey, credentials.AWSSessionToken);
            }
            else
            {
                awsCredentials = new BasicAWSCredentials(credentials.AWSAccessKeyId, credentials.AWSSecretAccessKey);
            }
            
            return new AmazonS3Client(awsCredentials, config);
        }
        #endregion
    }
}

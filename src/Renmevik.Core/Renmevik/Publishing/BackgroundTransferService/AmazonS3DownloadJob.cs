/*
 * Wraps one S3 object download in a job whose life runs through BackgroundWorkerState. The
 * constructor leaves the job onHold. Assign checks the local file path, derives the cloud key and
 * sets readyToRun. Resume checks paths, credentials and state, then starts an asynchronous
 * TransferUtility download. A continuation on that task sets the final state (aborted, canceled or
 * completed), raises the failed or completed event, and releases the utility, the request and the
 * network subscription through CleanUpResource. Progress callbacks update the shared
 * AmazonS3JobProgress and log bitrates. Cancel signals the single CancellationTokenSource created
 * in the constructor, so a cancelled job cannot start again.
 */
using System;
using System.Threading;
using System.IO;
using System.Threading.Tasks;
using System.ComponentModel;

// AWS
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Amazon.S3.Internal;
using Amazon.Runtime;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library;

namespace Renmevik.Publishing.BackgroundTransferService
{
    class AmazonS3DownloadJob : IBackgroundTransferJob
    {
        #region private class private variable declarations

        /// <summary>
        /// Set on the first Resume and cleared by CleanUpResource; its PropertyChanged subscription
        /// only logs network availability.
        /// </summary>
        private NetworkInformation m_networkInformation = null;
        private TransferUtility m_transferUtility;
        private TransferUtilityDownloadRequest m_downloadRequest;
        private CancellationTokenSource m_cancellationTokenSource;
        private IComponentLogger m_logger;
        private AmazonS3JobProgress m_jobProgress = null;
        private LastActionDispatcherTimer m_lastActionDispatcher = new LastActionDispatcherTimer();

        private string m_displayName;
        private string m_description;
        private BackgroundWorkerState m_state;
        private string m_source;
        private string m_target;

        /// <summary>
        /// Handed to the transfer configuration as MinSizeBeforePartUpload in
        /// CreateTransferUtility.
        /// </summary>
        private const int PACKET_SIZE = 5005000;

        // bitrates statistics
        private long m_transferredBytes = 0;
        /// <summary>
        /// Reset in Resume. m_transferredBytes and m_progressTime mark the point where a bitrate
        /// was last logged; m_startTime anchors the total rate and the completion log.
        /// </summary>
        private DateTime m_startTime;
        private DateTime m_progressTime;
        private double m_totalBitrateKbitsPerSec = 0; 
        private double m_bitrateKbitsPerSec = 0;
        #endregion

        /// <summary>
        /// The failed and completed events can be raised from the task continuation's thread, so
        /// handlers cannot assume they run on the thread that called Resume.
        /// </summary>
        public event WorkFailedHandler BackgroundWorkFailed;

        public event WorkCompletedHandler BackgroundWorkCompleted;

        public event WorkModifiedHandler BackgroundWorkModified;

        #region Class public methods
        /// <summary>
        /// Leaves the job onHold with an empty SessionId and a fresh Id; Assign must succeed before
        /// Resume will accept the job.
        /// </summary>
        internal AmazonS3DownloadJob(IComponentLogger logger,int numConcurrentRequests)
        {
            this.NumConcurrentRequests = numConcurrentRequests;
            this.m_logger = logger;
            this.Id = Guid.NewGuid();
            this.SessionId = Guid.Empty;
            this.m_jobProgress = new AmazonS3JobProgress();
            this.m_cancellationTokenSource = new CancellationTokenSource();
            this.WorkLoad = 1.0f;
            this.State = BackgroundWorkerState.onHold;

        }

        /// <summary>
        /// Same as the other constructor, then records the session the job belongs to.
        /// </summary>
        internal AmazonS3DownloadJob(Guid sessionId, IComponentLogger logger,int numConcurrentRequests)
            : this(logger,numConcurrentRequests)
        {

            this.SessionId = sessionId;
        }

        public String CloudFileKey { get; private set; }

        public float WorkLoad { get; set; }

        public int NumConcurrentRequests { get; set; }

        /// <summary>
        /// The source is the local file the download writes, and need not exist yet; when it does,
        /// its length seeds BytesTotal before the download starts, otherwise BytesTotal starts at 0.
        /// Credentials must be set before this call, since it casts them to build the cloud key.
        /// </summary>
        public void Assign(string source, string target)
        {
            // A null or empty path is rejected before any file check; the exception is logged and
            // rethrown with the method name as its parameter name.
            if (string.IsNullOrEmpty(source))
            {
                var argException = new ArgumentNullException("AmazonS3DownloadJob.Assign");

                LogHelper.LogException(m_logger, "AmazonS3DownloadJob.Assign", argException);
                throw argException;
            }

            try
            {
                
                var fileInfo = new FileInfo(source);
                this.m_jobProgress.BytesTotal = fileInfo.Exists ? (ulong)fileInfo.Length : 0;
            }
            catch (Exception any_exception)
            {
                // A FileInfo failure, such as a malformed path, is rethrown as SourceFileError
                // with the path attached.
                var bgException = new BackgroundTransferException(any_exception, BackgroundTransferExceptionCode.SourceFileError,
                                                                  source);

                LogHelper.LogException(m_logger, "AmazonS3DownloadJob.Assign", any_exception);
                throw bgException;
            }

            this.m_source = source;
            // A null Credentials casts to null, and the next line then throws; credentials of
            // another type make the cast itself throw InvalidCastException.
            var s3_transfer_creds = (AmazonS3TransferCredentials)this.Credentials;
            CloudFileKey = s3_transfer_creds.GenerateCloudKeyForFile(target);
            
            // Drops the first ValidatedRootFolder.Length + 1 characters of the key. With a root of
            // 'root' (4 characters) and a key 'root/a/b.mp4', Target is 'a/b.mp4'.
            this.m_target = CloudFileKey.Substring(s3_transfer_creds.ValidatedRootFolder.Length + 1);
            // State changes only after source, key and target are all set, so a throw above leaves
            // State as it was.
            this.State = BackgroundWorkerState.readyToRun;
        }

        public IBackgroundTransferCredentials Credentials { get; set; }

        public Guid Id { get; private set; }

        public Guid SessionId { get; private set; }


        public string Name
        {
            get
            {
                return m_displayName;
            }
            set
            {
                // Equal values return early, so BackgroundWorkModified fires only on real changes;
                // the name passed is DisplayName, not Name.
                if (m_displayName == value)
                {
                    return;
                }

                m_displayName = value;
                this.NotifyTransferJobModified("DisplayName");
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                if (m_description == value)
                {
                    return;
                }

                m_description = value;
                this.NotifyTransferJobModified("Description");
            }
        }

      
        public string Source
        {
            get
            {
                return m_source;
            }
        }

        public string Target
        {
            get
            {
                return m_target;
            }
        }

        public BackgroundWorkerState State
        {
            get
            {
                return m_state;
            }

            // Only the job itself moves the state. Each change raises BackgroundWorkModified with
            // 'State', including changes made on the continuation thread.
            private set
            {
                if (m_state == value)
                {
                    return;
                }

                m_state = value;
                this.NotifyTransferJobModified("State");
            }
        }

        public Boolean IsRunning
        {
            get
            {
                return this.State == BackgroundWorkerState.running;
            }
        }

        public Boolean IsAlive
        {
            get
            {
                return ((this.State == BackgroundWorkerState.running) || (this.State == BackgroundWorkerState.suspended));
            }
        }

        public ITransferJobProgress TransferProgress
        {
            get
            {
                return m_jobProgress;
            }
        }

        public double Progress
        {
            get
            {
                // Percent is on a 0 to 100 scale, so 45 gives 0.45.
                return (((float)this.m_jobProgress.Percent) / 100.0f);
            }
        }

        public Exception Error
        {
            get;
            private set;
        }
        #endregion

        private TransferUtility CreateTransferUtility(AmazonS3TransferCredentials act)
        {
            // Each call builds a new client and utility from the current credentials. Resume calls
            // this on every start, and CleanUpResource disposes the result. Requests may take up
            // to 10 minutes and are retried up to 20 times.
            var config = new AmazonS3Config
            {
                RegionEndpoint = act.RegionEndPoint,
                Timeout = TimeSpan.FromMinutes(10),
                MaxErrorRetry = 20,
            };

            Amazon.Runtime.AWSCredentials credentials = null;

            // A session token selects temporary credentials; without one, the key pair alone is
            // used.
            if (act.AWSSessionToken != null)
            {
                credentials = new SessionAWSCredentials(act.AWSAccessKeyId, act.AWSSecretAccessKey, act.AWSSessionToken);
            }
            else
            {
                credentials = new Amazon.Runtime.BasicAWSCredentials(act.AWSAccessKeyId, act.AWSSecretAccessKey);
            }

            var client = new AmazonS3Client(credentials, config);

            var transferConfig = new TransferUtilityConfig();

            // NumConcurrentRequests is read only here, so changing it after Resume does not affect
            // a transfer already started.
            transferConfig.ConcurrentServiceRequests = NumConcurrentRequests;
            transferConfig.MinSizeBeforePartUpload = PACKET_SIZE;

            LogHelper.LogInfo(m_logger, string.Format("Transfer utility configuration: ConcurrentServiceRequests = {0}, MinSizeBeforePartUpload = {1}", 
                                                      transferConfig.ConcurrentServiceRequests, transferConfig.MinSizeBeforePartUpload));
            return new TransferUtility(client, transferConfig);
        }

        public Boolean CanResume
        {
            get
            {
                return true;
            }
        }

        public int MaxAttemptsOnNetworkFault { get; set; }

        public int WaitRetryTimeOut { get; set; }
        public IAggregatedObject Extension { get; set; }

        public void Resume()
        {
            // The token source is never replaced, so after Cancel every later Resume returns here
            // without error and without changing State.
            if (this.m_cancellationTokenSource.IsCancellationRequested)
            {
                LogHelper.LogInfo(m_logger, "AmazonS3DownloadJob : transfer has been cancelled");
                return;
            }

            // Resuming from suspended only sets State back to running and returns; no new download
            // is started.
            if (this.State == BackgroundWorkerState.suspended)
            {
                this.State = BackgroundWorkerState.running;
                return;
            }
            
            if (string.IsNullOrEmpty(Source))
            {
                var bgException = new BackgroundTransferException(BackgroundTransferExceptionCode.EmptySourceFile, State.ToString(),
                                                                  "AmazonS3DownloadJob.Resume");

                LogHelper.LogException(m_logger,bgException);
                throw bgException;
            }

            if (string.IsNullOrEmpty(CloudFileKey))
            {
                var bgException = new BackgroundTransferException(BackgroundTransferExceptionCode.TargetFileError, State.ToString(),
                                                                  "AmazonS3DownloadJob.Resume");

                LogHelper.LogException(m_logger, bgException);
                throw bgException;
            }

            // A cast, not a type test: credentials of another type throw InvalidCastException
            // here, while null reaches the check below and fails as InvalidCredentialsFormat.
            var s3_transfer_credentials = (AmazonS3TransferCredentials)this.Credentials;

            if (s3_transfer_credentials == null || string.IsNullOrEmpty(s3_transfer_credentials.AWSAccessKeyId)
                || string.IsNullOrEmpty(s3_transfer_credentials.AWSSecretAccessKey))
            {
                var bgException = new BackgroundTransferException(BackgroundTransferExceptionCode.InvalidCredentialsFormat, State.ToString(),
                                                                  "AmazonS3DownloadJob.Resume");

                this.m_logger.LogError(bgException);
                throw bgException;
            }


            // Suspended jobs have already returned above, so only readyToRun gets past this check;
            // onHold, running or finished jobs throw InvalidState.
            if (this.State != BackgroundWorkerState.readyToRun && this.State != BackgroundWorkerState.suspended)
            {
                var bgException = new BackgroundTransferException(BackgroundTransferExceptionCode.InvalidState, State.ToString(),
                                                                       "AmazonS3DownloadJob.Resume");

                this.m_logger.LogError(bgException);
                throw bgException;
            }

            // Subscribed once per run and removed in CleanUpResource, which also nulls the field,
            // so the next run subscribes again.
            if (this.m_networkInformation == null)
            {
                m_networkInformation = NetworkInformation.Instance;
                m_networkInformation.PropertyChanged += new PropertyChangedEventHandler(m_networkInformation_PropertyChanged);
            } 

            // fileInfo is captured by the continuation, which refreshes it to read the downloaded
            // length.
            var fileInfo = new FileInfo(Source);
            LogHelper.LogInfo(m_logger, string.Format("AmazonS3DownloadJob: preparing transfer for '{0}' (file size is {1} bytes)", Source, fileInfo.Exists ? fileInfo.Length : 0));
            this.m_transferUtility = this.CreateTransferUtility(s3_transfer_credentials);

            // The request and its progress handler are built once and kept until CleanUpResource
            // clears them, so the handler is never attached twice.
            if (this.m_downloadRequest == null)
            {
                this.m_downloadRequest = new TransferUtilityDownloadRequest
                {
                    BucketName = s3_transfer_credentials.BucketName,
                    Key = this.CloudFileKey,
                    FilePath = this.m_source,
                };

                m_downloadRequest.WriteObjectProgressEvent += new EventHandler<WriteObjectProgressArgs>(M_downloadRequest_WriteObjectProgressEvent);
            }

            // Bitrate counters restart on every run, so the first progress log comes after more
            // than 1,000,000 bytes of this run.
            m_transferredBytes = 0;
            m_startTime = DateTime.Now;
            m_progressTime = m_startTime;

            try
            {
                LogHelper.LogInfo(m_logger, string.Format("AmazonS3DownloadJob: Starting upload of {0} at time {1}",m_downloadRequest.FilePath,m_startTime));
                // The job is marked running before the call, which returns without waiting; the
                // outcome is handled in the continuation.
                this.State = BackgroundWorkerState.running;
                var task = m_transferUtility.DownloadAsync(m_downloadRequest, m_cancellationTokenSource.Token);

                // Please note that this delegate is executed in a different thread (Task VS Thread)
                task.ContinueWith((Task t) =>
                {
                    // The running state is set before the download starts, so even a fast finish
                    // leaves its final state here.
                    var duration = DateTime.Now - m_startTime;

                    // Exception is checked first. A cancelled task has no Exception, so it falls
                    // to the next branch. IsCompleted is true for any finished task, so the last
                    // branch takes the remaining, successful case.
                    if (task.Exception != null)
                    {
                        LogHelper.LogException(m_logger, 
                                                string.Format("AmazonS3DownloadJob: an error occured during download"),
                                                 task.Exception);
                        Error = task.Exception;
                        this.State = BackgroundWorkerState.aborted;
                        NotifyTransferJobFailed();
                    }
                    else if (task.IsCanceled)
                    {
                        LogHelper.LogWarning(m_logger, string.Format("AmazonS3DownloadJob: Download task has been canceled"));
                        // A cancelled download raises neither the failed nor the completed event;
                        // listeners see it only as a State change to canceled.
                        this.State = BackgroundWorkerState.canceled;
                    }
                    else if (task.IsCompleted)
                    {
                        // Rate is bits over seconds times 1000; for 2,000,000 bytes in 4 s that is
                        // 16,000,000 / 4000 = 4000 kbps. fileInfo is refreshed first, so this is the
                        // length of the downloaded file.
                        fileInfo.Refresh();
                        LogHelper.LogInfo(m_logger, string.Format(@"AmazonS3DownloadJob: Download task completed, transfer done in {0:f2} sec., {1} bytes ({2:f2} kbps)",
                                                               duration.TotalSeconds, fileInfo.Length,  (duration.TotalSeconds != 0) ? ((fileInfo.Length * 8) / (duration.TotalSeconds * 1000)) : 0));
                                                                     
                        this.State = BackgroundWorkerState.completed;
                        NotifyTransferJobCompleted();
                    }

                    // Runs for every outcome and releases the utility, request and network
                    // subscription, so nothing from this run is reused.
                    CleanUpResource();
                });
            }
            catch( Exception exception )
            {
                // Catches errors thrown while starting the download, before a task exists. State
                // is already running, so it moves straight to aborted, and the failed event fires
                // on the caller's thread.
                this.State = BackgroundWorkerState.aborted;
                Error = exception;
                NotifyTransferJobFailed();
            }
        }

        public void Suspend()
        {
            LogHelper.LogInfo(m_logger, "AmazonS3DownloadJob.Suspend");
            // Only State changes here; the download task and the token are left as they are.
            this.State = BackgroundWorkerState.suspended;
        }

        public void Cancel()
        {
            LogHelper.LogInfo(m_logger, "Cancel");
            // Only readyToRun, running or suspended jobs can be cancelled. The continuation turns
            // canceling into canceled once the task observes the token; a job cancelled before any
            // Resume has no task, so it stays canceling.
            if (this.State != BackgroundWorkerState.readyToRun 
                && this.State != BackgroundWorkerState.running 
                && this.State != BackgroundWorkerState.suspended )
            {
                var bgException = new BackgroundTransferException(BackgroundTransferExceptionCode.InvalidState, State.ToString(),
                                                                       "AmazonS3DownloadJob.Cancel");

                m_logger.LogError(bgException);
                throw bgException;
            }

            this.State = BackgroundWorkerState.canceling;
            m_cancellationTokenSource.Cancel();

        }

        public void Clear(Boolean nuke)
        {
            // Releases the same resources the continuation releases; State and Error are left as
            // they are.
            CleanUpResource();
        }
        #region Private methods

        private void NotifyTransferJobFailed()
        {
            if (this.BackgroundWorkFailed != null)
            {
                this.BackgroundWorkFailed(this);
            }
        }

        private void NotifyTransferJobCompleted()
        {
            if (this.BackgroundWorkCompleted != null)
            {
                this.BackgroundWorkCompleted(this);
            }
        }

        private void NotifyTransferJobModified(string propertyName)
        {
            if (this.BackgroundWorkModified != null)
            {
                this.BackgroundWorkModified(this, propertyName);
            }
        }

        private void M_downloadRequest_WriteObjectProgressEvent(object sender, WriteObjectProgressArgs e)
        {
            if (m_jobProgress != null)
            {
                // Both counts come from the library's callback, so the BytesTotal that Assign took
                // from an existing local file is replaced here by the object's size.
                m_jobProgress.BytesTransferred = (ulong)e.TransferredBytes;
                m_jobProgress.BytesTotal = (ulong)e.TotalBytes;
                m_jobProgress.Percent = e.PercentDone;

                // Every 1 MB transferred, we compute bitrate for transfer
                if (e.TransferredBytes - m_transferredBytes > 1000000)
                {
                    var currentTime = DateTime.Now;
                    var deltaTime = currentTime - m_progressTime;
                    var totalTime = currentTime - m_startTime;
                    // Rates use 1024 as the kilo divisor, unlike the 1000 in the completion log.
                    // 1,048,576 bytes over 2 seconds gives 8,388,608 / 2048 = 4096 Kbps. The total
                    // rate uses all bytes and all time since Resume.
                    m_bitrateKbitsPerSec = (deltaTime.TotalSeconds != 0) ? ((e.TransferredBytes - m_transferredBytes) * 8 / (deltaTime.TotalSeconds * 1024)) : 0d;
                    m_totalBitrateKbitsPerSec = (totalTime.TotalSeconds != 0) ? (e.TransferredBytes * 8 / (totalTime.TotalSeconds * 1024)) : 0d;
                    LogHelper.LogInfo(m_logger, string.Format("AmazonS3DownloadJob: transferred {0} of {1}, {2:f2} Kbps, total: {3:f2} Kbps",
                                                               e.TransferredBytes, e.TotalBytes, m_bitrateKbitsPerSec, m_totalBitrateKbitsPerSec));

                    m_transferredBytes = e.TransferredBytes;
                    m_progressTime = currentTime;
                }

                // Raised on every callback, not only when a bitrate is logged.
                NotifyTransferJobModified("Progress");
            }
        }

        /// <summary>
        /// While the network is down, this reschedules itself through m_lastActionDispatcher every
        /// 60 seconds, and calls Resume once the network is available.
        /// </summary>
        private void RetryWhenNetworkIsUnavailable()
        {
            if (m_networkInformation.IsNetworkAvailable)
            {
                LogHelper.LogInfo(m_logger, "Retry: Network is available, resuming transfer");
                Resume();
            }
            else
            {
                LogHelper.LogError(m_logger, "Retry: Network is not available, waiting 60 seconds...");
                m_lastActionDispatcher.TimedInvoke((long)TimeSpan.FromSeconds(60).TotalMilliseconds, () => RetryWhenNetworkIsUnavailable());
            }
            
        }

        void m_networkInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var available = m_networkInformation.IsNetworkAvailable;
            var reporterMessage = string.Format("NetworkInformation_PropertyChanged: Network is {0}", available ? "available" : "not available");
            LogHelper.LogInfo(m_logger, reporterMessage);
        }

        private void CleanUpResource()
        {
            if (m_networkInformation != null)
            {
                // Removing a new delegate works because delegate equality compares target and
                // method, so this detaches the handler added in Resume; the same holds for the
                // progress handler below.
                m_networkInformation.PropertyChanged -= new PropertyChangedEventHandler(m_networkInformation_PropertyChanged);
                m_networkInformation = null;
            }

            if (this.m_downloadRequest != null)
            {
                m_downloadRequest.WriteObjectProgressEvent -= new EventHandler<WriteObjectProgressArgs>(M_downloadRequest_WriteObjectProgressEvent);
                m_downloadRequest = null;
            }

            // Nulling the fields lets the next Resume build a fresh utility and request.
            if (this.m_transferUtility != null)
            {
                this.m_transferUtility.Dispose();
                this.m_transferUtility = null;
            }
        }
        #endregion
    }
}

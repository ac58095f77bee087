/*
 * Provides the shared base for cloud upload jobs, plus the progress and credential value types
 * they use. A job becomes Ready only once it has both a source, set through Assign, and
 * credentials, and whichever arrives second triggers the change. Assign is refused once the job
 * has moved past Ready. Progress is computed from a TransferJobProgress byte count. The
 * credentials type copies its fields from either of two upload context acknowledgments.
 */
using System;
using System.ServiceModel;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Publishing.BackgroundTransferService
{
    /// <summary>
    /// A BackgroundTransferJob wraps things relative to
    /// uploading a file to a cloud service. 
    /// Platform specific stuff like how to grab a file and open it
    /// is handle in platform specific files
    /// </summary>
    abstract class BackgroundTransferJob : BackgroundWorker, IBackgroundTransferJob
    {
        private const int skipFramesCount = 0;
        #region Members
        protected string m_source;
        protected string m_target;
        protected BackgroundTransferCredentials m_backgroundTransferCredential;
        protected TransferJobProgress m_jobProgress;
        #endregion
        /// <summary>
        /// Default for MaxAttemptsOnNetworkFault; callers may change the property after
        /// construction.
        /// </summary>
        private const int MAXNBR_OF_ATTEMPTS = 3;
        #region Construction
        /// <param name="logger">The logger used by the job</param>
        public BackgroundTransferJob(IComponentLogger logger)
        {
            Logger = logger;
            m_jobProgress = new TransferJobProgress();
            MaxAttemptsOnNetworkFault = MAXNBR_OF_ATTEMPTS;
            WaitRetryTimeOut = 10000; // 10s
        }

        /// <summary>
        /// Same defaults as the public constructor, but the session id goes to the base worker,
        /// tying the job to that session.
        /// </summary>
        internal BackgroundTransferJob(Guid sessionId, IComponentLogger logger)
            : base(sessionId)
        {
            Logger = logger;
            m_jobProgress = new TransferJobProgress();
            MaxAttemptsOnNetworkFault = MAXNBR_OF_ATTEMPTS;
            WaitRetryTimeOut = 10000; // 10s
        }
        #endregion

        #region IBackgroundTransferJob implementation
        /// Credentials and other information necessary to connect to cloud service
        public virtual IBackgroundTransferCredentials Credentials
        {
            get
            {
                return m_backgroundTransferCredential;
            }
            // Only BackgroundTransferCredentials, or null, are accepted; any other implementation
            // is logged and raises InvalidCredentialsFormat. Setting null clears the credentials
            // but leaves the state unchanged, so a Ready job stays Ready.
            set
            {
                if (value != null && !(value is BackgroundTransferCredentials))
                {
                    Exception ex = new BackgroundTransferException(BackgroundTransferExceptionCode.InvalidCredentialsFormat);
                    LogError(ex);
                    throw ex;
                }

                m_backgroundTransferCredential = value as BackgroundTransferCredentials;

                //See if we can start
                if (value != null && m_source != null)
                {
                    this.State = BackgroundWorkerState.Ready;
                }
            }
        }

        ///Publishing file(s)
        public virtual void Assign(string source, string target)
        {
            // Assigning is allowed only before the transfer starts: on a new job (NotReady), or
            // while Initialized or Ready.
            if (State != BackgroundWorkerState.NotReady && State != BackgroundWorkerState.Initialized && State != BackgroundWorkerState.Ready)
            {
                Exception ex = new BackgroundTransferException(BackgroundTransferExceptionCode.InvalidState, State.ToString(), "BackgroundTransferJob.Assign");
                LogError(ex);
                throw ex;
            }

            // Both paths must be non-empty. This check comes after the state check, so a job past
            // Ready reports InvalidState even when the arguments are bad.
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(target))
            {
                ArgumentNullException ex = new ArgumentNullException("BackgroundTransferJob.Assign");
                LogError(ex);
                throw ex;
            }

            m_source = source;
            m_target = target;

            // Mirrors the Credentials setter, so the job reaches Ready whichever order source and
            // credentials arrive in.
            if (Credentials != null)
            {
                this.State = BackgroundWorkerState.Ready;
            }
        }

        /// <summary>
        /// Source of the job
        /// </summary>
        public virtual string Source
        {
            get
            {
                return m_source;
            }
        }

        /// <summary>
        /// Target of the job
        /// </summary>
        public virtual string Target
        {
            get
            {
                return m_target;
            }
            protected set
            {
                m_target = value;
            }
        }

        /// <summary>
        /// The amout of the transfer (byte count transferred / byte count total)
        /// </summary>
        public virtual ITransferJobProgress TransferProgress
        {
            get
            {
                return m_jobProgress;
            }
        }

        /// <summary>
        /// Progress value between 0 and 1 describing the progress in the file transfer.
        /// </summary>
        public override double Progress
        {
            get
            {
                // Percent is a whole number, so Progress moves in steps of 0.01; for example, 512
                // of 2048 bytes gives Percent 25 and Progress 0.25.
                return ((float)m_jobProgress.Percent) / 100;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The logger used by the job
        /// </summary>
        public virtual IComponentLogger Logger { get; private set; }
        public int MaxAttemptsOnNetworkFault { get; set; }
        #endregion

        #region Logging
        protected override void LogError(Exception ex)
        {
            LogHelper.LogException(Logger, ex);
        }

        protected override void LogError(string msg, Exception ex)
        {
            LogHelper.LogException(Logger, msg, ex);
        }

        protected override void LogError(string msg)
        {
            LogHelper.LogError(Logger, msg);
        }

        protected override void LogWarning(string msg)
        {
            LogHelper.LogWarning(Logger, msg);
        }

        protected override void LogInfo(string msg)
        {
            LogHelper.LogInfo(Logger, msg);
        }
        protected override void LogVerbose(string msg)
        {
            LogHelper.LogVerbose(Logger, msg);
        }
        #endregion
    }

    /// <summary>
    /// Implementation of ITransferJobProgress
    /// </summary>
    class TransferJobProgress : ITransferJobProgress
    {
        public TransferJobProgress(ulong bytesTransferred, ulong bytesTotal)
        {
            BytesTransferred = bytesTransferred;
            BytesTotal = bytesTotal;
        }

        public TransferJobProgress()
            : this(0, 0)
        {
        }

        #region ITransferJobProgress implementation
        public ulong BytesTransferred
        {
            get;
            internal set;
        }

        public ulong BytesTotal
        {
            get;
            internal set;
        }

        public int Percent
        {
            get
            {
                // A zero total, as in a new TransferJobProgress, reports 0 instead of dividing by
                // zero. The integer division truncates, so 1 of 3 bytes gives 33.
                if (BytesTotal == 0)
                {
                    return 0;
                }

                return (int)(BytesTransferred * 100 / BytesTotal);
            }
        }
        #endregion
    }

    class BackgroundTransferCredentials : IBackgroundTransferCredentials
    {
        /// <summary>
        /// Built from a media server acknowledgment; HostAddress is not set here and stays null.
        /// </summary>
        public BackgroundTransferCredentials(Renmevik.MediaServerUploadService.Core.UploadContextAck uploadContextAck)
        {
            SecurityToken = uploadContextAck.SessionSecurityToken;
            ValidatedRootFolder = uploadContextAck.ValidatedRootFolder;
            SymetricEncryptionKey = uploadContextAck.SymetricEncryptionKey;
        }

        /// <summary>
        /// Built from the web service acknowledgment, which also supplies the host address.
        /// </summary>
        public BackgroundTransferCredentials(Renmevik.Library.Web.CBSUploadContextAck uploadContextAck)
        {
            SecurityToken = uploadContextAck.SessionSecurityToken;
            ValidatedRootFolder = uploadContextAck.ValidatedRootFolder;
            SymetricEncryptionKey = uploadContextAck.SymetricEncryptionKey;
            HostAddress = uploadContextAck.MediaServerAddress;
        }

        #region IBackgroundTransferCredentials implementation
        public Guid SecurityToken
        {
            get;
            private set;
        }

        public string ValidatedRootFolder
        {
            get;
            private set;
        }

        public byte[] SymetricEncryptionKey
        {
            get;
            private set;
        }

        public string HostAddress
        {
            get;
            private set;
        }

        public System.Net.NetworkCredential NetworkCredentials
        {
            // Always null; this credentials type carries a token, a root folder and a key, not a
            // network login.
            get { return null; }
        }
        #endregion
    }
}

/*
 * Provides the single shared manager that creates download jobs, registers them in the base-class
 * job table under m_transferJobLock, and gives them stored session credentials. It also owns the
 * task factory that jobs use for their HEAD size queries. IsNetworkException is the classifier
 * BackgroundDownloadJob uses to choose between retrying and giving up.
 */
using System;
using System.Threading.Tasks;


namespace Renmevik.Publishing.BackgroundTransferService
{
    using Renmevik.Common;
    using System.Net;

    public class BackgroundDownloadManager : BackgroundTransferJobManager, IBackgroundDownloadManager
    {
        private static IBackgroundDownloadManager m_singleton;
        private TaskFactory m_nonConcurrentTaskFactory;

        private BackgroundDownloadManager()
        {
        }

        /// <summary>
        /// The comparison ignores case: both HTTPS and http return true, and any other scheme
        /// returns false.
        /// </summary>
        public bool SupportsScheme(string scheme)
        {
            return scheme.ToLower() == "http" || scheme.ToLower() == "https";
        }

        /// <summary>
        /// The factory is created on first access and reused, and its scheduler runs at most three
        /// tasks at a time for all callers that share it.
        /// </summary>
        public TaskFactory NonConcurrentTaskFactory
        {
            get
            {
                const int maxNbrOfConcurrentTask = 3;
                if (m_nonConcurrentTaskFactory == null)
                {
                    var lcts = new LimitedConcurrencyLevelTaskScheduler(maxNbrOfConcurrentTask);
                    m_nonConcurrentTaskFactory = new TaskFactory(lcts);
                }
                return m_nonConcurrentTaskFactory;
            }
        }

        public override IBackgroundTransferJob CreateJob()
        {
            lock (m_transferJobLock)
            {
                IBackgroundTransferJob job = new BackgroundDownloadJob(m_logger);
                m_backgroundTransferJobs.Add(job.Id, job);

                return job;
            }
        }

        /// <summary>
        /// Works like CreateJob, but also copies the credentials stored for the session onto the
        /// job. If the session has none stored, the job's credentials are left unset.
        /// </summary>
        public override IBackgroundTransferJob CreateJobInSession(Guid sessionId)
        {
            lock (m_transferJobLock)
            {
                IBackgroundTransferJob job = new BackgroundDownloadJob(sessionId, m_logger);
                m_backgroundTransferJobs.Add(job.Id, job);

                if (m_sessionsCredentials.ContainsKey(sessionId))
                {
                    job.Credentials = m_sessionsCredentials[sessionId];
                }

                return job;
            }
        }

        public static IBackgroundDownloadManager Instance
        {
            // Created on first access. Because the constructor is private, this property is the
            // only way to get a manager.
            get { if (m_singleton == null) m_singleton = new BackgroundDownloadManager(); return m_singleton; }
        }

        /// <summary>
        /// True means the caller should retry. WCF FaultException derives from
        /// CommunicationException, so faults count as network errors, except those whose message
        /// parses as the code checked below. ActionNotSupportedException is excluded first because
        /// it is also a CommunicationException.
        /// </summary>
        public static bool IsNetworkException(Exception exception)
        {
            if (exception is System.ServiceModel.FaultException)
            {
                int callErrorCode = -1;
                if (int.TryParse(((System.ServiceModel.FaultException)exception).Message, out callErrorCode))
                {
                    if (callErrorCode == 31) // Session broken. Stop to retry. On client side must watch for security token call error.
                    {
                        return false;
                    }
                }
            }

            bool result = (
                !(exception is System.ServiceModel.ActionNotSupportedException) &&
                (exception is System.ServiceModel.EndpointNotFoundException ||
                exception is System.ServiceModel.CommunicationException ||
                exception is WebException ||
                exception is System.IO.IOException ||
                exception is System.TimeoutException)
                );

            return result;
        }
    }
}

using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// A contractor whose sub-jobs are the transfer jobs of one session of a transfer manager: the
	/// derived class queues them (QueueTransferJobs), they run one after the other, then the
	/// derived class points the document at the transferred files (RemapMediaPaths).
	/// </summary>
	public abstract class BackgroundTransferJobContractor : BackgroundWorkerContractor, IPublishingJob, IPublishingJobProgressAdvanced
	{
		protected IBackgroundTransferManager m_backgroundTransferManager;
		protected Guid m_transferJobSessionId = Guid.NewGuid();

		public BackgroundTransferJobContractor(IBackgroundTransferManager backgroundTransferManager)
		{
			m_backgroundTransferManager = backgroundTransferManager;
		}

		#region IPublishingJob Members
		public virtual bool RequiresNetwork
		{
			get { return true; }
		}

		public virtual bool IsEndOfChain { get; set; }

		public virtual IComponentLogger Logger { get; set; }
		#endregion

		#region IPublishingJobProgressAdvanced Members
		public JobProgress JobProgress
		{
			get
			{
				ITransferJobProgress sessionProgress = m_backgroundTransferManager.GetJobsInSession(m_transferJobSessionId).SessionProgress;
				return new JobProgress()
				{
					BytesTotal = sessionProgress.BytesTotal,
					BytesTransferred = sessionProgress.BytesTransferred,
					Percent = sessionProgress.Percent
				};
			}
		}
		#endregion

		/// <summary>
		/// Creates the transfer jobs of the session and registers them as sub-contractors.
		/// </summary>
		protected abstract void QueueTransferJobs();

		/// <summary>
		/// Points the media references at the transferred files, once every transfer has completed.
		/// </summary>
		protected abstract void RemapMediaPaths();

		protected override void BookSubContractors()
		{
			QueueTransferJobs();
		}

		protected override void DoWorkInternal()
		{
			base.DoWorkInternal();
			CheckUserRequest();
			RemapMediaPaths();
		}

		/// <summary>
		/// Makes every job of the session a sub-contractor of this job.
		/// </summary>
		protected void RegisterToJobsInSession(Guid sessionId)
		{
			foreach (IBackgroundTransferJob job in m_backgroundTransferManager.GetJobsInSession(sessionId))
			{
				AddSubContractor(job);
			}
		}

		/// <summary>
		/// Drops the session's jobs from the transfer manager.
		/// </summary>
		protected void RemoveTransferJobs()
		{
			m_backgroundTransferManager.RemoveJobsOfSession(m_transferJobSessionId);
		}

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
}

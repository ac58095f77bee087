/*
 * Turns a publishing job into an IPresenterItemJobStatus. The Job setter moves the
 * BackgroundWorkModified subscription from the old job to the new one. Each getter reads the
 * current job live and gives 0, null or Undefined when there is none. Progress and State changes
 * from the job are passed on as property changes.
 */
using System;

using Renmevik.Common;
using Renmevik.Library.Publishing;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.RemotePresenter
{
	/// <summary>
	/// The status a remote match shows while its document-update job works on it: the job's
	/// progress, error and state; the job updates the remote document.
	/// </summary>
	public class PublishingJobStatus : BindableObject, IPresenterItemJobStatus
	{
		private IPublishingJob m_job;

		public IPublishingJob Job
		{
			get { return m_job; }
			set
			{
				// Setting the same job again returns before unsubscribing, so its handler is
				// neither removed nor added twice and nothing is raised.
				if (m_job == value)
					return;
				// Detaching the old job keeps its later events from raising changes on this
				// status.
				if (m_job != null)
					m_job.BackgroundWorkModified -= OnJobModified;
				m_job = value;
				if (m_job != null)
					m_job.BackgroundWorkModified += OnJobModified;
				// An empty name reports every property changed, since all getters depend on the
				// job.
				RaisePropertyChanged(string.Empty);
			}
		}

		public double Progress
		{
			get { return m_job != null ? m_job.Progress : 0.0; }
		}

		public Exception Error
		{
			get { return m_job != null ? m_job.Error : null; }
		}

		public PresenterItemJobType JobType
		{
			get { return m_job != null ? PresenterItemJobType.SynchronizationRemoteUpdate : PresenterItemJobType.Undefined; }
		}

		public PresenterItemJobState State
		{
			get
			{
				if (m_job == null)
					return PresenterItemJobState.Undefined;
				// Resuming and Cancelling count as Running, and Suspending counts as Paused, so
				// the status shows the state being entered or left.
				switch (m_job.State)
				{
					case BackgroundWorkerState.Pending: return PresenterItemJobState.Pending;
					case BackgroundWorkerState.Resuming:
					case BackgroundWorkerState.Running:
					case BackgroundWorkerState.Cancelling: return PresenterItemJobState.Running;
					case BackgroundWorkerState.Suspending:
					case BackgroundWorkerState.Suspended: return PresenterItemJobState.Paused;
					case BackgroundWorkerState.Cancelled: return PresenterItemJobState.Cancelled;
					case BackgroundWorkerState.Completed: return PresenterItemJobState.Completed;
					case BackgroundWorkerState.Error: return PresenterItemJobState.Error;
					default: return PresenterItemJobState.Undefined;
				}
			}
		}

		private void OnJobModified(IBackgroundWorker job, string propertyName)
		{
			// Only Progress and State are passed on, and other names are ignored. A State change
			// also raises Error, so bindings re-read Error whenever the state moves.
			if (propertyName == "Progress" || propertyName == "State")
				RaisePropertyChanged(propertyName);
			if (propertyName == "State")
				RaisePropertyChanged("Error");
		}
	}
}

/*
 * Shows a synchronisation job's status to a presenter item. The Job setter moves the
 * BackgroundWorkModified subscription from the old job to the new one and announces a change of
 * every property. Each getter reads the job live and maps its job type and worker state onto the
 * presenter enums. With no job, the getters give 0, null and Undefined. OnJobModified forwards
 * only Progress and State changes.
 */
using System;

using Renmevik.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Library.Synchronization
{
	/// <summary>
	/// The status a presenter item shows while a synchronisation job works on it: the job's
	/// progress, error and state, and the kind of job.
	/// </summary>
	public class SynchronizationJobStatus : BindableObject, IPresenterItemJobStatus
	{
		private ISynchronizationJob m_job;

		public ISynchronizationJob Job
		{
			get { return m_job; }
			set
			{
				// Setting the same job again does nothing, so its handler is never added twice.
				if (m_job == value)
					return;
				if (m_job != null)
					m_job.BackgroundWorkModified -= OnJobModified;
				m_job = value;
				if (m_job != null)
					m_job.BackgroundWorkModified += OnJobModified;
				// An empty property name tells bindings that every property may have changed.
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
			get
			{
				if (m_job == null)
					return PresenterItemJobType.Undefined;
				// For example, RemoteDocumentToUpdate maps to SynchronizationRemoteUpdate; any
				// type not listed maps to Undefined.
				switch (m_job.JobType)
				{
					case SynchronizationJobType.LocalDocumentToCreate: return PresenterItemJobType.SynchronizationLocalCreate;
					case SynchronizationJobType.LocalDocumentToUpdate: return PresenterItemJobType.SynchronizationLocalUpdate;
					case SynchronizationJobType.LocalDocumentToDelete: return PresenterItemJobType.SynchronizationLocalDelete;
					case SynchronizationJobType.RemoteDocumentToCreate: return PresenterItemJobType.SynchronizationRemoteCreate;
					case SynchronizationJobType.RemoteDocumentToUpdate: return PresenterItemJobType.SynchronizationRemoteUpdate;
					case SynchronizationJobType.RemoteDocumentToDelete: return PresenterItemJobType.SynchronizationRemoteDelete;
					default: return PresenterItemJobType.Undefined;
				}
			}
		}

		public PresenterItemJobState State
		{
			get
			{
				if (m_job == null)
					return PresenterItemJobState.Undefined;
				switch (m_job.State)
				{
					case BackgroundWorkerState.Pending: return PresenterItemJobState.Pending;
					// The passing states map to their nearest steady one: Resuming and Cancelling
					// show as Running, Suspending as Paused.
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
			// Other property names are dropped here.
			if (propertyName == "Progress" || propertyName == "State")
				RaisePropertyChanged(propertyName);
			// Error has no notice of its own, so it is re-read on every State change.
			if (propertyName == "State")
				RaisePropertyChanged("Error");
		}
	}
}

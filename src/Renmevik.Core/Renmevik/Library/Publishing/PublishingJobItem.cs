using System;

using Renmevik.Common;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// A queued publishing job as the scheduler's list shows it: its name, state, progress and error are
	/// those of its publisher, and change with it (Reschedule gives the item a new publisher).
	/// </summary>
	public class PublishingJobItem : BindableObject
	{
		private IDocumentPublisher m_publisherJob;

		public IDocumentPublisher PublisherJob
		{
			get { return m_publisherJob; }
			set
			{
				if (m_publisherJob == value)
					return;

				if (m_publisherJob != null)
					m_publisherJob.BackgroundWorkModified -= OnPublisherJobModified;

				m_publisherJob = value;

				if (m_publisherJob != null)
					m_publisherJob.BackgroundWorkModified += OnPublisherJobModified;

				// Every property of the item follows the new publisher
				RaisePropertyChanged(string.Empty);
			}
		}

		public Guid Id
		{
			get { return m_publisherJob != null ? m_publisherJob.Id : Guid.Empty; }
		}

		public string Name
		{
			get { return m_publisherJob != null ? m_publisherJob.Name : null; }
		}

		public BackgroundWorkerState State
		{
			get { return m_publisherJob != null ? m_publisherJob.State : BackgroundWorkerState.NotReady; }
		}

		public double Progress
		{
			get { return m_publisherJob != null ? m_publisherJob.Progress : 0.0; }
		}

		public Exception Error
		{
			get { return m_publisherJob != null ? m_publisherJob.Error : null; }
		}

		private void OnPublisherJobModified(IBackgroundWorker job, string propertyName)
		{
			if (propertyName == "Name" || propertyName == "State" || propertyName == "Progress")
				RaisePropertyChanged(propertyName);
		}
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.Library.Publishing
{
	// PublishingJobCompletedHandler and PublishingJobFailedHandler: IDocumentPublisherEvents.cs (the
	// form the scheduler raises, with the document publisher).

	/// <summary>
	/// This interface defines a mechanism that starts and queues a set
	/// of publishing jobs and reports 
	/// which job state.
	/// <para>The object notifies of any changes in job completion/failure</para> 
	/// <para>Publishing jobs are executed sequentially </para>
	/// <para>Extends System.ComponentModel.INotifyPropertyChanged</para>
	/// </summary>
	public interface IDocumentPublisherScheduler : INotifyPropertyChanged
	{
		/// <summary>
		/// Triggers an event handler when a publishing job is completed
		/// </summary>
		event PublishingJobCompletedHandler PublishingJobCompleted;

		/// <summary>
		/// Triggers an event handler when a publishing job fails
		/// </summary>
		event PublishingJobFailedHandler PublishingJobFailed;

		/// <summary>
		/// Get the scheduler state (inactive, active)
		/// </summary>
		SchedulerState State { get; }

		/// <summary>
		/// Returns an IReadOnlyList of all current publishingJobs
		/// <para> The list is read-only</para>
		/// </summary>
		IReadOnlyList<PublishingJobItem> PublishingJobs { get; }

		/// <summary>
		/// Schedules a new PublishingJob for publishing JobItem's document onto RenmevikLibrary
		/// </summary>
		/// <param name="document">Document to publish</param>
		/// <param name="collectionId">ID of receiving Collection</param>
		/// <param name="channelId">ID of receiving Channel</param>
		/// <returns>An ID (Guid) for the scheduled publishing request</returns>
		/// <exception cref="System.InvalidOperationException">Parameters are null or invalid</exception>
		Guid SchedulePublishingFor(Document document, long collectionId, long channelId);

		/// <summary>
		/// Re-schedules an existing PublishingJobsItem after failure to upload
		/// </summary>
		/// <param name="jobItem">The JobItem to re-schedule</param>
		/// <exception cref="System.ArgumentException">Argument is not in the PublishingJobs list</exception>
		void Reschedule(PublishingJobItem jobItem);

		/// <summary>
		/// Reset the state of the queue (clear current upload jobs)
		/// </summary>
		void Clear();
	}
}

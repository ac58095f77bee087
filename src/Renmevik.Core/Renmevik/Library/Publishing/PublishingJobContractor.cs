/*
 * Runs a list of sub-jobs one after another as a single background job, combining their progress
 * and passing suspend, cancel and failure between parent and children. PrepareWork calls
 * BookSubContractors, which derived classes implement to fill the list through AddSubContractor.
 * DoWorkInternal then repeatedly starts the first sub-job that is not COMPLETED and waits in
 * WaitAsyncCallResponse until OnSubcontractedJobCompleted acknowledges it. m_subcontractors also
 * serves as the lock for list access, since progress getters, event handlers and the worker loop
 * all touch it.
 */
using System;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Library.Publishing
{
	public abstract class PublishingJobContractor : PublishingJobImp, IPublishingJobProgressAdvanced, IPublishingJobContractor
	{
		#region Protected Attributes
		protected IPublishingJob m_currentSubcontractor;
		protected List<IPublishingJob> m_subcontractors;
		#endregion

		#region Protected Methods
		protected abstract void BookSubContractors();
		#endregion

		#region Constructor / Destructor
		public PublishingJobContractor()
		{
			m_subcontractors = new List<IPublishingJob>();
		}
		#endregion

		#region IPublishingJobContractor Members
		public override IComponentLogger Logger
		{
			set {
				// The logger is pushed to subcontractors already booked, and AddSubContractor
				// hands it to those added later.
				base.Logger = value;
				lock (m_subcontractors) {
					foreach (IPublishingJob job in m_subcontractors) {
						job.Logger = Logger;
					}
				}
			}
		}
		#endregion

		#region IBackgroundWorker members
		public override double Progress
		{
			get
			{
				// check state
				if (State == BackgroundWorkerState.IDLE) { return 0; }
				else if(State == BackgroundWorkerState.COMPLETED) { return 1; }
				// check subcontractors
				if (m_subcontractors.Count == 0) { return 0; }
				// check current job
				if (CurrentSubContractor == null) { return 0; }
				// Progress is weighted by WorkLoad: completed jobs count fully, the current job
				// counts by its own fraction and the rest count nothing. With workloads 2, 3 and
				// 5, the first completed and the second at 0.5, this gives (2 + 1.5) / 10 = 0.35.
				// A zero workload total reports 1.
				float total = 0;
				float progress = 0;
				// loop on subcontractors
				lock (m_subcontractors) {
					foreach (IPublishingJob job in m_subcontractors) {
						total += job.WorkLoad;
						if (job.State == BackgroundWorkerState.COMPLETED) {
							progress += job.WorkLoad;
						}
						else if (job == CurrentSubContractor) {
							progress += (float)job.Progress * job.WorkLoad;
						}
					}
				}
				if (total == 0) { return 1; }
				return progress / total;
			}
		}
		#endregion

		#region IPublishingJobProgressAdvanced Members
		public JobProgress JobProgress
		{
			get
			{
				JobProgress jp = new JobProgress();
				// loop on subcontractors
				lock (m_subcontractors) {
					foreach (IPublishingJob job in m_subcontractors) {
						if (job is IPublishingJobProgressAdvanced) {
							JobProgress subJobProgress = (job as IPublishingJobProgressAdvanced).JobProgress;
							jp.BytesTotal += subJobProgress.BytesTotal;
							jp.BytesTransferred += subJobProgress.BytesTransferred;
						}
					}
				}
				// update percent
				if (jp.BytesTotal != 0) {
					// Percent is only computed when some bytes are expected, and the cast
					// truncates, so 1 of 3 bytes gives 33.
					jp.Percent = (int)((double)jp.BytesTransferred / (double)jp.BytesTotal * 100);
				}

				return jp;
			}
		}
		#endregion

		#region IPublishingJobContractor Members
		public int NbrOfContractors
		{
			get
			{
				lock (m_subcontractors) {
					return m_subcontractors != null ? m_subcontractors.Count : 0;
				}
			}
		}

		public int CurrentContractor
		{
			get
			{
				// check subcontractors
				if (m_currentSubcontractor == null)
				{
					return 0;
				}
				// check subcontractors
				if (m_subcontractors == null || m_subcontractors.Count == 0)
				{
					return 0;
				}
				lock (m_subcontractors) {
					// The index is zero-based, so 0 is returned both for the first subcontractor
					// and when there is none. FindIndex yields -1 if the current job is not in the
					// list.
					return m_subcontractors.FindIndex(
						delegate(IPublishingJob x) {
							return x == m_currentSubcontractor;
						}
					);
				}
			}
		}

		public double CurrentContractorProgress
		{
			get
			{
				if (m_currentSubcontractor == null)
					return 0;
				else
					return m_currentSubcontractor.Progress;
			}
		}
		#endregion

		#region IBackgroundWorker Members
		public override void Resume()
		{
			// Only a current subcontractor that is suspended or suspending is resumed here.
			base.Resume();
			// check if resuming current job
			if (CurrentSubContractor != null && 
				(CurrentSubContractor.State == BackgroundWorkerState.SUSPENDED || CurrentSubContractor.State == BackgroundWorkerState.SUSPENDING))
			{
				CurrentSubContractor.Resume();
			}
		}
		public override void Suspend()
		{
			LogInfo(String.Format("{0}: Suspend ({1})", GetType(), Id));
			// check if thread running
			if (m_workerThread == null || m_workerThread.IsAlive == false)
			{
				// With no live worker thread there is nothing to pause, so the state is set
				// directly.
				State = BackgroundWorkerState.SUSPENDED;
				return;
			}

			// change status
			State = BackgroundWorkerState.SUSPENDING;
			// A running subcontractor is asked to suspend, and otherwise the worker is signalled
			// through the resume and suspend events. A sub-job that reaches SUSPENDED calls back
			// into Suspend through OnSubcontractedJobModified.
			if (CurrentSubContractor != null && CurrentSubContractor.IsRunning)
				CurrentSubContractor.Suspend();
			else
			{
				m_resumeEvent.Reset();
				m_suspendEvent.Set();
			}
		}

		public override void Cancel()
		{
			LogInfo(String.Format("{0}: Cancel ({1})", GetType(), Id));
			// check if thread running
			if (m_workerThread == null || m_workerThread.IsAlive == false)
			{
				// Without a live worker thread the job is marked CANCELLED, and pending work is
				// discarded at once through Clear(true).
				State = BackgroundWorkerState.CANCELLED;
				// cancel pending jobs
				Clear(true);
				return;
			}

			// change status
			State = BackgroundWorkerState.CANCELLING;
			if (CurrentSubContractor != null && CurrentSubContractor.IsAlive)
				CurrentSubContractor.Cancel();
			else
				m_cancelEvent.Set();
		}

		#endregion

		#region IPublishingJob Members
		override protected void DoWorkInternal()
		{
			while (StartNextJob())
			{
				// Each pass waits until the started sub-job's completion is acknowledged, then
				// acts on any pending suspend or cancel request before starting the next job.
				WaitAsyncCallResponse(true);
				CheckUserRequest();
			}
		}
		
		#endregion

		#region Virtual Methods
		override protected void PrepareWork()
		{
			// Call base class implementation 
			base.PrepareWork();

			// Load all subcontractors
			BookSubContractors();
		}

		public override void Clear(bool nuke)
		{
			base.Clear(nuke);
			// release subcontractors
			lock (m_subcontractors) {
				foreach (IPublishingJob job in m_subcontractors) {
					job.Clear(nuke);
				}
			}
			ReleaseSubContractors();
		}

		override protected void CheckUserRequest()
		{
			// check events
			if (State == BackgroundWorkerState.SUSPENDING)
				Suspend();
			else if (State == BackgroundWorkerState.CANCELLING)
				Cancel();
			// call base class implementation
			base.CheckUserRequest();
		}
		#endregion

		#region Protected Methods 
		protected IPublishingJob CurrentSubContractor
		{
			get { return m_currentSubcontractor; }
			// Setting the same job again does nothing, while a new one triggers a Progress
			// notification and takes on its Description.
			set
			{
				// check value
				if (m_currentSubcontractor == value)
					return;

				// change value
				m_currentSubcontractor = value;

				// notify changes
				NotifyBackgroundWorkModified("Progress");
				Description = m_currentSubcontractor.Description;
			}
		}

		virtual protected void ReleaseSubContractors()
		{
			lock (m_subcontractors) {
				foreach (IPublishingJob job in m_subcontractors) {
					job.BackgroundWorkCompleted -= OnSubcontractedJobCompleted;
					job.BackgroundWorkFailed -= OnSubcontractedJobFailed;
					job.BackgroundWorkModified -= OnSubcontractedJobModified;
					job.Logger = null;
				}
				m_subcontractors.Clear();
			}
		}

		protected void AddSubContractor(IPublishingJob job)
		{
			// Handlers are attached before the job joins the list, so its events are observed from
			// the moment it can be started.
			job.BackgroundWorkCompleted += OnSubcontractedJobCompleted;
			job.BackgroundWorkFailed += OnSubcontractedJobFailed;
			job.BackgroundWorkModified += OnSubcontractedJobModified;
			job.Logger = Logger;
			lock (m_subcontractors) {
				m_subcontractors.Add(job);
			}
		}

		protected void RemoveSubContractor(IPublishingJob job)
		{
			job.BackgroundWorkCompleted -= OnSubcontractedJobCompleted;
			job.BackgroundWorkFailed -= OnSubcontractedJobFailed;
			job.BackgroundWorkModified -= OnSubcontractedJobModified;
			job.Logger = null;
			lock (m_subcontractors) {
				m_subcontractors.Remove(job);
			}
		}

		virtual protected bool StartNextJob()
		{
			lock (m_subcontractors) {
				foreach (IPublishingJob job in m_subcontractors) {
					if (job.State != BackgroundWorkerState.COMPLETED) {
						// Start job
						CurrentSubContractor = job;
						// The async response is reset before Resume, so an acknowledgement from a
						// job that completes quickly is not wiped by a later reset. List order is
						// execution order, and completed jobs are skipped.
						ResetAsyncCallResponse();
						job.Resume();
						// Update internal state
						State = BackgroundWorkerState.RUNNING;
						return true;
					}
				}
			}
			return false;
		}

		virtual protected void OnSubcontractedJobModified(IBackgroundWorker job, String propertyName)
		{
			// track state
			if (propertyName == "State")
			{
				// A sub-job that cancels or suspends pulls the contractor along with it, and a
				// RESUMING contractor becomes RUNNING once its sub-job runs again.
				if (job.State == BackgroundWorkerState.CANCELLED)
					Cancel();
				else if (job.State == BackgroundWorkerState.SUSPENDED)
					Suspend();
				else if (job.State == BackgroundWorkerState.RUNNING && State == BackgroundWorkerState.RESUMING)
					State = BackgroundWorkerState.RUNNING;
			}
			// track progress
			else if (propertyName == "Progress")
			{
				NotifyBackgroundWorkModified("Progress");
			}
			// track description
			else if (propertyName == "Description")
			{
				Description = job.Description;
			}
		}

		virtual protected void OnSubcontractedJobFailed(IBackgroundWorker job)
		{
			// The sub-job's error is copied up before cancelling, so the contractor reports why it
			// stopped.
			Error = job.Error;
			Cancel();
		}

		virtual protected void OnSubcontractedJobCompleted(IBackgroundWorker job)
		{
			// Acknowledging releases WaitAsyncCallResponse in DoWorkInternal, so the loop can go
			// on to the next sub-job.
			AcknowledgeAsyncCallResponse();
		}



		#endregion
	}
}

using System;
using System.Collections.Generic;

namespace Renmevik.Common
{
    /// <summary>
    /// A BackgroundWorkerContractor is a specialized BackgroundWorker which is generally composed
    /// (not always possible) of other BackgroundWorkers. This class provides the bulk of the workflow
    /// implementation, which first books the sub contractors, releases the subcontractors and provides
    /// managing functions for all of these. 
    /// </summary>
    public abstract class BackgroundWorkerContractor : BackgroundWorker, IBackgroundWorkerContractor
    {
        /// <summary>
        /// Set by StartNextJob to the first subcontractor that has not completed.
        /// </summary>
        protected IBackgroundWorker m_currentSubcontractor;

        protected List<IBackgroundWorker> m_subcontractors;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BackgroundWorkerContractor()
            : base()
        {
            m_subcontractors = new List<IBackgroundWorker>();
        }

        /// <summary>
        /// Returns the progress of this work contractor based on what fraction of the total 
        /// work load has been completed. For example, if a contractor has 3 subcontractors all equal
        /// in work load, then when subcontractor 1 is 40% finished, this value will be (0.4 / 3) or 0.133.
        /// </summary>
        public override double Progress
        {
            get
            {
                // Pending and Completed give fixed values whatever the subcontractors report.
                if (State == BackgroundWorkerState.Pending)
                    return 0;

                if (State == BackgroundWorkerState.Completed)
                    return 1;

                if (m_subcontractors.Count == 0)
                    return 0;

                if (CurrentSubContractor == null)
                    return 0;

                float totalWorkLoad = 0;
                float completedWorkLoad = 0;

                // Example with workloads 1, 1 and 2, the first Completed and the current one at
                // 0.5: (1 + 0.5) / 4 = 0.375.
                foreach (IBackgroundWorker bgWorker in m_subcontractors)
                {
                    totalWorkLoad += bgWorker.WorkLoad;
                    if (bgWorker.State == BackgroundWorkerState.Completed)
                        completedWorkLoad += bgWorker.WorkLoad;
                    else if (bgWorker == CurrentSubContractor)
                        completedWorkLoad += (float)bgWorker.Progress * bgWorker.WorkLoad;
                }

                // With all workloads zero there is nothing left to weigh, so progress counts as
                // complete instead of dividing by zero.
                if (totalWorkLoad == 0)
                    return 1;

                return completedWorkLoad / totalWorkLoad;
            }
        }

        /// <summary>
        /// Provides a handle to the currently active subcontractor. All properties that apply to the
        /// contractor that can be affected by the subcontractors can be accessed through this class.
        /// </summary>
        protected IBackgroundWorker CurrentSubContractor
        {
            get
            {
                return m_currentSubcontractor;
            }

            set
            {
                if (m_currentSubcontractor == value)
                    return;

                m_currentSubcontractor = value;
                // The value is used to read Name, so it must not be null.
                NotifyBackgroundWorkModified("Progress");
                Name = m_currentSubcontractor.Name;
            }
        }

        /// <summary>
        /// Gets the number of internal subcontractors that have been booked
        /// </summary>
        public int NbrOfContractors
        {
            get
            {
                if (m_subcontractors == null)
                    return 0;

                return m_subcontractors.Count;
            }
        }

        /// <summary>
        /// Gets the current processed contractor
        /// </summary>
        public int CurrentContractor
        {
            get
            {
                if (m_currentSubcontractor == null)
                    return 0;

                if (m_subcontractors == null || m_subcontractors.Count == 0)
                    return 0;

                // Gives -1 when the current subcontractor is no longer in the list.
                return m_subcontractors.FindIndex(x => x == m_currentSubcontractor);
            }
        }

        /// <summary>
        /// Gets the current processed contractor progress
        /// </summary>
        public double CurrentContractorProgress
        {
            get
            {
                if (m_currentSubcontractor == null)
                    return 0.0;

                return m_currentSubcontractor.Progress;
            }
        }

        /// <summary>
        /// Tells the worker to work. The work will begin and the relative thread will be active
        /// until the state returns to something other than running. All events and properties
        /// in the IBackgroundWorker interface need to be implemented in order to be able to 
        /// keep track of this process
        /// </summary>
        public override void Resume()
        {
            base.Resume();
            // base.Resume only resumes this thread; a suspended child has to be resumed
            // separately.
            if (CurrentSubContractor != null)
            {
                if (CurrentSubContractor.State == BackgroundWorkerState.Suspended || CurrentSubContractor.State == BackgroundWorkerState.Suspending)
                    CurrentSubContractor.Resume();
            }
        }

        /// <summary>
        /// Suspends the work currently in progress. Work will not actually resume until <see cref="Renmevik.Common.IBackgroundWorker.Resume"/> is called.
        /// </summary>
        public override void Suspend()
        {
            LogInfo(String.Format("{0}: Suspend ({1})", this.GetType(), Id));

            // WorkerThread is null ==> worker has not been started, hence nothing to suspend
            if ((m_workerThread == null) || !m_workerThread.IsAlive)
            {
                State = BackgroundWorkerState.Suspended;
                return;
            }
            State = BackgroundWorkerState.Suspending;

            // The request goes to the running child first; when the child reports Suspended,
            // OnSubcontractedWorkModified calls Suspend again and, with the child no longer
            // running, this worker's own events are signalled.
            if (CurrentSubContractor != null && CurrentSubContractor.IsRunning)
            {
                CurrentSubContractor.Suspend();
            }
            else
            {
                m_resumeEvent.Reset();
                m_suspendEvent.Set();
            }
        }

        /// <summary>
        /// Cancels the work in progress. Implemenation is responsibe for actually causing the work thread to terminate.
        /// </summary>
        public override void Cancel()
        {
            LogInfo(String.Format("{0}: Cancel ({1})", this.GetType(), Id));

            // WorkerThread is null ==> worker has not been started, it is already cancelled
            if ((m_workerThread == null) || !m_workerThread.IsAlive)
            {
                State = BackgroundWorkerState.Cancelled;
                this.Clear(true);
                return;
            }
            State = BackgroundWorkerState.Cancelling;

            // As with Suspend, a live child is cancelled first and its Cancelled state change
            // calls back into Cancel, which then signals this worker.
            if (CurrentSubContractor != null && CurrentSubContractor.IsAlive)
            {
                CurrentSubContractor.Cancel();
            }
            else
            {
                m_cancelEvent.Set();
            }
        }

        #region Abstract Methods       

        /// <summary>
        /// Book the subcontractors of current instance
        /// </summary>
        protected abstract void BookSubContractors();

        #endregion
        
        #region Virtual Methods

        /// <summary>
        /// Work function for BackgroundWorkerContractor class. Performs the work by executing the subcontractors one at a time
        /// until all subcontractors are complete.
        /// </summary>
        protected override void DoWorkInternal()
        {
            // Subcontractors run one at a time; each pass waits for the child's completion
            // acknowledgement before starting the next.
            while (this.StartNextJob())
            {
                WaitAsyncCallResponse();
                // The check runs between jobs so a cancel or suspend takes effect before the next
                // child starts.
                CheckUserRequest();
            }
        }

        /// <summary>
        /// Before the thread is created, this method is called so that the instance can pre-initialize variables
        /// and make prepare subcontractors to work.
        /// </summary>
        protected override void PrepareWork()
        {
            base.PrepareWork();
            // Subcontractors are booked after the base has created the events, and only when the
            // thread is first created.
            BookSubContractors();
        }

        /// <summary>
        /// Overriden check user request method
        /// </summary>
        protected override void CheckUserRequest()
        {
            // A request still waiting on a child is re-sent so that it reaches this worker's own
            // events before they are polled.
            if (this.State == BackgroundWorkerState.Suspending)
                this.Suspend();
            else if (this.State == BackgroundWorkerState.Cancelling)
                this.Cancel();

            base.CheckUserRequest();
        }

        /// <summary>
        /// Clears the class instance, then invokes Clear on all subcontractors and releases them
        /// via ReleaseSubContractors.
        /// </summary>
        public override void Clear(bool nuke)
        {
            // Children are cleared and released after this worker's resources, so no child event
            // can signal a disposed handle.
            base.Clear(nuke);

            foreach (IBackgroundWorker bgWorker in m_subcontractors)
            {
                bgWorker.Clear(nuke);
            }

            this.ReleaseSubContractors();
        }

        /// <summary>
        /// Release all subcontractors, as well as removing registered events.
        /// </summary>
        protected virtual void ReleaseSubContractors()
        {
            foreach (IBackgroundWorker bgWorker in m_subcontractors)
            {
                bgWorker.BackgroundWorkCompleted -= OnSubcontractedWorkCompleted;
                bgWorker.BackgroundWorkFailed -= OnSubcontractedWorkFailed;
                bgWorker.BackgroundWorkModified -= OnSubcontractedWorkModified;
            }
            // The list empties, so Progress returns 0 unless the state is Pending or Completed.
            m_subcontractors.Clear();   
        }

        /// <summary>
        /// Add a subcontractor for this contracting worker, which implements all base IBackgroundWorker members.
        /// </summary>
        /// <param name="job">job to be added as a subcontractor</param>
        protected virtual void AddSubContractor(IBackgroundWorker job)
        {
            // Handlers are attached before the job is listed, so no completion of a listed job
            // goes unobserved.
            job.BackgroundWorkCompleted += OnSubcontractedWorkCompleted;
            job.BackgroundWorkFailed += OnSubcontractedWorkFailed;
            job.BackgroundWorkModified += OnSubcontractedWorkModified;

            m_subcontractors.Add(job);
        }

        /// <summary>
        /// Remove subcontractor from the list of contractors. Does not dispose the contractor.
        /// </summary>
        /// <param name="job">job to be removed as a subcontractor</param>
        protected virtual void RemoveSubContractor(IBackgroundWorker job) 
        {
            job.BackgroundWorkCompleted -= OnSubcontractedWorkCompleted;
            job.BackgroundWorkFailed -= OnSubcontractedWorkFailed;
            job.BackgroundWorkModified -= OnSubcontractedWorkModified;

            m_subcontractors.Remove(job);
        }

        /// <summary>
        /// Step to the next uncompleted job in the list of subcontractors, and start it. Returns TRUE if a job
        /// has been started, and false if all jobs are complete.
        /// </summary>
        /// <returns>bool that reflects if a next job was started.</returns>
        protected virtual bool StartNextJob()
        {           
            foreach (IBackgroundWorker bgWorker in m_subcontractors)
            {
                if (bgWorker.State != BackgroundWorkerState.Completed)
                {
                    // Earlier children that are Completed are skipped, so a resumed contractor
                    // continues where it stopped.
                    CurrentSubContractor = bgWorker;
                    // reset semaphore before calling worker
                    this.ResetAsyncCallResponse();
                    bgWorker.Resume();
                    // Restores Running after a resume cycle has moved the state elsewhere.
                    State = BackgroundWorkerState.Running;
                    return true;
                }
            }

            return false;
        }


        #region Event Handlers

        /// <summary>
        /// Override in order to handle what happens when any component of any of the
        /// subcontractors is modified (name, desc, state, etc)
        /// </summary>
        protected virtual void OnSubcontractedWorkModified(IBackgroundWorker job, string propertyName)
        {
            if (propertyName == "State")
            {
                if (job.State == BackgroundWorkerState.Cancelled)
                    Cancel();
                else if (job.State == BackgroundWorkerState.Suspended)
                    Suspend();
                else if (job.State == BackgroundWorkerState.Running && this.State == BackgroundWorkerState.Resuming)
                    State = BackgroundWorkerState.Running;
            }
            else if (propertyName == "Progress") {
              NotifyBackgroundWorkModified("Progress");
            } 
            else if (propertyName == "Description") {
                Description = job.Description;
            }
            else if (propertyName == "Name")
            {
              Name = job.Name;
            }
        }

        /// <summary>
        /// Called when one of the secondary contractors fails to execute
        /// </summary>
        protected virtual void OnSubcontractedWorkFailed(IBackgroundWorker job)
        {
            // Error is set before Cancel so HandleAsyncException reports a failure rather than a
            // plain cancel.
            Error = job.Error;
            Cancel();
        }

        /// <summary>
        /// Called when one of the subcontractors has completed work. 
        /// The base method acknowledges the async. call response and
        /// it should be called from the inheriting class if possible.
        /// </summary>
        protected virtual void OnSubcontractedWorkCompleted(IBackgroundWorker job)
        {
            // Releases the WaitAsyncCallResponse in DoWorkInternal so the next job can start.
            AcknowledgeAsyncCallResponse();
        }

        #endregion

        #endregion
    }
}

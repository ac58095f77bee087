/*
 * Keeps one process-wide list of document update jobs and lets them run only while the network is
 * available and the application is in the foreground. Initialize wires the scheduler to session,
 * network and lifecycle events, and it must be called before ScheduleUpdateFor or any state
 * change, because both read the session context and the lifecycle it stores. ScheduleUpdateFor
 * registers a job and tries to start it. Network and lifecycle changes go through
 * AppAndNetworkStateToTransportState, which resumes or suspends the whole list. Job completion or
 * failure removes the job and starts waiting ones, sign-out cancels everything, and m_lock guards
 * the list in the paths that take it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Linq;

using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Library.Publishing;
using Renmevik.Library.Base;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Model.RemotePresenter
{
	// Scheduler is responsible for remote synch of documents
	// It is instanciated one time per application and listen
	// to network state and session state changes to idle/queue/release
	// the remote syncher jobs for presenter documents.
	public class DataUpdaterScheduler : BindableObject
	{
		/// <summary>
		/// Private so that the only instance is the one created by Nested.
		/// </summary>
		private DataUpdaterScheduler ()
		{
		}

		public static DataUpdaterScheduler Instance {
			get { return Nested.s_instance; }
		}
		
		/// <summary>
		/// The handlers are attached here and never detached, so each further call would attach
		/// them again.
		/// </summary>
		public void Initialize(
			ISessionContext remoteSessionContext, 
			IApplicationLifeCycle applicationLifeCycle,
			IComponentLogger logger)
		{
			m_logger = logger;
			
			m_remoteSessionContext = Guard.ArgumentNull("Remote session context", remoteSessionContext);
			m_remoteSessionContext.SessionManager.LoggedIn += OnSignedIn;
			m_remoteSessionContext.SessionManager.LoggedOut += OnSignedOut;

			m_remoteSessionContext.SessionManager.PropertyChanged += OnSessionManagerStateChanged;
			
			NetworkInformation.Instance.PropertyChanged += OnNetworkStateChanged;
			
			m_applicationLifeCycle = applicationLifeCycle;
			m_applicationLifeCycle.PropertyChanged += OnApplicationLifeCycleChanged;	
		}
		
		public void ScheduleUpdateFor(PIMatch match)
		{
			LogHelper.LogInfo(m_logger, "DataUpdateScheduler: Scheduling update job for document " + match.ContentReference);
			lock(m_lock) {
				// A new job is created on every call, even for a match that already has one; a
				// duplicate is held back later by ConditionalStartOf, which starts a job only when
				// no live job shares its match.
				DocumentUpdateJob updateJob = new DocumentUpdateJob(match, m_remoteSessionContext.MediaManager, m_remoteSessionContext);
				// *****  Note about logger to migate to Reporter one per job
				//        (cf. implicit Logger passing between jobs).
				updateJob.Logger = m_logger;
				Register(updateJob);
				// Registration comes first, so the job's completion and failure events are already
				// handled when it starts. A job that cannot start now stays Initialized in the
				// list until Run or ConditionalStartAllPending picks it up.
				ConditionalStartOf(updateJob);
			}
		}
		
		public enum SchedulerState {
			Idle,
			Paused,
			Running
		};
		
		public SchedulerState State
		{
	    	get { return m_state; }
	    	// Logs the old and new state and raises PropertyChanged only when the value actually
	    	// changes.
	    	protected set
			{
	        	if (value == m_state)
	          		return;

				LogHelper.LogInfo(m_logger, "DataUpdateScheduler: " + "switching state from " + State + " to " + value);    
				m_state = value;
	        	RaisePropertyChanged("State");
	      	}
		}

		#region protected methods		
		/// <summary>
		/// Only general availability decides the result; a change of IsWifiNetworkAvailable
		/// triggers a re-evaluation in OnNetworkStateChanged but cannot change this value by
		/// itself.
		/// </summary>
		protected bool CanUseNetwork {
			get {
				if (!NetworkInformation.Instance.IsNetworkAvailable) {
					return false;
				}
				return true;		
			}
		}

		// Universal strategy between network, application and lifecycle events. Can be called at any time.
		protected void AppAndNetworkStateToTransportState()
		{
			// The two checks are exact opposites, so each call makes at most one transition. With
			// CanRun true, Paused or Idle goes through Run, which gives Running, or Idle again if
			// the list is empty. With CanRun false, Running or Idle becomes Paused, so even an
			// empty scheduler reports Paused while offline.
			if (CanRun) {
				// Resume all paused
				if (State == SchedulerState.Paused || State == SchedulerState.Idle)
					Run();
			}
			if (!CanRun) {
				if (State == SchedulerState.Running || State == SchedulerState.Idle)
					Pause();
			}
		}

		protected void Pause()
		{
			lock(m_lock) {
				// Only running or pending jobs are suspended; initialized jobs stay as they are
				// and are started later by Run.
				foreach(DocumentUpdateJob job in m_updateJobs) {
					if (job.State == BackgroundWorkerState.Running || job.State == BackgroundWorkerState.Pending) {
						job.Suspend();
					}
				}
				State = SchedulerState.Paused;
			}
		}
		
		protected void Run()
		{
			lock(m_lock) {
				foreach(DocumentUpdateJob job in m_updateJobs) {
					// Suspended or suspending jobs are resumed. Jobs that never started go through
					// ConditionalStartOf, so the network check and the one-job-per-match rule
					// still apply to them.
					if (job.State == BackgroundWorkerState.Suspended || job.State == BackgroundWorkerState.Suspending) {
						job.Resume();
					}
					else if (job.State == BackgroundWorkerState.Initialized) {
						ConditionalStartOf(job);
					} 
				}
				// Example: with two registered jobs the state becomes Running; once every job has
				// been unregistered, Run yields Idle.
				State = (m_updateJobs.Count == 0 ? SchedulerState.Idle : SchedulerState.Running);
			}
		}

		public void Cancel()
		{
			lock(m_lock) {
				foreach(DocumentUpdateJob job in m_updateJobs) {
					// Detaching first means a completion or failure raised during job.Cancel
					// cannot reach Unregister, which would change m_updateJobs inside this
					// foreach.
					job.BackgroundWorkFailed -= OnUpdateJobFailed;
					job.BackgroundWorkModified -= OnUpdateJobModified;
					job.BackgroundWorkCompleted -= OnUpdateJobCompleted;
					if (job.IsAlive) {
						job.Cancel();
					}
				}
				// Cancelled jobs are dropped at once instead of waiting for their completion
				// events, which were detached above.
				m_updateJobs.Clear();
				State = SchedulerState.Idle;
			}
		}		
		
		protected void ConditionalStartAllPending() 
		{
			// Paused means the network or the lifecycle forbids work; Run restarts pending jobs
			// once that changes.
			if (State == SchedulerState.Paused) {
				return;
			}
			
			foreach(DocumentUpdateJob job in m_updateJobs) {
				if (job.State == BackgroundWorkerState.Initialized) {
					ConditionalStartOf(job);
				}
			}
		}
	
		protected void ConditionalStartOf(DocumentUpdateJob job) 
		{
			if (!CanRun) {
				return;
			}
			if (job.State != BackgroundWorkerState.Initialized) {
				return;
			}
			
			// There can be only one instance of DocumentUpdateJob per presenter item match
			IPresenterItemMatch match = job.PresenterItemMatch;
			// Every caller passes a registered job, so this search also covers the job itself. The
			// job is started, by calling Resume on it, only when no live job in the list holds the
			// same match.
			if (m_updateJobs.FindIndex(obj => obj.IsAlive && Object.ReferenceEquals(obj.PresenterItemMatch, match)) == -1) {
				job.Resume();
				// EvalState switches an Idle scheduler to Running when the list is not empty.
				EvalState();
			}
		}
		
		protected bool CanRun {
			get { return CanUseNetwork && !m_applicationLifeCycle.IsInBackground; }
		}

		// Evaluate state from branch implementation
		private void EvalState()
		{
			// Only Idle and Running are toggled here; a Paused scheduler stays Paused until
			// AppAndNetworkStateToTransportState changes it.
			if (State == DataUpdaterScheduler.SchedulerState.Running && m_updateJobs.Count == 0) {
				State = DataUpdaterScheduler.SchedulerState.Idle;
			}
			else if (State == DataUpdaterScheduler.SchedulerState.Idle && m_updateJobs.Count != 0) {
				State = DataUpdaterScheduler.SchedulerState.Running;
			}
		}
		
		private void Register(DocumentUpdateJob job)
		{
			job.BackgroundWorkFailed += OnUpdateJobFailed;
			job.BackgroundWorkModified += OnUpdateJobModified;
			job.BackgroundWorkCompleted += OnUpdateJobCompleted;
			m_updateJobs.Add(job);
		}
		
		private void Unregister(DocumentUpdateJob job)
		{
			job.BackgroundWorkFailed -= OnUpdateJobFailed;
			job.BackgroundWorkModified -= OnUpdateJobModified;
			job.BackgroundWorkCompleted -= OnUpdateJobCompleted;
			// The job handlers call this with the result of an as-cast on the worker they receive.
			if (m_updateJobs.Contains(job)) {
				m_updateJobs.Remove(job);
			}
		}
		#endregion
		#region event management

		protected void OnApplicationLifeCycleChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the IsInBackground property matters. The re-evaluation runs on a new task, so
			// the pause or resume happens after this handler has returned.
			if (IsProperty(sender, e, "IsInBackground")) {
				// Launch check in dedicated thread to avoid Android to crash
				new System.Threading.Tasks.Task(() => { AppAndNetworkStateToTransportState(); }).Start();
			}
		}

		/// <summary>
		/// Failure and completion are handled alike: the job leaves the list, waiting jobs get a
		/// chance to start (including one held back for the same match), and the state drops to
		/// Idle when the list is empty.
		/// </summary>
		private void OnUpdateJobFailed(IBackgroundWorker job) 
		{
			lock(m_lock) {
				Unregister(job as DocumentUpdateJob);
				LogHelper.LogError(m_logger, "The remote update of a document has failed: " + job.Error);
				ConditionalStartAllPending();
				EvalState();
			}
		}
			
		private void OnUpdateJobCompleted(IBackgroundWorker job) 
		{
			lock(m_lock) {
				Unregister(job as DocumentUpdateJob);
				ConditionalStartAllPending();
				EvalState();
			}
		}
				
		private void OnUpdateJobModified(IBackgroundWorker worker, string propertyName) 
		{
			// A job whose State returns to Initialized is picked up again by
			// ConditionalStartAllPending.
			if (propertyName == "State" && worker.State == BackgroundWorkerState.Initialized) {
				lock(m_lock) {
					ConditionalStartAllPending();
				}
			}
		}

		protected void OnSignedOut(object sender)
		{
			// Signing out stops and forgets all jobs and leaves the scheduler Idle.
			Cancel();
		}

		protected void OnSignedIn(object sender, Renmevik.DCPSecurity.Base.CreateSecurityTokenResult loginResponse)
		{
		}

		protected void OnSessionManagerStateChanged(object sender, PropertyChangedEventArgs e)
		{
		}
		
		protected void OnNetworkStateChanged(object sender, PropertyChangedEventArgs e)
		{
			// Either availability flag re-runs the same strategy used for lifecycle changes, here
			// on the thread that raised the event.
			if (IsProperty(sender, e, "IsWifiNetworkAvailable") || IsProperty(sender, e, "IsNetworkAvailable")) {
				AppAndNetworkStateToTransportState();
			}
		}
		#endregion
		#region private fields
		/// <summary>
		/// Lazy holder: s_instance is built the first time Instance reads Nested, and the static
		/// constructor keeps that from happening any earlier.
		/// </summary>
		private class Nested
		{
			static Nested(){} // To tell compiler not to mark type as beforefieldinit.
			internal static readonly DataUpdaterScheduler s_instance = new DataUpdaterScheduler();
		}
		
		private ISessionContext m_remoteSessionContext;
		private IApplicationLifeCycle m_applicationLifeCycle;
		
		/// <summary>
		/// Holds every registered job, running or waiting, until completion, failure or Cancel
		/// removes it.
		/// </summary>
		private List<DocumentUpdateJob> m_updateJobs = new List<DocumentUpdateJob>();
		/// <summary>
		/// Taken by ScheduleUpdateFor, Run, Pause, Cancel and the job event handlers.
		/// </summary>
		private object m_lock = new object();
		
		private SchedulerState m_state;
		private Component.ReporterLib.IComponentLogger m_logger;
		#endregion
	}
}

/*
 * Keeps the local library in step with the cloud library through one process-wide scheduler.
 * Change callbacks and explicit requests go through ScheduleSynchronization, which marks the
 * library outdated and, when allowed, starts Synchronize on a worker thread. Synchronize fetches
 * the cloud's collection and document snapshots, turns each difference reported by the library
 * session into a job via CreateJob, and hands the list to SynchronizationJobScheduler.Run, which
 * runs the jobs one at a time and reports overall progress. Initialize must run first: until it
 * sets the local context, CanSynchronize stays false and nothing is synchronised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Synchronization.DocumentOwnershipToUpdate;
using Renmevik.Library.Synchronization.LocalCollectionToCreate;
using Renmevik.Library.Synchronization.LocalCollectionToDelete;
using Renmevik.Library.Synchronization.LocalCollectionToUpdate;
using Renmevik.Library.Synchronization.LocalDocumentToCreate;
using Renmevik.Library.Synchronization.LocalDocumentToDelete;
using Renmevik.Library.Synchronization.LocalDocumentToUpdate;
using Renmevik.Library.Synchronization.RemoteDocumentToCreate;
using Renmevik.Library.Synchronization.RemoteDocumentToDelete;
using Renmevik.Library.Synchronization.RemoteDocumentToUpdate;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization
{
	/// <summary>
	/// What the application sees of the synchronisation of the local library with the cloud
	/// library (the user's personal channel).
	/// </summary>
	public interface ISynchronizationScheduler : ICloudLibraryAction, INotifyPropertyChanged
	{
		bool Enabled { get; set; }
		bool AutoCloudChangeDetection { get; set; }
		bool AllowOnCellularData { get; set; }
		bool CanSynchronize { get; }
		bool IsSynchronizing { get; }
		bool IsOutdated { get; }
		ImyRenmevikSubscription myRenmevikSubscription { get; }
		SynchronizationJobScheduler SynchronizationJobScheduler { get; }
		SynchronizationManager SynchronizationManager { get; }
		/// <summary>
		/// ScheduleSynchronization returns at once and does the work on a worker thread, while
		/// Synchronize does it on the caller's thread and blocks until every job has ended.
		/// </summary>
		void ScheduleSynchronization();
		void Synchronize();
	}

	/// <summary>
	/// Singleton that synchronises the local library with the cloud library: it compares both
	/// (the library session's synchronisation status against the remote snapshot), creates one
	/// job per difference, of the type the difference calls for, and runs them one at a time
	/// while it is enabled, the application in the foreground and the network up.
	/// </summary>
	public class SynchronizationScheduler : BindableObject, ISynchronizationScheduler
	{
		/// <summary>
		/// Created when the type is first used; the private constructor keeps this the only
		/// instance, reached through Instance.
		/// </summary>
		private static readonly SynchronizationScheduler s_instance = new SynchronizationScheduler();

		private IPresenterContext m_localPresenterContext;
		private IPresenterContext m_remotePresenterContext;
		private IApplicationLifeCycle m_applicationLifeCycle;
		private ISynchronizationJobExtensionFactory m_jobExtensionFactory;
		private IComponentLogger m_logger;
		private ImyRenmevikSubscription m_myRenmevikSubscription;
		private bool m_enabled = true;
		private bool m_isSynchronizing;
		private bool m_isOutdated;
		/// <summary>
		/// A 0/1 flag, kept as an int so Interlocked can swap it, that is 1 while a synchronisation
		/// is queued but has not yet started.
		/// </summary>
		private int m_scheduled;
		/// <summary>
		/// One runner serves every synchronisation; its job list is replaced at each Run.
		/// </summary>
		private SynchronizationJobScheduler m_jobRunner = new SynchronizationJobScheduler();
		private SynchronizationManager m_synchronizationManager;

		public static SynchronizationScheduler Instance
		{
			get { return s_instance; }
		}

		private SynchronizationScheduler()
		{
			// The manager receives this scheduler so it can build jobs through the internal
			// CreateJob.
			m_synchronizationManager = new SynchronizationManager(this);
		}

		public void Initialize(IPresenterContext localPresenterContext, IPresenterContext remotePresenterContext, ImyRenmevikSubscription myRenmevikSubscription,
		                       IApplicationLifeCycle applicationLifeCycle, ISynchronizationJobExtensionFactory jobExtensionFactory, IComponentLogger logger)
		{
			m_localPresenterContext = localPresenterContext;
			m_remotePresenterContext = remotePresenterContext;
			m_myRenmevikSubscription = myRenmevikSubscription;
			m_applicationLifeCycle = applicationLifeCycle;
			m_jobExtensionFactory = jobExtensionFactory;
			m_logger = logger;
			m_jobRunner.Logger = logger;
			// Any property change of the life cycle or the network is forwarded as a
			// CanSynchronize change, because that value is computed on demand from both.
			m_applicationLifeCycle.PropertyChanged += (sender, e) => RaisePropertyChanged("CanSynchronize");
			NetworkInformation.Instance.PropertyChanged += (sender, e) => RaisePropertyChanged("CanSynchronize");
		}

		#region ISynchronizationScheduler
		/// <summary>
		/// Only ScheduleSynchronization reads this flag; Synchronize, when called directly, checks
		/// CanSynchronize alone.
		/// </summary>
		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; RaisePropertyChanged("Enabled"); RaisePropertyChanged("CanSynchronize"); }
		}

		/// <summary>
		/// Changes reported by the cloud library trigger a synchronisation.
		/// </summary>
		public bool AutoCloudChangeDetection { get; set; }

		/// <summary>
		/// Chooses the network test in CanSynchronize: any network when true, Wi-Fi only when
		/// false.
		/// </summary>
		public bool AllowOnCellularData { get; set; }

		public bool CanSynchronize
		{
			get
			{
				NetworkInformation network = NetworkInformation.Instance;
				// The null check on the local context comes first, so before Initialize the life
				// cycle object is never read. A synchronisation in progress also makes this false,
				// which keeps two runs from overlapping.
				return m_localPresenterContext != null && !m_isSynchronizing
				       && m_myRenmevikSubscription != null && m_myRenmevikSubscription.IsValid
				       && !m_applicationLifeCycle.IsInBackground
				       && (AllowOnCellularData ? network.IsNetworkAvailable : network.IsWifiNetworkAvailable);
			}
		}

		public bool IsSynchronizing
		{
			get { return m_isSynchronizing; }
			private set { m_isSynchronizing = value; RaisePropertyChanged("IsSynchronizing"); RaisePropertyChanged("CanSynchronize"); }
		}

		/// <summary>
		/// A change is waiting for the next synchronisation.
		/// </summary>
		public bool IsOutdated
		{
			get { return m_isOutdated; }
			private set { m_isOutdated = value; RaisePropertyChanged("IsOutdated"); }
		}

		public ImyRenmevikSubscription myRenmevikSubscription
		{
			get { return m_myRenmevikSubscription; }
		}

		/// <summary>
		/// The jobs of the running synchronisation and their progress.
		/// </summary>
		public SynchronizationJobScheduler SynchronizationJobScheduler
		{
			get { return m_jobRunner; }
		}

		/// <summary>
		/// Offline availability of the synchronized matches.
		/// </summary>
		public SynchronizationManager SynchronizationManager
		{
			get { return m_synchronizationManager; }
		}

		/// <summary>
		/// Synchronises as soon as it can; a change that arrives meanwhile is kept for the next one.
		/// </summary>
		public void ScheduleSynchronization()
		{
			IsOutdated = true;
			// Exchange returns the old flag, so a 1 means a run is already queued and this call
			// only leaves IsOutdated set. A change reported during a running synchronisation also
			// stops here, since CanSynchronize is false while IsSynchronizing is true.
			if (!Enabled || !CanSynchronize || Interlocked.Exchange(ref m_scheduled, 1) == 1)
				return;
			Task.Run(() =>
			{
				// The flag is cleared before Synchronize starts, so a later change can queue a new
				// run, but only once CanSynchronize allows it.
				Interlocked.Exchange(ref m_scheduled, 0);
				Synchronize();
			});
		}

		public void Synchronize()
		{
			if (!CanSynchronize)
				return;
			IsSynchronizing = true;
			// Cleared before the work starts, so a change reported during the run sets it again
			// and it stays set after the run ends.
			IsOutdated = false;
			try
			{
				int accountId = m_myRenmevikSubscription.AccountId;
				long channelId = m_myRenmevikSubscription.ChannelId;
				string securityToken = m_remotePresenterContext.SessionManager.SecurityToken;
				ILibrarySession librarySession = m_localPresenterContext.LibrarySession;
				WebServiceClient client = WebServiceClient.Create();
				// Two web calls, one per kind; either can throw, and the catch below turns that
				// into a logged failure with IsOutdated set.
				SynchSnapshot collections = client.GetLibraryItemSynchInfo(channelId, (int)SynchSnapshot.KindEnum.Collection, securityToken);
				SynchSnapshot documents = client.GetLibraryItemSynchInfo(channelId, (int)SynchSnapshot.KindEnum.Document, securityToken);
				// What the jobs write is stamped with the time of the cloud's snapshot
				librarySession.CollectionSnapshotTimestamp = collections.SynchUTCTSRemote;
				librarySession.DocumentSnapshotTimestamp = documents.SynchUTCTSRemote;

				// Only a synchronisation whose jobs all succeeded moves the library's synchronisation
				// time: an item a failed job left behind is still found different next time
				if (m_jobRunner.Run(CreateJobs(accountId, channelId, librarySession, collections, documents)))
				{
					librarySession.MarkSynchronizationTimestamp(accountId, collections);
					librarySession.MarkSynchronizationTimestamp(accountId, documents);
				}
				else
				{
					IsOutdated = true;
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException(m_logger, "SynchronizationScheduler: synchronization has failed", ex);
				IsOutdated = true;
			}
			finally
			{
				// Runs on success, failure and exception alike, so CanSynchronize can become true
				// again afterwards.
				IsSynchronizing = false;
			}
		}
		#endregion

		#region ICloudLibraryAction
		public void DocumentCreated(IPresenterItemMatch matchCreated) { ScheduleSynchronization(); }
		public void DocumentModified(IPresenterItemMatch matchModified) { ScheduleSynchronization(); }
		public void DocumentMoved(IPresenterItemMatch matchMoved) { ScheduleSynchronization(); }
		public void DocumentDeleted(IPresenterItemMatch matchDeleted) { ScheduleSynchronization(); }
		public void CollectionCreated(IPresenterItemCollection collectionCreated) { ScheduleSynchronization(); }
		public void CollectionModified(IPresenterItemCollection collectionModified) { ScheduleSynchronization(); }
		public void CollectionDeleted(IPresenterItemCollection collectionDeleted) { ScheduleSynchronization(); }
		#endregion

		/// <summary>
		/// The collections first, then the documents, then the documents' collections. Local items
		/// are referred to in the local pool (-1), remote ones in the user's channel; a side an
		/// item does not have yet is an empty reference.
		/// </summary>
		private List<ISynchronizationJob> CreateJobs(int accountId, long channelId, ILibrarySession librarySession, SynchSnapshot collections, SynchSnapshot documents)
		{
			var jobs = new List<ISynchronizationJob>();
			foreach (ItemLocalSynchInfo item in librarySession.EvalLocalFullSynchStatus(accountId, collections))
			{
				// An id of 0 or less means the item has no counterpart on that side, which gives
				// an empty reference.
				DCPReference local = item.LocalDBId > 0 ? new DCPReference(DCPReference.LocalPoolId, item.LocalDBId) : new DCPReference();
				DCPReference remote = item.RemoteDBId > 0 ? new DCPReference(channelId, item.RemoteDBId) : new DCPReference();
				// A collection status without a case here adds no job for that collection.
				switch (item.SynchStatus)
				{
					case ItemLocalSynchInfo.SynchStatusEnum.RemoteIsNew: jobs.Add(CreateJob(SynchronizationJobType.LocalCollectionToCreate, local, remote, null)); break;
					case ItemLocalSynchInfo.SynchStatusEnum.LocalMustBeUpdated: jobs.Add(CreateJob(SynchronizationJobType.LocalCollectionToUpdate, local, remote, null)); break;
					case ItemLocalSynchInfo.SynchStatusEnum.LocalMustBeDeleted: jobs.Add(CreateJob(SynchronizationJobType.LocalCollectionToDelete, local, remote, null)); break;
				}
			}

			foreach (ItemLocalSynchInfo item in librarySession.EvalLocalFullSynchStatus(accountId, documents))
			{
				// Only the first collection link is used; a document with no links gets the local
				// pool id as its collection.
				long collectionId = item.CollectionLinks.Count > 0 ? item.CollectionLinks[0].RemoteCollectionId : DCPReference.LocalPoolId;
				DCPReference local = item.LocalDBId > 0 ? new DCPReference(DCPReference.LocalPoolId, DCPReference.LocalPoolId, item.LocalDBId) : new DCPReference();
				DCPReference remote = item.RemoteDBId > 0 ? new DCPReference(channelId, collectionId, item.RemoteDBId) : new DCPReference();
				switch (item.SynchStatus)
				{
					case ItemLocalSynchInfo.SynchStatusEnum.LocalIsNew: jobs.Add(CreateJob(SynchronizationJobType.RemoteDocumentToCreate, local, remote, null)); break;
					case ItemLocalSynchInfo.SynchStatusEnum.RemoteIsNew: jobs.Add(CreateJob(SynchronizationJobType.LocalDocumentToCreate, local, remote, null)); break;
					case ItemLocalSynchInfo.SynchStatusEnum.LocalMustBeDeleted: jobs.Add(CreateJob(SynchronizationJobType.LocalDocumentToDelete, local, remote, null)); break;
					case ItemLocalSynchInfo.SynchStatusEnum.RemoteMustBeDeleted: jobs.Add(CreateJob(SynchronizationJobType.RemoteDocumentToDelete, local, remote, null)); break;
					case ItemLocalSynchInfo.SynchStatusEnum.RemoteMustBeUpdated: jobs.Add(CreateJob(SynchronizationJobType.RemoteDocumentToUpdate, local, remote, null)); break;
					// Both edited: the cloud's version wins
					case ItemLocalSynchInfo.SynchStatusEnum.LocalMustBeUpdated:
					case ItemLocalSynchInfo.SynchStatusEnum.LocalAndRemoteBothEdited: jobs.Add(CreateJob(SynchronizationJobType.LocalDocumentToUpdate, local, remote, null)); break;
				}
			}

			// Always appended last, with no references and the document snapshot, so the list
			// built here is never empty.
			jobs.Add(CreateJob(SynchronizationJobType.DocumentOwnershipToUpdate, null, null, documents));
			return jobs;
		}

		/// <summary>
		/// The job of a type, on the local and remote contexts of the scheduler.
		/// </summary>
		internal ISynchronizationJob CreateJob(SynchronizationJobType jobType, DCPReference local, DCPReference remote, SynchSnapshot snapshot)
		{
			ISynchronizationJob job;
			switch (jobType)
			{
				case SynchronizationJobType.LocalCollectionToCreate: job = new LocalCollectionToCreateSyncJob(remote, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.LocalCollectionToUpdate: job = new LocalCollectionToUpdateSyncJob(local, remote, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.LocalCollectionToDelete: job = new LocalCollectionToDeleteSyncJob(local, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.LocalDocumentToCreate: job = new LocalDocumentToCreateSyncJob(remote, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.LocalDocumentToUpdate: job = new LocalDocumentToUpdateSyncJob(local, remote, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.LocalDocumentToDelete: job = new LocalDocumentToDeleteSyncJob(local, m_localPresenterContext); break;
				case SynchronizationJobType.RemoteDocumentToCreate: job = new RemoteDocumentToCreateSyncJob(local, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.RemoteDocumentToUpdate: job = new RemoteDocumentToUpdateSyncJob(local, remote, m_localPresenterContext, m_remotePresenterContext); break;
				case SynchronizationJobType.RemoteDocumentToDelete: job = new RemoteDocumentToDeleteSyncJob(remote, m_localPresenterContext, m_remotePresenterContext); break;
				// The default covers DocumentOwnershipToUpdate and any value not listed above.
				// Each other type gets only the references its constructor takes; for example, the
				// create jobs receive only the remote one.
				default: job = new DocumentOwnershipToUpdateSyncJob(snapshot, m_localPresenterContext, m_remotePresenterContext); break;
			}
			job.Logger = m_logger;
			// Without a factory, this code assigns no extension.
			if (m_jobExtensionFactory != null)
				job.Extension = m_jobExtensionFactory.CreateExtension(job);
			return job;
		}
	}

	/// <summary>
	/// Runs the jobs of one synchronisation one after the other; a job that fails does not stop
	/// the others.
	/// </summary>
	public class SynchronizationJobScheduler : BindableObject, IPublishingJobContractor
	{
		private List<ISynchronizationJob> m_jobs = new List<ISynchronizationJob>();
		private int m_current;

		public IComponentLogger Logger { get; set; }

		public int NbrOfContractors { get { return m_jobs.Count; } }

		public int CurrentContractor { get { return m_current; } }

		public double CurrentContractorProgress
		{
			// After the last job, m_current equals the count, so this returns 0.
			get { return m_current < m_jobs.Count ? m_jobs[m_current].Progress : 0.0; }
		}

		public double Progress
		{
			// Finished jobs count as whole units. For example, with 4 jobs and the one at index 1
			// at 0.5, this gives (1 + 0.5) / 4 = 0.375; after Run ends, it gives (4 + 0) / 4 = 1.
			get { return m_jobs.Count == 0 ? 0.0 : (m_current + CurrentContractorProgress) / m_jobs.Count; }
		}

		/// <summary>
		/// True when every job has completed.
		/// </summary>
		public bool Run(List<ISynchronizationJob> jobs)
		{
			bool allCompleted = true;
			m_jobs = jobs;
			// m_current is the loop counter itself, so Progress and CurrentContractor read the
			// running job's position directly.
			for (m_current = 0; m_current < m_jobs.Count; m_current++)
			{
				RaisePropertyChanged("Progress");
				ISynchronizationJob job = m_jobs[m_current];
				using (var done = new ManualResetEvent(false))
				{
					// Each job gets its own event. Completion, failure or cancellation sets it,
					// and WaitOne waits for it.
					WorkCompletedHandler completed = j => done.Set();
					WorkFailedHandler failed = j => { LogHelper.LogException(Logger, "SynchronizationScheduler: job " + j.GetType().Name + " has failed", j.Error); done.Set(); };
					// A cancelled job reports only its state
					WorkModifiedHandler modified = (j, property) => { if (property == "Progress") RaisePropertyChanged("Progress"); if (property == "State" && j.State == BackgroundWorkerState.Cancelled) done.Set(); };
					// Handlers are attached before Resume, so an outcome reported during Resume is
					// not missed.
					job.BackgroundWorkCompleted += completed;
					job.BackgroundWorkFailed += failed;
					job.BackgroundWorkModified += modified;
					job.Resume();
					// A job that could not start has already reported itself
					if (job.IsAlive)
						done.WaitOne();
					// Detached before the event is disposed, so a late report from this job cannot
					// reach the disposed event or the next iteration.
					job.BackgroundWorkCompleted -= completed;
					job.BackgroundWorkFailed -= failed;
					job.BackgroundWorkModified -= modified;
				}
				// A failed or cancelled job leaves a state other than Completed and turns the
				// result false, while the loop still goes on to the next job.
				allCompleted &= job.State == BackgroundWorkerState.Completed;
			}
			// An empty list returns true, since the loop never runs.
			return allCompleted;
		}
	}
}

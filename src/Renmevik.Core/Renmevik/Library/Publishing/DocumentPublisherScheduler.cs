/*
 * Runs document publishing through a single queue held by a process-wide singleton.
 * SchedulePublishingFor wraps a new DocumentPublisher in a PublishingJobItem and queues it. The
 * scheduler runs at most one current job at a time on the thread pool, and when that job
 * completes, fails or turns TryLater, it picks the next item still in WIP. Network and lifecycle
 * notifications, subscribed in Initialize, pause or resume the queue through CanRun. Initialize
 * must run before scheduling, because publishers take their sessions from the contexts it stores.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using ComponentLogger = Renmevik.Component.ReporterLib.IComponentLogger;

using AppAndNetworkInformation = Renmevik.Common.NetworkInformation;

namespace Renmevik.Library.Publishing
{
  using Resources;

  public class DocumentPublisherScheduler: BindableObject, IDocumentPublisherScheduler
  {
    public event PublishingJobCompletedHandler  PublishingJobCompleted;
    public event PublishingJobFailedHandler  PublishingJobFailed;

        // Supplied by the container
    private ISessionContext m_localSessionContext;
    private ISessionContext m_remoteSessionContext;
    private IApplicationLifeCycle m_applicationLifeCycle;

    /// <summary>
    /// Starts up the process of waiting for network connection
    /// </summary>
    public void Initialize(ISessionContext localSessionContext, ISessionContext remoteSessionContext,
                           IApplicationLifeCycle applicationLifeCycle)
    {
      m_localSessionContext = localSessionContext;
      m_remoteSessionContext = remoteSessionContext;
      AppAndNetworkInformation.Instance.PropertyChanged += OnNetworkStateChanged;

      m_applicationLifeCycle = applicationLifeCycle;
      m_applicationLifeCycle.PropertyChanged += OnApplicationLifeCycleChanged;

      // Sets the initial state from current conditions. With no current job this gives Idle when
      // CanRun holds and Paused otherwise.
      EvalState();
    }

    public ComponentLogger Logger { get; set;}

    // 1) DataPublisherScheduler keeps a transport state variable: State
    // 2) State can be one of these values:
    // a) Idle: Transport independent. No jobs to process.
    // b) Paused: Because app or network is down or because the scheduler did pause it.
    // c) Running: Because app and network are up and there are jobs to process
    // d) Cancel : _currentJob will be set to null. Later, state will go to Idle.
    // 3) transport is paused or canceled by the corresponding app callback or user action
    //    
    public SchedulerState State { 
      get { return m_state; }
      private set {
        // An equal value returns early, so no log line or PropertyChanged is raised for a no-op
        // assignment.
        if (m_state == value)
          return;
        LogHelper.LogInfo(Logger, string.Format("DataPublisherScheduler: switching state from {0} to {1}", State, value));
        m_state = value;
        RaisePropertyChanged(Reflector<DocumentPublisherScheduler>.GetMember(pds => pds.State).Name);
      }
    }

    protected void Pause()
    {
      if (State == SchedulerState.Paused)
      {
        return;
      }

      // NOTE: During the Pause if there is no current item to process, one can be queued later on and bypass this check

      if (_currentJobItem != null && _currentJobItem.PublisherJob.IsRunning)
      {
        // A suspended job stays as CurrentJobItem, so Run resumes the same job rather than
        // selecting a new one.
        _currentJobItem.PublisherJob.Suspend();
      }

      State = SchedulerState.Paused;
    }

    protected void Run()
    {
      // Run returns early for Idle as well as Running, so it only does work from Paused, Cancelled
      // or Resuming.
      if (State == SchedulerState.Running || State == SchedulerState.Idle)
      {
        return;
      }

      // Resuming is set first so that StartNextJobOnCondition, which refuses to start while
      // Paused, lets the next job through.
      State = SchedulerState.Resuming;

      StartNextJobOrResumeCurrent();
    }

    public void Cancel()
    {
      // Abort or cancel whatever we can
      if (CurrentJobItem != null)
      {
        // The job is cancelled before the item is cleared. Clearing CurrentJobItem also detaches
        // the scheduler's handlers from that job.
        CurrentJobItem.PublisherJob.Cancel();
        CurrentJobItem = null;
      }

      UnqueueAllJobs();
      State = SchedulerState.Cancelled;
      // Cancelled is transient: with no current job, EvalState at once moves the state to Idle or
      // Paused according to CanRun.
      EvalState();
    }

    protected void EvalState()
    {
      if (CanRun && CurrentJobItem != null)
        State = SchedulerState.Running;
      else if (CanRun)
        State = SchedulerState.Idle;
      else
        State = SchedulerState.Paused;
    }

    protected PublishingJobItem CurrentJobItem
    {
      get { return _currentJobItem; }
      set
      {
        if (value == _currentJobItem)
          return;

        // Handlers follow the current item: the old job is unregistered and the new one
        // registered, so only the current job's completion, failure and modification events drive
        // the queue.
        if (_currentJobItem != null)
          UnregisterJob(_currentJobItem);

        _currentJobItem = value;

        if (_currentJobItem != null)
          RegisterJob(_currentJobItem);
      }
    }

    /// <summary>
    /// Iterate over the jobs to find a job that has never been started
    /// </summary>
    /// <returns></returns>
    private PublishingJobItem SelectNextJob()
    {
      // Items whose job is in any state other than WIP stay in the list but are skipped. The
      // method returns null when none is left.
      if (m_publishingJobs.Count == 0)
        return null;

      foreach (var publishingJobItem in m_publishingJobs)
      {
        if (publishingJobItem.PublisherJob.State == BackgroundWorkerState.WIP)
          return publishingJobItem;
      }

      return null;
    }

    private void StartNextJobOnCondition()
    {
      if (State == SchedulerState.Paused)
        return;

      StartNextJob();
    }

    private void StartNextJob()
    {
      // Assigning the selection first swaps the event registrations. A null selection leaves no
      // current job and sets the state to Idle.
      CurrentJobItem = SelectNextJob();

      if (CurrentJobItem != null)
      {
        StartJob(CurrentJobItem);
        State = SchedulerState.Running;
      }
      else
        State = SchedulerState.Idle;
    }

    private void StartJob(PublishingJobItem jobItem)
    {
      // Resume runs on the thread pool, so the caller returns without waiting for the job. The
      // caller may be an event handler of the previous job.
      Task.Run(() => jobItem.PublisherJob.Resume());
    }

    private void StartNextJobOrResumeCurrent()
    {
      if (CurrentJobItem != null)
      {
        StartJob(CurrentJobItem);
        State = SchedulerState.Running;
      }
      else
        StartNextJobOnCondition();
    }

    /// <summary>
    /// Queues and starts the next job on condition (Idle). If there is a current job, the current job remains and will block the execution of the queued job until the current one finishes
    /// </summary>
    /// <param name="jobItem"></param>
    protected void QueueJob(PublishingJobItem jobItem)
    {
      m_publishingJobs.Add(jobItem);
      DumpLog();

      if (CurrentJobItem == null)
        StartNextJobOnCondition();

      RaisePropertyChanged(Reflector<DocumentPublisherScheduler>.GetMember(pds => pds.PublishingJobs).Name);
    }

    protected void UnqueueJob(PublishingJobItem jobItem)
    {
      // UnqueueJob does not touch CurrentJobItem, so removing the current item leaves its job
      // running and registered.
      if (m_publishingJobs.Contains(jobItem))
      {
        m_publishingJobs.Remove(jobItem);
        DumpLog();
        RaisePropertyChanged(Reflector<DocumentPublisherScheduler>.GetMember(pds => pds.PublishingJobs).Name);
      }
    }

    protected void UnqueueAllJobs()
    {
      // Only the queue is emptied; CurrentJobItem and its handlers are left as they are. Cancel
      // clears the current item separately before calling this.
      m_publishingJobs.Clear();
      DumpLog();
      RaisePropertyChanged(Reflector<DocumentPublisherScheduler>.GetMember(pds => pds.PublishingJobs).Name);
    }

    protected void DumpLog()
    {
      LogHelper.LogInfo(Logger, string.Format("DataPublisherScheduler: State: {0}", State));
      LogHelper.LogInfo(Logger, string.Format("DataPublisherScheduler: Nbr of jobs: {0}", m_publishingJobs.Count));
      // Numbering starts at 0 and follows queue order, which is the same order SelectNextJob
      // scans.
      int nbr = 0;
      foreach (var publishingJobItem in m_publishingJobs)
      {
        LogHelper.LogInfo(Logger, string.Format("Job #{0}: Name: {1} State: {2}", nbr, publishingJobItem.Name, publishingJobItem.State));
        nbr++;
      }
    }

    protected void RegisterJob(PublishingJobItem jobItem)
    {
      jobItem.PublisherJob.BackgroundWorkCompleted += OnPublishingJobCompleted;
      jobItem.PublisherJob.BackgroundWorkModified += OnPublishingJobModified;
      jobItem.PublisherJob.BackgroundWorkFailed += OnPublishingJobFailed;
    }

    protected void UnregisterJob(PublishingJobItem jobItem)
    {
      jobItem.PublisherJob.BackgroundWorkCompleted -= OnPublishingJobCompleted;
      jobItem.PublisherJob.BackgroundWorkModified -= OnPublishingJobModified;
      jobItem.PublisherJob.BackgroundWorkFailed -= OnPublishingJobFailed;
    }

    protected void AppAndNetworkStateToTransportState()
    {
      if (CanRun)
      {
        // Run returns at once for Idle, so only a Paused scheduler actually resumes here.
        if (State == SchedulerState.Paused || State == SchedulerState.Idle)
          Run();
      }

      if (!CanRun)
      {
        // Pausing from Idle finds no job to suspend and only marks the state Paused, so items
        // queued later wait for the next resume.
        if (State == SchedulerState.Running || State == SchedulerState.Idle)
          Pause();
      }
    }

    // Can run if app in foreground and network available
    protected bool CanRun
    {
      // Both conditions are read live on each call. m_applicationLifeCycle is set only by
      // Initialize.
      get { return AppAndNetworkInformation.Instance.IsNetworkAvailable && !m_applicationLifeCycle.IsInBackground; }
    }

    protected PublishingJobItem JobItemOfJob(IDocumentPublisher job)
    {
      // Matches by publisher Id and returns null when no queued item has that Id.
      return m_publishingJobs.Find(obj => obj.Id == job.Id);
    }

    #region public members
    public IReadOnlyList<PublishingJobItem> PublishingJobs { get { return m_publishingJobs; } }
    #endregion //public members

    #region private members
    private List<PublishingJobItem> m_publishingJobs = new List<PublishingJobItem>();

    private static class Nested
    {
      /// <summary>
      /// The nested class's static field is created on the first access to Instance, which gives
      /// one shared scheduler.
      /// </summary>
      internal static readonly DocumentPublisherScheduler s_instance = new DocumentPublisherScheduler();
    }

    private Guid m_publishingSessionId = Guid.Empty;

    public static DocumentPublisherScheduler Instance
    {
      get { return Nested.s_instance; }
    }

    private DocumentPublisherScheduler()
    {
      State = SchedulerState.Idle;
    }

    public Guid SchedulePublishingFor(Document document, long collectionId, long channelId)
    {
      Guid publishingSessionId = Guid.NewGuid();

      // Each call builds a fresh publisher. The value returned is the publisher's Id, which
      // JobItemOfJob can match later.
      var publisher = new DocumentPublisher();

      publisher.Document = document;
      publisher.TargetCollection = collectionId;
      publisher.ChannelId = channelId;
      publisher.LibrarySession = m_localSessionContext.LibrarySession;
      publisher.MediaManager = m_localSessionContext.MediaManager;
      publisher.SessionManager = m_remoteSessionContext.SessionManager;
      publisher.Logger = Logger;

      var jobItem = new PublishingJobItem();
      jobItem.PublisherJob = publisher;

      QueueJob(jobItem);

      return publisher.Id;
    }

    public void Reschedule(PublishingJobItem jobItem)
    {
      if (!m_publishingJobs.Contains(jobItem))
        throw new ArgumentException("DocumentPublisherScheduler.Reschedule: Only jobs in the queue can be resubmitted");

      // The item keeps its place in the queue. Only its publisher is replaced by a new one that
      // carries the same document, collection and channel.
      var publisher = new DocumentPublisher();

      publisher.Document = jobItem.PublisherJob.Document;
      publisher.TargetCollection = jobItem.PublisherJob.TargetCollection;
      publisher.ChannelId = jobItem.PublisherJob.ChannelId;
      publisher.LibrarySession = m_localSessionContext.LibrarySession;
      publisher.MediaManager = m_localSessionContext.MediaManager;
      publisher.SessionManager = m_remoteSessionContext.SessionManager;
      publisher.Logger = Logger;
      // The current item must be cleared before PublisherJob is replaced, because UnregisterJob
      // detaches handlers through jobItem.PublisherJob. Swapping first would leave the old
      // publisher's handlers attached.
      if (CurrentJobItem == jobItem)
        CurrentJobItem = null;
      jobItem.PublisherJob = publisher;

      if (CurrentJobItem == null)
        StartNextJobOnCondition();
    }

    public void Clear()
    {
      UnqueueAllJobs();
    }

    private PublishingJobItem _currentJobItem;
    private SchedulerState m_state;

    protected virtual void OnNetworkStateChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // A change to either network flag triggers the same reevaluation, although CanRun itself
      // only reads IsNetworkAvailable.
      if (IsProperty(sender, e, Reflector<NetworkInformation>.GetMember(ni => ni.IsWifiNetworkAvailable).Name) ||
          IsProperty(sender, e, Reflector<NetworkInformation>.GetMember(ni => ni.IsNetworkAvailable).Name))
      {
        AppAndNetworkStateToTransportState();
      }
    }

    protected virtual void OnApplicationLifeCycleChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (IsProperty(sender, e, Reflector<IApplicationLifeCycle>.GetMember(alc => alc.IsInBackground).Name) == false)
        return;

      // The transition runs on a separate task, so the lifecycle notification returns before any
      // Pause or Run work is done.
      var task = new Task(AppAndNetworkStateToTransportState);
      task.Start();
    }

    protected virtual void OnPublishingJobCompleted(IBackgroundWorker worker)
    {
      // Subscribers are notified before the next job is selected. A worker that is not an
      // IDocumentPublisher is passed as null.
      if (PublishingJobCompleted != null)
        PublishingJobCompleted(worker as IDocumentPublisher);
      StartNextJobOnCondition();
    }

    protected virtual void OnPublishingJobModified(IBackgroundWorker worker, string property)
    {
      // Only a State change to TryLater moves the queue on. The TryLater job stays queued, but
      // SelectNextJob skips it because it is not WIP.
      if (property == Reflector<IDocumentPublisher>.GetMember(p => p.State).Name
          && worker.State == BackgroundWorkerState.TryLater)
        StartNextJobOnCondition();
    }

    protected virtual void OnPublishingJobFailed(IBackgroundWorker worker)
    {
      if (PublishingJobFailed != null)
        PublishingJobFailed(worker as IDocumentPublisher, worker.Error);
      StartNextJobOnCondition();
    }
    #endregion //private members
  }
}

/*
 * Creates thumbnails for a document's segments as a background job. DocumentImageCreator walks its
 * document with MediaCreationVisitor, which registers a thumbnail job in the shared
 * MediaGenerationManager for each segment that lacks one, all under the creator's own session id.
 * BookSubContractors then reads that session's jobs back and adds each one as a subcontractor.
 * ReleaseSubContractors removes them from the manager. The Document must be set, while the worker
 * is not alive, before work is booked.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaGenerationService;

namespace Renmevik.Library.Publishing
{
  /// <summary>
  /// Only VisitSegment acts, and every other visit method is empty, so the visitor creates jobs and
  /// leaves the document unchanged.
  /// </summary>
  public class MediaCreationVisitor : ILocalVisitor
  {
    #region public members
    public MediaCreationVisitor(Guid sessionId, IMediaGenerationManager mediaGenerationManager,
                                IMediaManager mediaManager)
    {
      m_sessionId = sessionId;
      m_mediaGenerationManager = mediaGenerationManager;
      m_mediaManager = mediaManager;
    }

    #region ILocalVisitor Members

    public IComponentLogger Logger { get; set; }

    public void VisitAudioComment(AudioComment comment)
    {
    }

    public void VisitDocument(Document document)
    {
    }

    public void VisitDrawing(Drawing drawing)
    {
    }

    public void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
    {
    }

    public void VisitMedia(Media media)
    {
    }

    public void VisitScene(Scene scene)
    {
    }

    public void VisitSegment(Segment segment)
    {
      // Segments that already have a thumbnail are skipped; a null or empty value counts as
      // missing.
      if (string.IsNullOrEmpty(segment.Thumbnail))
        CreateThumbnailJobFor(segment);
    }

    public void VisitDeviceTrackProperty(Library.Base.DeviceTrackProperty dtp)
    {
    }

    public void VisitMarker(Marker marker)
    {
    }

    public void VisitGraphicDataOverlay(GraphicDataOverlay go)
    {
    }

    #endregion

    #endregion //public members

    #region protected members
    protected IMediaGenerationManager m_mediaGenerationManager;
    protected IMediaManager m_mediaManager;
    protected Guid m_sessionId;

    /// <summary>
    /// The job is stored in the manager under m_sessionId. VisitSegment ignores the returned
    /// reference because the creator later collects jobs by session id.
    /// </summary>
    protected virtual IMediaGenerationJob CreateThumbnailJobFor(Segment segment)
    {
      IMediaGenerationJob job = m_mediaGenerationManager.CreateJobInSession(m_sessionId,
                                                                            MediaGenerationType.ThumbnailCreation);
      job.MediaManager = m_mediaManager;
      job.Segment = segment;
      return job;
    }
    #endregion
  }

  public class DocumentImageCreator : BackgroundWorkerContractor, IPublishingJob
  {
    #region public members
    public DocumentImageCreator(IMediaManager mediaManager) : base()
    {
      m_mediaManager = mediaManager;
      Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIACREATION;
    }

    public Document Document
    {
      get { return m_document; }
      set
      {
        // A running worker cannot be reconfigured. A null document returns the worker to Unbooked,
        // and any other value sets it to WIP.
        if (IsAlive)
          throw new InvalidOperationException(
            string.Format("Cannot configure DocumentImageCreator while in state {0}", State));

        m_document = value;
        if (m_document == null)
          State = BackgroundWorkerState.Unbooked;
        else
          State = BackgroundWorkerState.WIP;
      }
    }

    public virtual bool RequiresNetwork
    {
      get { return true; }
    }

    public virtual bool IsEndOfChain { get; set; }

    public virtual IComponentLogger Logger { get; set; }
    #endregion //public members

    #region private members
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

    /// <summary>
    /// The manager is a singleton, so its logger is overwritten by whichever creator books last.
    /// </summary>
    protected override void BookSubContractors()
    {
      MediaGenerationManager.Instance.Logger = Logger;

      var visitor = new MediaCreationVisitor(m_sessionId, MediaGenerationManager.Instance, m_mediaManager);
      visitor.Logger = Logger;
      m_document.Accept(visitor);

      //
      // Create and add workers
      //
      var jobs = MediaGenerationManager.Instance.GetJobsInSession(m_sessionId);
      // Each creator draws a fresh session Guid, so only the jobs created by this document's visit
      // are picked up from the shared manager.
      foreach (IBackgroundWorker worker in jobs)
      {
        AddSubContractor(worker);
      }
    }

    protected override void ReleaseSubContractors()
    {
      base.ReleaseSubContractors();

      // Jobs are dropped from the shared manager by session id after the subcontractors are
      // released. Without this step they would stay in the singleton.
      MediaGenerationManager.Instance.RemoveJobsOfSession(m_sessionId);
    }

    private const int skipFramesCount = 0;
    private Guid m_sessionId = Guid.NewGuid();
    private IMediaManager m_mediaManager;
    private Document m_document;
    #endregion //private members
  }
}

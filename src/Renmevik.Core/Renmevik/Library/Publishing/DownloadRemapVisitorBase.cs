/*
 * Resolves a document's media references to the local targets of earlier download jobs. Derived
 * visitors implement the per-element visits and call Remap. Remap finds the job in the download
 * session whose Source equals the reference and returns its Target, made relative through the
 * media manager when it is rooted. Marker and overlay visits default to no-ops.
 */
using System;
using System.IO;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

using DeviceTrackProperty = Renmevik.Library.Base.DeviceTrackProperty;

namespace Renmevik.Library.Publishing
{
  // Visitor that remaps all of the referenced media file by media downloader to one from previous download process.
  public abstract class DownloadRemapVisitorBase : ILocalVisitor
  {
    public DownloadRemapVisitorBase(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, Guid sessionId)
    {
      m_downloadManager = downloadManager;
      m_sessionId = sessionId;
      m_mediaManager = mediaManager;
    }

    public IComponentLogger Logger { get; set; }

    public abstract void VisitAudioComment(AudioComment comment);
    public abstract void VisitDocument(Library.Base.Document document);
    public abstract void VisitDrawing(Drawing drawing);
    public abstract void VisitFileDescriptionItem(FileDescriptionItem fileDescItem);
    public abstract void VisitMedia(Library.Base.Media media);
    public abstract void VisitScene(Scene scene);
    public abstract void VisitSegment(Segment segment);
    public abstract void VisitDeviceTrackProperty(DeviceTrackProperty dtp);

    public virtual void VisitMarker(Marker marker)
    {
    }

    public virtual void VisitGraphicDataOverlay(GraphicDataOverlay go)
    {
    }

    protected void GetJobsInSession()
    {
      m_jobSession = m_downloadManager.GetJobsInSession(m_sessionId);
    }

    protected bool Remap(Uri source, out Uri targetUri)
    {
      // targetUri is null on every false return. A true return with a null targetUri means the job
      // exists but its target is empty.
      targetUri = null;

      if (source == null)
      {
        return false;
      }
      string relativeUri;
      
      if (!Remap(source.OriginalString, out relativeUri))
      {
        return false;
      }

      if (string.IsNullOrEmpty(relativeUri))
      {
        return true;
      }

      // A target that does not parse as a relative URI makes the remap fail.
      if (!Uri.TryCreate(relativeUri, UriKind.Relative, out targetUri))
      {
        return false;
      }

      if (targetUri.IsAbsoluteUri)
      {
        targetUri = m_mediaManager.GetRelativeUri(targetUri);
      }

      return true;
    }

    protected bool Remap(string source, out string target)
    {
      target = null;
      {
        if (string.IsNullOrEmpty(source))
        {
          return false;
        }
        // The comparison is exact string equality, so a source that differs only in case or
        // separators finds no job.
        IBackgroundTransferJob job = FindJobWithSource(source);
        if (job == null)
        {
          return false;
        }
        target = job.Target;
        // Rooted targets are made relative through the media manager; relative ones are returned
        // as stored.
        if (Path.IsPathRooted(target))
        {
          target = m_mediaManager.GetRelativePath(target);
        }
      }

      return true;
    }

    protected IBackgroundTransferJob FindJobWithSource(string source)
    {
      // The session's job list is fetched on the first lookup and reused for every later lookup on
      // this visitor.
      if (m_jobSession == null)
      {
        GetJobsInSession();
      }

      // The scan is linear and returns the first matching job when several share a source.
      foreach (var job in m_jobSession)
      {
        if (job.Source == source)
        {
          return job;
        }
      }

      return null;
    }

    private IBackgroundDownloadManager m_downloadManager;
    private Guid m_sessionId;
    private IJobSession m_jobSession;
    private IMediaManager m_mediaManager;
  }
}

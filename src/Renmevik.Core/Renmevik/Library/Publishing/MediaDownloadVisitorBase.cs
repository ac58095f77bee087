/*
 * Turns a document's media references into download jobs within one download session. Derived
 * visits can use ShouldCreateJobFor and CreateJobFor. ShouldCreateJobFor combines the MediaSet
 * filter with a check for jobs already scheduled. CreateJobFor resolves the source against
 * MediaRootDir and targets a sanitized file name in DestinationFolder. Both folders must be set
 * before jobs are created.
 */
using System;
using System.IO;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Publishing.MediaConversionService;

using DeviceTrackProperty = Renmevik.Library.Base.DeviceTrackProperty;

namespace Renmevik.Library.Publishing
{
  // Abstract visitor that is responsible to create all of the media download jobs using a supplied BackgroundDownloadManager instance 
  // and a session Guid.
  //  Derived classes should implement VisitXXXX
  abstract public class MediaDownloadVisitorBase : ILocalVisitor
  {
    public MediaDownloadVisitorBase(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, Guid sessionId)
    {
      m_downloadManager = downloadManager;
      m_sessionId = sessionId;
      m_localMediaManager = mediaManager;

      // All selects every referer flag, so by default no kind of media is filtered out.
      MediaSet = MediaReferer.All;
    }

    public MediaReferer MediaSet { get; set; }
    public IComponentLogger Logger { get; set; }
    public string DestinationFolder { get; set; }

    protected string MediaRootDir { get; set; }

    protected bool IsMediaTypeSupported(string url)
    {
      string[] unsupportedExtensions = m_localMediaManager.UnsupportedExtensions;

      var extension = Path.GetExtension(url);

      if (unsupportedExtensions == null || extension == null)
        return true;

      // Matching is case-insensitive and by substring, and GetExtension keeps the dot, so an entry
      // "mov" rejects ".MOV". A null list or a null url accepts everything.
      foreach (string ext in unsupportedExtensions)
      {
        if (extension.ToLower().Contains(ext.ToLower()))
        {
          return false;
        }
      }

      return true;
    }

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

    protected virtual IBackgroundTransferJob CreateJobFor(Uri source)
    {
      // Resolve relative URI according to internal positionning
      source = ToAbsolutePath(source);
      // Compute target path
      var filename = Path.GetFileName(source.LocalPath);
      // The sanitized name is placed in DestinationFolder, and a relative result is expanded
      // through the media manager.
      filename = m_localMediaManager.GetSafeFileName(filename);
      string localpath = Path.Combine(DestinationFolder, filename);
      if (!Path.IsPathRooted(localpath))
      {
        localpath = m_localMediaManager.GetFullPath(localpath);
      }
      // The scheme check comes after the path work, so an unsupported scheme returns null and adds
      // no job to the session.
      if (!m_downloadManager.SupportsScheme(source.Scheme))
      {
        return null;
      }

      var job = m_downloadManager.CreateJobInSession(m_sessionId);
      // The job keeps the resolved source as its original string; DownloadRemapVisitorBase later
      // looks jobs up by that Source.
      job.Assign(source.OriginalString, localpath);

      return job;
    }

    protected virtual IBackgroundTransferJob CreateJobFor(string source)
    {
      // RelativeOrAbsolute accepts both forms, so a bare file name becomes a relative URI that is
      // then resolved against MediaRootDir.
      Uri url = new Uri(source, UriKind.RelativeOrAbsolute);
      return CreateJobFor(url);
    }

    protected virtual bool ShouldCreateJobFor(string source, MediaReferer referer)
    {
      // A referer passes when it shares at least one flag with MediaSet; a MediaSet of None
      // rejects every referer.
      bool shouldCreateJob = (MediaSet & referer) != MediaReferer.None;
      return (shouldCreateJob && !string.IsNullOrEmpty(source) && !IsJobScheduledFor(source));
    }

    protected virtual bool ShouldCreateJobFor(Uri source, MediaReferer referer)
    {
      if (source == null)
      {
        return false;
      }

      // The Uri overload compares the resolved local path, so relative and absolute forms of the
      // same file count as one source.
      return ShouldCreateJobFor(ToAbsolutePath(source).LocalPath, referer);
    }

    protected virtual bool IsJobScheduledFor(string source)
    {
      // The session's jobs are fetched from the manager on every call rather than cached.
      var jobs = m_downloadManager.GetJobsInSession(m_sessionId);
      foreach (var job in jobs)
      {
        if (job.Source == source)
          return true;
      }

      return false;
    }

    protected virtual bool IsJobScheduledFor(Uri source)
    {
      return IsJobScheduledFor(source.LocalPath);
    }

    protected string ToAbsolutePath(string path)
    {
      if (string.IsNullOrEmpty(path))
      {
        return path;
      }
      if (Path.IsPathRooted(path))
      {
        return path;
      }

      // Null, empty and rooted paths pass through unchanged; any other path is joined under
      // MediaRootDir with Path.Combine.
      return Path.Combine(MediaRootDir, path);
    }

    protected Uri ToAbsolutePath(Uri path)
    {
      if (path == null)
      {
        return path;
      }
      if (path.IsAbsoluteUri)
      {
        return path;
      }

      // MediaRootDir must parse as an absolute URI. Standard relative resolution replaces its last
      // segment unless it ends with a separator, so a root of C:\media\root with "a.mp4" resolves
      // to C:/media/a.mp4.
      return new Uri(new Uri(MediaRootDir), path);
    }

    private IBackgroundDownloadManager m_downloadManager;
    private Guid m_sessionId;
    private IMediaManager m_localMediaManager;
  }
}

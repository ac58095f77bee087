/*
 * Base for jobs that bring a document's media into local storage through the shared
 * BackgroundDownloadManager. Clear may delete the downloaded target files and always removes the
 * transfer jobs. ConcludeWork marks the job Finished and deletes nothing.
 */
using System.IO;
using Renmevik.Common;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Library.Base;
using DeviceTrackProperty = Renmevik.Library.Base.DeviceTrackProperty;

namespace Renmevik.Library.Publishing
{
  // Abstract class whose responsibility is to make sure all media of given document is locally available 
  public abstract class DocumentMediaDownloaderBase : BackgroundTransferJobContractor
  {
    public DocumentMediaDownloaderBase(Document document, IMediaManager mediaManager) :
      base(BackgroundDownloadManager.Instance)
    {
      m_document = document;
      m_mediaManager = mediaManager;
      m_backgroundDownloadManager = BackgroundDownloadManager.Instance;
      State = BackgroundWorkerState.WIP;
      Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
    }

    public string DestinationFolder { get; set; }

    public override void Clear(bool nuke)
    {
      base.Clear(nuke);
      // A job at the end of a chain keeps its files unless nuke is true, and every other job
      // deletes them. Transfer jobs are removed in both cases.
      if (!IsEndOfChain || nuke)
      {
        ClearFiles();
      }
      RemoveTransferJobs();
    }

    protected override void ConcludeWork()
    {
      // Calling base.Clear directly skips this class's override, so normal completion removes
      // neither the files nor the transfer jobs.
      base.Clear(false);

      // Update state to finished
      State = BackgroundWorkerState.Finished;
      NotifyBackgroundWorkCompleted();
    }

    protected virtual void ClearFiles()
    {
      // The transfer manager and session id are inherited. Only targets that exist on disk are
      // deleted.
      foreach (var job in m_backgroundTransferManager.GetJobsInSession(m_transferJobSessionId))
      {
        if (File.Exists(job.Target))
        {
          LogInfo(string.Format("DocumentMediaDownloader: deleting downloaded file {0}", job.Target));
          File.Delete(job.Target);
        }
      }
    }

    protected Document m_document;
    protected IBackgroundDownloadManager m_backgroundDownloadManager;
    protected IMediaManager m_mediaManager;
  }
}

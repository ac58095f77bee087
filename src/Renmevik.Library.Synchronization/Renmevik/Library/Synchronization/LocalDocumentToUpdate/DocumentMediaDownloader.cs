/*
 * Downloads a document's media and then points the document's media fields at the local copies.
 * The Document setter must be called before QueueTransferJobs runs. QueueTransferJobs queues
 * transfers through a MediaDownloadVisitor under m_transferJobSessionId. RemapMediaPaths later
 * runs a DownloadRemapVisitor over that same session.
 */
using System;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization.LocalDocumentToUpdate
{
	public class DocumentMediaDownloader : DocumentMediaDownloaderBase
	{
		public DocumentMediaDownloader(IMediaManager mediaManager)
			: base(null, mediaManager)
		{
		}

		public IDocument Document
		{
			set
			{
				// A value that is not a Document is stored as null, so QueueTransferJobs then
				// throws InvalidOperationException.
				m_document = (value as Document);
			}
		}
		protected override void QueueTransferJobs()
		{
			LogHelper.LogInfo(Logger, "DocumentMediaDownloader: queuing transfer jobs");

			if (m_document == null)
			{
				throw new InvalidOperationException("DocumentMediaDownloader: Document has not been initalized");
			}

			MediaDownloadVisitor mediaDownloadVisitor = new MediaDownloadVisitor(m_backgroundDownloadManager, m_mediaManager, m_transferJobSessionId);
			mediaDownloadVisitor.DestinationFolder = m_document.MediaRootDir;
			// Only these five media sets are queued for download.
			mediaDownloadVisitor.MediaSet = (MediaReferer.Audio | MediaReferer.PreviewPD | MediaReferer.Device | MediaReferer.DevicePreview | MediaReferer.Drawing);

			mediaDownloadVisitor.Logger = Logger;
			m_document.Accept(mediaDownloadVisitor);

			// Registration happens after the visit, so it covers every job the visitor queued
			// under this session.
			RegisterToJobsInSession(m_transferJobSessionId);
		}

		protected override void RemapMediaPaths()
		{
			LogHelper.LogInfo(Logger, "DocumentMediaDownloader: remapping media paths");

            try
            {
                DownloadRemapVisitor downloadVisitor = new DownloadRemapVisitor(m_backgroundDownloadManager, m_mediaManager, m_transferJobSessionId);
                downloadVisitor.Logger = Logger;
                m_document.Accept(downloadVisitor);
            }
            catch (Exception e)
            {
                // Error records a wrapped exception with context, while the caller receives the
                // original exception e.
                Error = new Exception("An error occured during the media path remap following the media download", e);
                throw e;
            }
		}
	}
}

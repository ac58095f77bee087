/*
 * Handles the media step of creating a local document. QueueTransferJobs walks the document with a
 * MediaDownloadVisitor, which queues downloads into the document's MediaRootDir under
 * m_transferJobSessionId, and then registers for that session's jobs. RemapMediaPaths walks the
 * document again with a DownloadRemapVisitor using the same session id, so the paths point at the
 * downloaded files.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.LocalDocumentToCreate
{
	/// <summary>
	/// Search the media references within a given document, queues the download of the media files and remaps those references to the local paths.
	/// </summary>
	public class DocumentMediaDownloader : DocumentMediaDownloaderBase
	{
		public DocumentMediaDownloader(Library.Base.Document document, IMediaManager mediaManager)
			: base(document, mediaManager) { }

		protected override void QueueTransferJobs()
		{
			LogHelper.LogInfo(Logger, "Queuing transfer jobs");
			if (m_document == null)
			{
				throw new InvalidOperationException("DocumentMediaDownloader: Document has not been initalized");
			}

			var mediaDownloadVisitor = new MediaDownloadVisitor(m_backgroundDownloadManager, m_mediaManager, m_transferJobSessionId);
			// These flags select which kinds of node the visitor queues media for; a kind left out
			// here gets no download.
			mediaDownloadVisitor.MediaSet = MediaReferer.Document | MediaReferer.Scene | MediaReferer.Media | MediaReferer.Segment | MediaReferer.FileDescriptionItem | MediaReferer.AudioComment | MediaReferer.DeviceTrackProperty | MediaReferer.Drawing;
			// Files land in the document's MediaRootDir, so that property must already be set
			// before this step runs.
			mediaDownloadVisitor.DestinationFolder = m_document.MediaRootDir;
			mediaDownloadVisitor.Logger = Logger;

			// Kick off the media download
			m_document.Accept(mediaDownloadVisitor);
			RegisterToJobsInSession(m_transferJobSessionId);
		}

		protected override void RemapMediaPaths()
		{
			LogHelper.LogInfo(Logger, "DocumentMediaDownloader: remapping media paths");
			try
			{
				var downloadRemapVisitor = new DownloadRemapVisitor(m_backgroundDownloadManager, m_mediaManager, m_transferJobSessionId);
				downloadRemapVisitor.Logger = Logger;
				m_document.Accept(downloadRemapVisitor);
			}
			catch (Exception ex)
			{
				// Error is recorded for the job, and then the bare throw rethrows the original
				// exception with its stack unchanged.
				Error = new Exception("An error occured during the media path remap following the media download", ex);
				throw;
			}
		}
	}
}

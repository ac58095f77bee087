using System;

using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Brings the remote media of a document into its media folder so that the publishing chain
	/// can work on local files, and points the document at them. The files are removed with the
	/// job unless it is the end of the chain.
	/// </summary>
	public class LocalMediaDownloader : DocumentMediaDownloaderBase
	{
		public LocalMediaDownloader(Document document, IMediaManager mediaManager)
			: base(document, mediaManager)
		{
			DestinationFolder = document.MediaRootDir;
		}

		protected override void QueueTransferJobs()
		{
			MediaDownloadVisitor visitor = new MediaDownloadVisitor(m_backgroundDownloadManager, m_mediaManager, m_transferJobSessionId);
			visitor.DestinationFolder = DestinationFolder;
			visitor.Logger = Logger;
			m_document.Accept(visitor);
			RegisterToJobsInSession(m_transferJobSessionId);
		}

		protected override void RemapMediaPaths()
		{
			DownloadRemapVisitor visitor = new DownloadRemapVisitor(m_backgroundDownloadManager, m_mediaManager, m_transferJobSessionId);
			visitor.Logger = Logger;
			m_document.Accept(visitor);
		}
	}
}

/*
 * Imports a library document by wrapping a single DocumentDownloader as its only sub-contractor.
 * It becomes Ready once it has a source, a document, a media manager and a session manager with a
 * non-empty security token. No media folder is needed, because the document's own MediaRootDir is
 * passed on as the downloader's folder. As in the downloader, setters are refused while the job is
 * alive, each setter reruns TryPrepare, and SourceUrl is copied from the inner job when
 * sub-contractors are released.
 */
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using System;
using System.Xml.Serialization;
using Renmevik.Common;

namespace Renmevik.Library.Publishing
{
	#region Document Importer

	public class DocumentImporter : PublishingJobContractor, IDocumentImporter
	{
		public DocumentImporter(DCPReference srcReference, Document document, IMediaManager mediaManager, ISessionManager sessionManager) : this()
		{
			m_document = document;
			m_mediaManager = mediaManager;
			m_source = srcReference;
			m_sessionManager = sessionManager;
			TryPrepare();
		}

		public DocumentImporter()
		{
			this.DownloadMedia = true;
			m_document = null;
			m_source = null;
			m_sessionManager = null;
			m_mediaManager = null;

			TryPrepare();
		}

		public DCPReference Source
		{
			get
			{
				return m_source;
			}
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_source = value;
				TryPrepare();
			}
		}

		public Document Document
		{
			get
			{
				return m_document;
			}
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_document = value;
				TryPrepare();
			}
		}

		public ISessionManager SessionManager
		{
			get
			{
				return m_sessionManager;
			}
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_sessionManager = value;
				TryPrepare();
			}
		}

		public IMediaManager MediaManager
		{
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_mediaManager = value;
				TryPrepare();
			}
		}

		// Remote ID of the source
		public string SourceUrl
		{
			get;
			protected set;
		}

		/// <summary>
		/// Setting this does not book the chain again, so the value reaches the inner downloader
		/// only at the next TryPrepare.
		/// </summary>
		public bool DownloadMedia
		{
			get;
			set;
		}

		protected void TryPrepare()
		{
			if (this.IsAlive)
			{
				throw new InvalidOperationException();
			}

			Error = null;
			if (m_source != null && m_document != null && m_mediaManager != null && m_sessionManager != null && !string.IsNullOrEmpty(m_sessionManager.SecurityToken))
			{
				BookSubContractors();
				State = BackgroundWorkerState.Ready;
			}
			else
			{
				State = BackgroundWorkerState.Unavailable;
				ReleaseSubContractors();
			}
		}

		protected override void BookSubContractors()
		{
			ReleaseSubContractors();

			m_documentDownloader = new DocumentDownloader(m_source, m_document, m_mediaManager, m_sessionManager);
			// DownloadMedia is copied before MediaFolder because the MediaFolder setter runs the
			// inner TryPrepare, which books the inner chain from the DownloadMedia value at that
			// moment. If MediaRootDir is null or empty, the inner downloader stays Unavailable
			// even though this job is Ready.
			m_documentDownloader.DownloadMedia = DownloadMedia;
			m_documentDownloader.MediaFolder = m_document.MediaRootDir;
			m_documentDownloader.WorkLoad = 1;
			this.AddSubContractor(m_documentDownloader);
			
		}

		protected override void ReleaseSubContractors()
		{
			if (m_documentDownloader != null)
			{
				// Copies whatever SourceUrl the inner downloader holds at release time, before the
				// reference is dropped.
				SourceUrl = m_documentDownloader.SourceUrl;
			}
			base.ReleaseSubContractors();
			m_documentDownloader = null;
		}

		private Document m_document;
		private DCPReference m_source;
		private DocumentDownloader m_documentDownloader;
		private ISessionManager m_sessionManager;
		private IMediaManager m_mediaManager;
	}

	#endregion
}

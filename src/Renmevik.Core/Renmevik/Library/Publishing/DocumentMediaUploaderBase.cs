using System.Globalization;
using System.Threading;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Uploads the media of a document in one session of an upload manager: the derived class
	/// opens the session (OpenTransferSession), queues one upload per media file and remaps the
	/// document onto the uploaded files. The session is closed once the work is done, and aborted
	/// (the uploaded files erased) when the job is cleared without having completed.
	/// </summary>
	public abstract class DocumentMediaUploaderBase : BackgroundTransferJobContractor
	{
		protected Document m_targetDocument;
		protected IMediaManager m_mediaManager;
		protected long m_targetCollectionId;
		protected ISessionManager m_sessionManager;
		protected IBackgroundUploadManager m_backgroundUploadManager;

		public DocumentMediaUploaderBase(Document targetDocument, IMediaManager mediaManager, long collectionId, ISessionManager sessionManager, IBackgroundUploadManager backgroundUploadManager)
			: base(backgroundUploadManager)
		{
			m_targetDocument = targetDocument;
			m_mediaManager = mediaManager;
			m_targetCollectionId = collectionId;
			m_sessionManager = sessionManager;
			m_backgroundUploadManager = backgroundUploadManager;
			State = BackgroundWorkerState.Pending;
			Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
		}

		/// <summary>
		/// Opens the upload session m_transferJobSessionId.
		/// </summary>
		protected abstract void OpenTransferSession();

		protected override void BookSubContractors()
		{
			OpenTransferSession();
			base.BookSubContractors();
		}

		protected override void DoWorkInternal()
		{
			base.DoWorkInternal();
			m_backgroundUploadManager.CloseSession(m_transferJobSessionId);
		}

		public override void Clear(bool nuke)
		{
			base.Clear(nuke);
			if (m_backgroundUploadManager.IsSessionOpened(m_transferJobSessionId))
			{
				m_backgroundUploadManager.AbortSession(m_transferJobSessionId);
			}
			RemoveTransferJobs();
		}

		/// <summary>
		/// Web-service calls write numbers in the invariant culture, whatever the user's culture.
		/// </summary>
		protected void EnsureThreadUICulture()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
		}
	}
}

using System;
using System.Xml;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
	#region DocumentUploader

	/// <summary>
	/// Job that publishes a document into a collection of the library: its media are uploaded
	/// first (and the document remapped onto the uploaded files), then its body. Without an upload
	/// manager, the media go straight to the cloud storage (AmazonS3UploadManager).
	/// </summary>
	public class DocumentUploader : PublishingJobContractor, IDocumentUploader
	{
		public DocumentUploader()
		{
			TargetCollection = -1;
			Name = LibraryPublishingStrings.IDS_JOBNAME_BODYUPLOAD;
			State = BackgroundWorkerState.Pending;
		}

		#region IDocumentUploader Members
		public string RemoteDocumentURL { get; private set; }

		public long TargetCollection { get; set; }

		public Document Document { get; set; }

		public IMediaManager MediaManager
		{
			set { m_mediaManager = value; }
		}

		public ISessionManager SessionManager { get; set; }
		#endregion

		public IBackgroundUploadManager BackgroundUploadManager { get; set; }

		protected override void BookSubContractors()
		{
			ReleaseSubContractors();

			IBackgroundUploadManager uploadManager = BackgroundUploadManager ?? AmazonS3UploadManager.Instance;

			m_mediaUploader = new DocumentMediaUploader(Document, m_mediaManager, TargetCollection, SessionManager, uploadManager);
			m_mediaUploader.WorkLoad = 10;
			AddSubContractor(m_mediaUploader);

			// The media are on the cloud storage when the cloud upload manager has sent them
			m_bodyUploader = new DocumentBodyUploader(Document, TargetCollection, SessionManager, uploadManager is AmazonS3UploadManager);
			m_bodyUploader.WorkLoad = 1;
			AddSubContractor(m_bodyUploader);
		}

		protected override void ReleaseSubContractors()
		{
			// Keeps the address of the published document readable once the uploader is released
			if (m_bodyUploader != null)
			{
				RemoteDocumentURL = m_bodyUploader.RemoteDocumentURL;
			}
			base.ReleaseSubContractors();
			m_mediaUploader = null;
			m_bodyUploader = null;
		}

		private IMediaManager m_mediaManager;
		private DocumentMediaUploader m_mediaUploader;
		private DocumentBodyUploader m_bodyUploader;
	}

	#endregion

	#region DocumentMediaUploader

	/// <summary>
	/// Uploads the media files of the document in a session opened for its collection, then points
	/// the document at the uploaded files.
	/// </summary>
	class DocumentMediaUploader : DocumentMediaUploaderBase
	{
		public DocumentMediaUploader(Document document, IMediaManager mediaManager, long collectionId, ISessionManager sessionManager, IBackgroundUploadManager backgroundUploadManager)
			: base(document, mediaManager, collectionId, sessionManager, backgroundUploadManager)
		{
		}

		protected override void OpenTransferSession()
		{
			m_backgroundUploadManager.OpenSession(m_transferJobSessionId, m_targetDocument.Uuid, m_targetCollectionId, m_sessionManager.SecurityToken);
		}

		protected override void QueueTransferJobs()
		{
			EnsureThreadUICulture();
			MediaUploadVisitor visitor = new MediaUploadVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId);
			visitor.Logger = Logger;
			m_targetDocument.Accept(visitor);

			RegisterToJobsInSession(m_transferJobSessionId);
		}

		protected override void RemapMediaPaths()
		{
			// A document without media has nothing to remap
			if (m_backgroundTransferManager.GetJobsInSession(m_transferJobSessionId).Count == 0)
				return;

			UploadRemapVisitor visitor = new UploadRemapVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId);
			visitor.Logger = Logger;
			m_targetDocument.Accept(visitor);
		}
	}

	#endregion

	#region DocumentBodyUploader

	/// <summary>
	/// Adds the serialized document to its collection through the library's web service; the
	/// service answers with the address of the published document.
	/// </summary>
	class DocumentBodyUploader : PublishingJobImp
	{
		public DocumentBodyUploader(Document document, long collectionId, ISessionManager sessionManager, bool directMediaUpload)
		{
			m_document = document;
			m_collectionId = collectionId;
			m_sessionManager = sessionManager;
			m_directMediaUpload = directMediaUpload;
			Name = LibraryPublishingStrings.IDS_JOBNAME_BODYUPLOAD;
			Description = Name;
			State = BackgroundWorkerState.Pending;
		}

		public string RemoteDocumentURL { get; private set; }

		public override double Progress
		{
			get { return (State == BackgroundWorkerState.Completed) ? 1.0 : 0.0; }
		}

		protected override void DoWorkInternal()
		{
			SerializeDocument();
			CheckUserRequest();

			// Only network faults are worth another attempt
			RetryOnExceptionType(UploadDocumentBody, IsNetworkException, IsNetworkException, NetworkCallAttempts);

			CheckUserRequest();
		}

		private void SerializeDocument()
		{
			using (System.IO.StringWriter documentBuffer = new System.IO.StringWriter())
			{
				using (XmlWriter writer = XmlWriter.Create(documentBuffer))
				{
					m_document.WriteXml(writer);
					writer.Flush();
					m_serializedDocument = documentBuffer.ToString();
				}
			}
		}

		private void UploadDocumentBody()
		{
			Exception asyncException = null;
			WebServiceClient client = WebServiceClient.Create();
			client.AddDocumentToCollectionCompleted += (object sender, AsyncCompletedEventArgs<string> e) =>
			{
				asyncException = ErrorHelper.GetWCFClientResultException(e);
				if (asyncException == null && string.IsNullOrEmpty(e.Result))
					asyncException = new Exception("DocumentBodyUploader: the service has returned an empty document address");

				if (asyncException != null)
					LogHelper.LogException(Logger, "DocumentBodyUploader job has failed.", asyncException);
				else
					RemoteDocumentURL = e.Result;

				AcknowledgeAsyncCallResponse();
			};

			ResetAsyncCallResponse();
			client.AddDocumentToCollectionAsync(m_collectionId, m_serializedDocument, m_sessionManager.SecurityToken, m_directMediaUpload);
			WaitAsyncCallResponse(true);

			// Thrown on the job's thread, where the retry sees it
			if (asyncException != null)
				throw asyncException;
		}

		private Document m_document;
		private long m_collectionId;
		private ISessionManager m_sessionManager;
		private bool m_directMediaUpload;
		private string m_serializedDocument;
	}

	#endregion
}

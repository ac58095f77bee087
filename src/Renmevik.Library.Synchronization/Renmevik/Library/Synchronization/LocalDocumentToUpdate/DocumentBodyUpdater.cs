/*
 * Fetches the serialized body of a remote document from the web service and writes it over a local
 * synchronized document, as one job in a publishing chain. DoWorkInternal gets the text from
 * GetRemoteDocument through RetryOnExceptionType and then passes it to ProcessSerializedDocument.
 * ProcessSerializedDocument builds a free document from the text and updates the stored document
 * by id. The built document is kept in m_updatedDocument, and later steps read it through
 * UpdatedDocument. GetRemoteDocument makes the asynchronous service call blocking by resetting,
 * waiting for and acknowledging an async response signal around the completion callback.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Library.Base;

namespace Renmevik.Library.Synchronization.LocalDocumentToUpdate
{
	public class DocumentBodyUpdater : PublishingJobImp
	{
		public DocumentBodyUpdater(DCPReference remoteReference, long documentToUpdateId, ILibrarySession librarySession, ISessionManager sessionManager)
		{
			m_librarySession = librarySession;
			m_remoteReference = remoteReference;
			m_sessionManager = sessionManager;
			m_documentToUpdateId = documentToUpdateId;
			State = BackgroundWorkerState.Pending;
		}

		public IDocument UpdatedDocument => m_updatedDocument;

		/// <summary>
		/// Progress is coarse: it is 0.0 only while Pending and 1.0 in every other state, including
		/// while the job is still running.
		/// </summary>
		public override double Progress
		{
			get
			{
				if (State == BackgroundWorkerState.Pending)
				{
					return 0.0;
				}
				return 1.0;
			}
		}

		protected override void DoWorkInternal()
		{

            // IsNetworkException is passed as both predicates with a count of 3. Any exception
            // that gets through leaves DoWorkInternal before the local document is touched.
            var serializedDocument = RetryOnExceptionType(GetRemoteDocument, IsNetworkException, IsNetworkException, 3);
            
            CheckUserRequest();
			ProcessSerializedDocument(serializedDocument);
			CheckUserRequest();
        }

        public override void Clear(bool nuke)
        {
            base.Clear(nuke);
        }

        protected string GetRemoteDocument()
		{
			string serializedDocument = null;
			Exception asyncException = null;
			WebServiceClient wsClient = WebServiceClient.Create();
 
			// A result counts as success only with no error and a non-empty string. An error is
			// wrapped so it carries a message, and an empty result without an error becomes a
			// plain exception. Every branch acknowledges, so WaitAsyncCallResponse below can
			// return.
			wsClient.GetDocumentForSynchronizationCompleted += (sender, e) =>
			{
				if (e.Error == null && !string.IsNullOrEmpty(e.Result))
				{
					serializedDocument = e.Result;
				}
				else if (e.Error != null)
				{
					asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
					LogHelper.LogException(Logger, "DocumentBodyUpdater job has failed.", asyncException);
				}
				else if (string.IsNullOrEmpty(e.Result))
				{
					Exception exception = new Exception("The service has returned a null or empty serialized document");
					LogHelper.LogException(Logger, "DocumentBodyUpdater job has failed.", exception);
					asyncException = exception;
				}

				AcknowledgeAsyncCallResponse();
			};

			LogHelper.LogInfo(Logger, "DocumentBodyUpdater: calling GetDocumentForSynchronizationAsync");
			// The signal is reset before the call starts, so the acknowledgement that ends the
			// wait comes from this call's callback.
			ResetAsyncCallResponse();
			wsClient.GetDocumentForSynchronizationAsync((m_remoteReference.MatchId), m_sessionManager.SecurityToken);
			WaitAsyncCallResponse(true);

			// An exception captured in the callback is rethrown here on the calling thread, so the
			// retry wrapper in DoWorkInternal can see it.
			if (asyncException != null)
			{
				throw asyncException;
			}
            return serializedDocument;
		}

		protected void ProcessSerializedDocument(string serializedDocument)
		{
			try
			{
				LogHelper.LogInfo(Logger, "DocumentBodyUpdater: updating document");
				// If UpdateSynchronizedDocument throws, m_updatedDocument is already set even
				// though the job fails. The long id is cast to int for the update.
				m_updatedDocument = m_librarySession.CreateFreeDocumentFromCoreBaseString(serializedDocument);
				m_librarySession.UpdateSynchronizedDocument((int)m_documentToUpdateId, m_updatedDocument);
			}
			catch (Exception ex)
			{
				// Failures from both deserialization and the update get the same wrapper message.
				Exception ex2 = new Exception("DocumentBodyUpdater: Document deserialization has failed", ex);
				LogHelper.LogException(Logger, ex2);
				throw ex2;
			}
		}

		private ILibrarySession m_librarySession;

		private ISessionManager m_sessionManager;

		private DCPReference m_remoteReference;

		private long m_documentToUpdateId = -1L;

		private IDocument m_updatedDocument;
	}
}

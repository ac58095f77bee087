/*
 * Downloads one document's serialized body from the web service and copies it into an existing
 * local document. DoWorkInternal runs GetRemoteDocument through RetryOnExceptionType with
 * IsNetworkException passed for both predicates, then runs ProcessSerializedDocument, and calls
 * CheckUserRequest after each step. GetRemoteDocument turns the asynchronous service call into a
 * blocking one. It does this with the base class's Reset, Wait and Acknowledge signal, and with
 * locals that the completion handler captures.
 */
using System;
using System.ServiceModel;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Publishing;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;

namespace Renmevik.Library.Synchronization.LocalDocumentToCreate
{
	/// <summary>
	/// Retrieves the document description from the server (using web service).
	/// </summary>
	public class DocumentBodyDownloader : PublishingJobImp
	{
		public DocumentBodyDownloader(Base.DCPReference srcReference, IDocument document, ILibrarySession librarySession, ISessionManager sessionManager)
		{
			m_librarySession = librarySession;
			m_document = document;
			m_srcReference = srcReference;
			m_sessionManager = sessionManager;

			//Init  the job state
			State = Renmevik.Common.BackgroundWorkerState.Pending;
		}

		/// <summary>
		/// Reports 0 while the job is Pending and 1 in every other state, so there are no
		/// intermediate values.
		/// </summary>
		public override double Progress
		{
			get { return (State == Renmevik.Common.BackgroundWorkerState.Pending) ? 0 : 1; }
		}

		protected override void DoWorkInternal()
		{
			var serializedDocument = RetryOnExceptionType(GetRemoteDocument, IsNetworkException, IsNetworkException);
			CheckUserRequest();
			ProcessSerializedDocument(serializedDocument);
			CheckUserRequest();
		}

		/// <summary>
		/// Clear this job.
		/// </summary>
		/// <param name="nuke"><c>true</c> if the job should clean up everything, <c>false</c> if it should clean up what it allocated</param>
		public override void Clear(bool nuke)
		{
			base.Clear(nuke);
		}

		protected string GetRemoteDocument()
		{
			// The completion handler writes into these two locals, and they are read only after
			// WaitAsyncCallResponse returns.
			string serializedDocument = null;
			Exception asyncException = null;

			var client = WebServiceClient.Create();

			// The three branches cover every outcome: a non-empty result is kept, a service error
			// is wrapped, and a null or empty result with no error becomes a new exception. Every
			// branch ends by acknowledging, which releases the wait below.
			client.GetDocumentForSynchronizationCompleted += (sender, e) =>
			{
				// Check if we have some error
				if (e.Error == null && !string.IsNullOrEmpty(e.Result))
				{
					serializedDocument = e.Result;
				}
				else if (e.Error != null)
				{
					asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
					LogHelper.LogException(Logger, "DocumentBodyDownloader job has failed.", asyncException);
				}
				else if (string.IsNullOrEmpty(e.Result))
				{
					var excpetion = new Exception("The service has returned a null or empty serialized document");
					LogHelper.LogException(Logger, "DocumentBodyDownloader job has failed.", excpetion);
					asyncException = excpetion;
				}

				AcknowledgeAsyncCallResponse();
			};

			LogHelper.LogInfo(Logger, "DocumentBodyDownloader: calling GetDocumentForSynchronizationAsync");
			// The signal is reset before the call starts, so the wait that follows blocks until
			// this call's own completion handler acknowledges.
			ResetAsyncCallResponse();
			client.GetDocumentForSynchronizationAsync(m_srcReference.MatchId, m_sessionManager.SecurityToken);
			WaitAsyncCallResponse(true);

			// The exception captured on the callback is rethrown on this thread, so the retry
			// wrapper in DoWorkInternal can see it.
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
				// The media root is captured before the copy and assigned back afterwards, so the
				// local document keeps its own media root whatever DeepCopyTo wrote there.
				string oldMediaRootDir = m_document.MediaRootDir;
				LogHelper.LogInfo(Logger, "DocumentBodyDownloader: deserializing document");
				// If the result is not a Library.Base.Document, the as-cast gives null and the
				// next call throws; the catch below wraps that failure as well.
				var newDocument = m_librarySession.CreateFreeDocumentFromCoreBaseString(serializedDocument) as Library.Base.Document;
				newDocument.DeepCopyTo(m_document as Library.Base.Document);
				m_document.MediaRootDir = oldMediaRootDir;
			}
			catch (Exception ex)
			{
				var exception = new Exception("DocumentBodyDownloader: Document deserialization has failed", ex);
				LogHelper.LogException(Logger, exception);
				throw exception;
			}
		}

		#region Private members
		private ILibrarySession m_librarySession;
		private Base.DCPReference m_srcReference;
		private IDocument m_document;
		private ISessionManager m_sessionManager;
		#endregion
	}
}

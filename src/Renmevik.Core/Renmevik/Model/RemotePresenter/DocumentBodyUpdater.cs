/*
 * Sends a document's body to the remote web service and then points the source document at the
 * uploaded media. DoWorkInternal serializes the remote document to an XML string, uploads it with
 * the session manager's security token, and passes the returned remapping prefix to a visitor over
 * the source document. Each step uses the field that the previous step filled.
 */
using System;
using System.IO;
using System.Xml;

using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Library.Publishing;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Common;

namespace Renmevik.Model.RemotePresenter
{
	public class DocumentBodyUpdater : PublishingJobImp
	{
		public DocumentBodyUpdater (Document srcDocument, Document remoteDocument, ISessionManager sessionManager, bool directMediaUpload)
		{
			m_remoteDocument = remoteDocument;
			m_srcDocument = srcDocument;
			m_sessionManager = sessionManager;
			m_directMediaUpload = directMediaUpload;
			
			State = BackgroundWorkerState.Initialized;
		}

		public override double Progress {
			// Reports 0 while still Initialized and 1.0 after that, with no values in between.
			get { return (State == BackgroundWorkerState.Initialized ? 0 : 1.0); }
		}

		#region protected methods
		protected override void DoWorkInternal ()
		{
			SerializeDocument();
			CheckUserRequest();
			
			// The upload runs through RetryOnExceptionType with IsNetworkException and
			// NetworkCallAttempts as its terms; the remap runs only after it returns.
			RetryOnExceptionType(UploadDocumentBody, IsNetworkException, IsNetworkException, NetworkCallAttempts);
			UpdateSourceDocumentBody();
			CheckUserRequest();
		}
		#endregion
		#region implementation 
		private void SerializeDocument()
		{
			using (System.IO.StringWriter sw = new System.IO.StringWriter()) {
				using (XmlWriter xw = XmlWriter.Create (sw)){
					m_remoteDocument.WriteXml (xw);
					// The XmlWriter is still open at this point, so flushing is what moves its
					// buffered XML into the StringWriter before the string is read.
					xw.Flush();
					m_serializedDocument = sw.ToString();
				}
			}
		}
		
		private void UploadDocumentBody()
		{
			if (string.IsNullOrEmpty(m_serializedDocument)) {
				Exception e = new Exception("DocumentBodyUploader: Invalid serialized document string");
				LogError(e);
				throw e;
			}
			WebServiceClient client = WebServiceClient.Create();
			m_synchData = client.SynchronizeDocument(m_serializedDocument, m_sessionManager.SecurityToken, m_directMediaUpload);
		}
		
		private void UpdateSourceDocumentBody()
		{
			// m_synchData is filled by UploadDocumentBody, so this step must not run before a
			// successful upload.
			var visitor = new RemotePathToAbsoluteVisitor(m_synchData.MediaRemappingPrefix);
			m_srcDocument.Accept(visitor);
		}
		#endregion
		#region private fields
		Document							m_remoteDocument;
		Document							m_srcDocument;
		DocUploadUpdateSynchData			m_synchData;
		ISessionManager						m_sessionManager;
		string								m_serializedDocument;
		bool								m_directMediaUpload;
		#endregion
	}
}

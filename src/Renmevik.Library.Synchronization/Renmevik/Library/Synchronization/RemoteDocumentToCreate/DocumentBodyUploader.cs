/*
 * Uploads the remote document by first writing it to an XML string in memory. That string is then
 * sent, with the collection ids and the session's security token, through a web call made
 * blocking. DoWorkInternal serializes once and runs UploadDocumentBody under RetryOnExceptionType,
 * with NetworkCallAttempts tries for network exceptions. UploadDocumentBody resets the wait,
 * starts the asynchronous call and waits. Its completion handler stores either the result in
 * UpdateSyncData or an error, then acknowledges the wait. A stored error is rethrown after the
 * wait.
 */
using System;
using System.Xml;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;

namespace Renmevik.Library.Synchronization.RemoteDocumentToCreate
{
    /// <summary>
    /// Creates the remote document in its collections of the cloud library from its serialized
    /// body; the service answers with the synchronisation data of the new document.
    /// </summary>
    public class DocumentBodyUploader : PublishingJobImp
    {
        public DocumentBodyUploader(Document remoteDocument, long[] collectionIds, ISessionManager sessionManager, bool directMediaUpload)
        {
            m_remoteDocument = remoteDocument;
            CollectionIds = collectionIds;
            m_sessionManager = sessionManager;
            m_directMediaUpload = directMediaUpload;
            State = BackgroundWorkerState.Pending;
        }

        private Document m_remoteDocument;
        private ISessionManager m_sessionManager;
        /// <summary>
        /// Filled once per run and reused by every retry of UploadDocumentBody.
        /// </summary>
        private string m_serializedDocument;
        private bool m_directMediaUpload;

        /// <summary>
        /// The collections the document is created in.
        /// </summary>
        public long[] CollectionIds { get; set; }

        public DocUploadUpdateSynchData UpdateSyncData { get; private set; }

        public override double Progress
        {
            // There is no partial progress: the value stays 0 until the job reaches Completed.
            get { return (State == BackgroundWorkerState.Completed) ? 1.0 : 0.0; }
        }

        protected override void DoWorkInternal()
        {
            using (System.IO.StringWriter documentBufferOutput = new System.IO.StringWriter())
            {
                using (XmlWriter xmlSerializationWriter = XmlWriter.Create(documentBufferOutput))
                {
                    m_remoteDocument.WriteXml(xmlSerializationWriter);
                    xmlSerializationWriter.Flush();
                    m_serializedDocument = documentBufferOutput.ToString();
                }
            }
            CheckUserRequest();

            RetryOnExceptionType(UploadDocumentBody, IsNetworkException, IsNetworkException, NetworkCallAttempts);

            CheckUserRequest();
        }

        private void UploadDocumentBody()
        {
            // A null or empty collection list is logged and thrown before any service call is
            // made.
            if ((CollectionIds == null) || (CollectionIds.Length == 0))
            {
                Exception badCollectionIdException = new Exception("DocumentBodyUploader: Invalid target collection id");
                LogError(badCollectionIdException);
                throw badCollectionIdException;
            }

            // The handler records a failure here instead of throwing, so it is rethrown on this
            // method's thread after the wait.
            Exception asyncException = null;
            // Each attempt builds a new client, so a retry never leaves two handlers on one
            // client.
            WebServiceClient client = WebServiceClient.Create();
            client.AddDocumentToCollectionsWithSynchCompleted += (object sender, AsyncCompletedEventArgs<DocUploadUpdateSynchData> e) =>
            {
                // A call with no error but a null result still counts as a failure.
                if (e.Error != null)
                    asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
                else if (e.Result == null)
                    asyncException = new Exception("The service has returned a null synchronization data result");
                else
                    UpdateSyncData = e.Result;
                AcknowledgeAsyncCallResponse();
            };

            // Resetting before the call starts means only this call's acknowledgement ends the
            // wait.
            ResetAsyncCallResponse();
            client.AddDocumentToCollectionsWithSynchAsync(CollectionIds, m_serializedDocument, m_sessionManager.SecurityToken, m_directMediaUpload);
            WaitAsyncCallResponse(true);

            if (asyncException != null)
                throw asyncException;
        }
    }
}

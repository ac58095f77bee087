/*
 * Serializes a document to an XML string and sends it to the library's SynchronizeDocument web
 * service, keeping the returned synchronization data in UpdateSyncData. DoWorkInternal runs the
 * steps in a fixed order: serialize once, check for cancellation, upload with retries on network
 * errors, then check for cancellation again. The upload turns the asynchronous service call into a
 * blocking one: it resets the response, starts the call, and waits for the completion handler's
 * acknowledgment. Failures reported to the handler are rethrown on the working thread, where the
 * retry logic can act on them.
 */
using System;
using System.IO;
using System.Xml;

using Renmevik.LibraryCore.WebServices;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Common;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Model.WebSession;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    /// <summary>
    /// Responsible for the preliminary steps of updating/re-synching a particular remote document (at their DCP_ID)
    /// The updated document is assumed to have already been remapped such that any updates to media paths are honored.
    /// </summary>
    public class DocumentBodyUpdater : PublishingJobImp
    {
        #region Constructors
        /// <summary>
        /// The collection ids are only checked for presence before the upload. The service call
        /// itself sends the serialized document, the session's security token and the
        /// directMediaUpload flag.
        /// </summary>
        public DocumentBodyUpdater(Document remoteDocument, long[] collectionIds, ISessionManager sessionManager, bool directMediaUpload)
        {
            m_remoteDocument = remoteDocument;
            m_destinationCollectionIds = collectionIds;
            m_sessionManager = sessionManager;
            m_directMediaUpload = directMediaUpload;
            State = BackgroundWorkerState.Ready;
            RemoteDocumentURL = null;
        }
        #endregion

        #region Instance fields and properties

        private Document m_remoteDocument;
        private ISessionManager m_sessionManager;
        private long[] m_destinationCollectionIds;
        private string m_serializedDocument;
        private bool m_directMediaUpload;

        public string RemoteDocumentURL { get; private set; }
        public DocUploadUpdateSynchData UpdateSyncData { get; private set; }

        public override double Progress
        {
            // Reports no intermediate values: 0.0 while Ready and 1.0 in any other state,
            // including failure.
            get
            {
                if (State == BackgroundWorkerState.Ready)
                    return 0.0;
                return 1.0;
            }
        }
        #endregion

        #region Instance methods
        /// <summary>
        /// Serialization happens once, before the retries, so every upload attempt sends the same
        /// string. RetryOnExceptionType receives IsNetworkException as both predicates, with a
        /// count of 3.
        /// </summary>
        protected override void DoWorkInternal()
        {
            // Helper function, to be called by each version of DoWork
            SerializeDocument();

            // Allow cancellation
            CheckUserRequest();

            // Retry service call in the event that the remote site is not available
            RetryOnExceptionType(
                () => UploadDocumentBody(),
                (ex) => IsNetworkException(ex),
                (ex) => IsNetworkException(ex),
                3);

            // Allow cancellation
            CheckUserRequest();
        }

        private void SerializeDocument()
        {
            using (System.IO.StringWriter documentBufferOutput = new System.IO.StringWriter())
            {
                using (XmlWriter xmlSerializationWriter = XmlWriter.Create(documentBufferOutput))
                {
                    // The Flush that follows moves the XmlWriter's buffered output into the
                    // StringWriter before its text is read.
                    m_remoteDocument.WriteXml(xmlSerializationWriter);

                    // Make a copy of the serialized document.
                    xmlSerializationWriter.Flush();

                    m_serializedDocument = documentBufferOutput.ToString();
                }
            }
        }

        /// <summary>
        /// Rejects an empty serialized string, or a null or empty id array, with a logged exception
        /// before any network call. It then blocks until the asynchronous call completes.
        /// </summary>
        private void UploadDocumentBody()
        {
            // Check for non-initialized serialized document but initialized collectionId(s)
            if (string.IsNullOrEmpty(m_serializedDocument))
            {
                Exception badDocumentException = new Exception("DocumentBodyUploader: Invalid serialized document string");
                LogError(badDocumentException);
                throw badDocumentException;
            }
            if ((m_destinationCollectionIds == null) || (m_destinationCollectionIds.Length == 0))
            {
                Exception badCollectionIdException = new Exception("DocumentBodyUpdater: Invalid target collection id");
                LogError(badCollectionIdException);
                throw badCollectionIdException;
            }

            // Use the newest WebServiceClient
            System.Exception asyncException = null;
            // A new client is created per attempt, so each retry attaches its own handler to a
            // fresh completion event.
            WebServiceClient myWebServiceClient = WebServiceClient.Create();
            myWebServiceClient.SynchronizeDocumentCompleted += (object sender, AsyncCompletedEventArgs<DocUploadUpdateSynchData> e) =>
            {
                // An error takes priority over a result, and a completion with neither an error
                // nor a result is turned into an exception. Every completion therefore sets either
                // UpdateSyncData or asyncException before acknowledging.
                if (e.Error == null && e.Result != null)
                {
                    UpdateSyncData = e.Result;                    
                }
                else if (e.Error != null)
                {
                    asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
                    Component.ReporterLib.LogHelper.LogException(this.Logger, "DocumentBodyUpdater job has failed.", asyncException);
                }
                else if (e.Result == null)
                {
                    System.Exception exception = new System.Exception("The service has returned a null synchronization data result");
                    Component.ReporterLib.LogHelper.LogException(this.Logger, "DocumentBodyUpdater job has failed.", exception);
                    asyncException = exception;
                }

                // Called at the end of every branch, after the outcome has been stored, so the
                // waiting thread resumes with the outcome in place.
                AcknowledgeAsyncCallResponse();
            };

            // The reset comes before the call starts, so the acknowledgment being waited for
            // belongs to this call.
            ResetAsyncCallResponse();
            myWebServiceClient.SynchronizeDocumentAsync(m_serializedDocument, m_sessionManager.SecurityToken, m_directMediaUpload);
            WaitAsyncCallResponse(true);

            // The exception captured by the handler is rethrown here, on the thread running the
            // retry loop, where IsNetworkException can classify it.
            if (asyncException != null)
                throw asyncException;

            // Covers the case where no error was captured but UpdateSyncData is still unset after
            // the wait.
            if (UpdateSyncData == null)
            {
                System.Exception badResultException = new System.Exception("DocumentBodyUploader: Service SynchronizeDocument has returned an invalid DocUploadUpdateSyncData object");
                LogError(badResultException);
                throw badResultException;
            }
        }
        #endregion
    }
}

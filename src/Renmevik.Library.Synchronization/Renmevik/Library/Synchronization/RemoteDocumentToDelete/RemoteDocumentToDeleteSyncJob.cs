/*
 * Deletes one document from the remote pool as a synchronization job. DoWorkInternal creates a
 * fresh web service client, checks for a user abort, runs DeleteDocument through
 * RetryOnExceptionType with IsNetworkException for both predicates and a count of 3, then checks
 * for an abort again. DeleteDocument turns the service's event-based async call into a blocking
 * one: it resets the response signal, starts the call, waits, and then rethrows any error the
 * completion handler captured. The job carries no local document, so its local identity members
 * return fixed values.
 */
using System;
using System.IO;
using System.ServiceModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Library.Synchronization;
using Renmevik.Library.Publishing;
using Renmevik.Model;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;

namespace Renmevik.Library.Synchronization.RemoteDocumentToDelete
{
    public class RemoteDocumentToDeleteSyncJob : PublishingJobImp, ISynchronizationJob
    {
        #region Members
        /// <summary>
        /// Its MatchId is both the id sent to the delete call and the value reported as RemoteId.
        /// </summary>
        private DCPReference m_remoteReference;
        private ISessionContext m_remoteSessionContext;
        private ISessionContext m_localSessionContext;
        private WebServiceClient m_cbsService;
        #endregion

        #region Construction
        public RemoteDocumentToDeleteSyncJob(DCPReference remoteReference, ISessionContext localSessionContext, ISessionContext remoteSessionContext)
        {
            m_remoteReference = remoteReference;
            m_localSessionContext = localSessionContext;
            m_remoteSessionContext = remoteSessionContext;
            State = BackgroundWorkerState.Ready;
        }
        #endregion

        #region Overrided methods

        protected override void DoWorkInternal()
        {
            // The client is created on every run rather than in the constructor, and Clear drops
            // it again afterwards.
            m_cbsService = WebServiceClient.Create();

            //check to see if we should abort
            CheckUserRequest();

            // Try to delete document
            RetryOnExceptionType(DeleteDocument, IsNetworkException, IsNetworkException, 3);

            //check to see if we should abort
            CheckUserRequest();
        }

        public override void Clear(bool nuke)
        {
            base.Clear(nuke);
            m_cbsService = null;
        }

        #endregion

        #region Properties Members

        public SynchronizationJobType JobType { get { return SynchronizationJobType.RemoteDocumentToDelete; } }

        /// <summary>
        /// The job has no local document, so LocalId is fixed at -1 and LocalReference is a new
        /// empty reference on each read.
        /// </summary>
        public virtual long LocalId { get { return -1; } }

        public virtual long RemoteId { get { return m_remoteReference.MatchId; } }

        public virtual DCPReference LocalReference { get { return new DCPReference(); } }

        public virtual DCPReference RemoteReference { get { return m_remoteReference; } }

        #endregion

        #region Methods Members

        protected void DeleteDocument()
        {
            // The handler may run on another thread, so it stores the error here instead of
            // throwing; the error is rethrown after the wait, where it reaches the retry wrapper.
            Exception asyncException = null;
            // The handler is detached after the wait, so a retry's answer is not released by an
            // earlier attempt's handler.
            EventHandler<System.ComponentModel.AsyncCompletedEventArgs> completed = (sender, e) =>
                                                          {
                                                              if (e.Error != null)
                                                                  asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
                                                              AcknowledgeAsyncCallResponse();
                                                          };
            m_cbsService.DeleteDocumentInPoolCompleted += completed;
            LogInfo(string.Format("RemoteDocumentToDelete: Deleting document with remoteId {0}", m_remoteReference.MatchId));
            // The delete request carries the local library's document snapshot time, converted to
            // UTC.
            DateTime dbTimeStamp = m_localSessionContext.LibrarySession.DocumentSnapshotTimestamp.UtcDateTime;
            // The signal is reset before the call starts, so the wait below blocks until this
            // call's handler acknowledges it.
            ResetAsyncCallResponse();
            m_cbsService.DeleteDocumentInPoolAsync(m_remoteReference.MatchId, m_remoteSessionContext.SessionManager.SecurityToken, dbTimeStamp);
            WaitAsyncCallResponse(true);
            m_cbsService.DeleteDocumentInPoolCompleted -= completed;

            if (asyncException != null)
            {
                throw asyncException;
            }            
        }


        #endregion
    }
}

/*
 * Synchronizes document-to-collection link ownership between the local library and the remote
 * service for the current account. It works from a remote snapshot given at construction.
 * DoWorkInternal evaluates the local link status against that snapshot, applies it locally through
 * UpdateLocalDocumentOwnerships, and then sends the remote share through
 * UpdateRemoteDocumentOwnerships. It checks for a user request between steps and reports progress
 * at 0.25, 0.5 and 1.0. The remote call runs asynchronously but is made blocking with the base
 * class's reset, acknowledge and wait helpers, and it is retried on network exceptions.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization.DocumentOwnershipToUpdate
{
    public class DocumentOwnershipToUpdateSyncJob : PublishingJobImp , ISynchronizationJob
    {
        public DocumentOwnershipToUpdateSyncJob(SynchSnapshot snapshot, IPresenterContext localPresenterContext,
                                                    ISessionContext remoteSessionContext)
		{
            RemoteSnapshot = snapshot;
            m_localPresenterContext = localPresenterContext;
            m_remoteSessionContext = remoteSessionContext;
            State = BackgroundWorkerState.Pending;
		}

        #region Interface ISynchronizationJob

        public SynchronizationJobType JobType { get { return SynchronizationJobType.DocumentOwnershipToUpdate; } }

        /// <summary>
        /// The job covers the links of the whole account rather than one item, so both ids are -1
        /// and both references are newly constructed default DCPReference values on every read.
        /// </summary>
        public virtual long LocalId { get { return -1; } }
        public virtual long RemoteId { get { return -1; } }
        public DCPReference LocalReference { get { return new DCPReference(); } } 
        public DCPReference RemoteReference { get { return new DCPReference(); } } 

        #endregion

        #region Overrides PublishingJobImp

        /// <summary>
        /// The setter raises the base class's modification notice with the member name taken from
        /// the Progress expression, so listeners hear about each of the three progress steps.
        /// </summary>
        public override double Progress
        {
            get { return m_progress; }
            protected set
            {
                m_progress = value;
                NotifyBackgroundWorkModified(Reflector<PublishingJobImp>.GetMember(p => p.Progress).Name);
            }
        }
        public Renmevik.LibraryCore.WebServices.SynchSnapshot RemoteSnapshot { get; set; }

        protected override void DoWorkInternal()
		{
            LogHelper.LogInfo(Logger, "Executing DocumentOwnershipToUpdateSyncJob");
            // Compares local collection-document links against RemoteSnapshot for the current
            // account; the resulting set drives the remote update further down.
            CollDocLinkSynchInfoSet localSynchData = m_localPresenterContext.LibrarySession.EvalLocalCollDocLinksSynchStatus(TxManager.Instance.AccountId, RemoteSnapshot);
            CheckUserRequest();
            Progress = 0.25;
			// All ops which require callbacks are moved in a separagte method in order to preserve the call hierarchy and relative exception/ 
            // evaluation handling
            UpdateLocalDocumentOwnerships(localSynchData);
            CheckUserRequest();
            Progress = 0.5;
            UpdateRemoteDocumentOwnerships(localSynchData);  
			CheckUserRequest();
            Progress = 1.0;
        }

        /// <summary>
        /// Computes its own link set from RemoteSnapshot, writes that ownership data into the local
        /// links, and then lets PICollection refresh the synchronization links of the affected
        /// collections from the same set, with a user-request check between the two writes.
        /// </summary>
        protected void UpdateLocalDocumentOwnerships(CollDocLinkSynchInfoSet data)
        {
            CollDocLinkSynchInfoSet localSynchData = m_localPresenterContext.LibrarySession.EvalLocalCollDocLinksSynchStatus(TxManager.Instance.AccountId, RemoteSnapshot);

            CheckUserRequest();
            //update owndership info
            m_localPresenterContext.LibrarySession.UpdateLocalLinksWithSynchData(TxManager.Instance.AccountId, localSynchData);

            CheckUserRequest();

            // Update collections accordingly
            Model.LocalPresenter.PICollection.UpdateSynchronizationLinks(m_localPresenterContext, localSynchData);
        }

        /// <summary>
        /// Builds the update for the remote service from the RemoteToDelete and RemoteToCreate
        /// parts of the set, stamped with the remote synchronization time as a UTC DateTime. When
        /// IsEmpty reports nothing to send, it returns without creating a client or making any
        /// network call.
        /// </summary>
        protected void UpdateRemoteDocumentOwnerships(CollDocLinkSynchInfoSet data)
        {
            //forward changes to Cloud
            var remoteUpdateData = new CollDocLinksUpdateSynchInfo();

            //kind of cross fill operation for cbs structures
            remoteUpdateData.SetLinks( data.RemoteToDelete, data.RemoteToCreate);

            //cbs requires UTC dates
            remoteUpdateData.LastSynchTSRemoteUtc = data.SynchUTCTSRemote.UtcDateTime;
            if (remoteUpdateData.IsEmpty())
                return;

            var syncCall = new Action(()=>SynchronizeOwnerships(remoteUpdateData));
            
            // The call is handed to RetryOnExceptionType with IsNetworkException as both
            // predicates and NetworkCallAttempts as the attempt count; each retry reruns the whole
            // Action, so each attempt builds its own client.
            RetryOnExceptionType(syncCall, IsNetworkException, IsNetworkException, NetworkCallAttempts);   
        }

        /// <summary>
        /// Creates a new client per attempt, so a completion handler only listens to its own
        /// request. The handler records any error, wrapped so that it carries a message, and then
        /// acknowledges the response. The reset is issued before the async call starts, so the
        /// completion cannot arrive ahead of it. After the wait returns, a captured error is
        /// rethrown on the job's thread, where the retry logic sees it like a synchronous failure.
        /// </summary>
        protected void SynchronizeOwnerships(CollDocLinksUpdateSynchInfo remoteUpdateData)
        {
            Exception asyncException = null;
            Model.WebSession.WebServiceClient cbsService = WebServiceClient.Create();
            cbsService.SynchronizeDocumentCollectionLinksCompleted += (object sender, System.ComponentModel.AsyncCompletedEventArgs e) =>
            {
                if (e.Error != null) // Capture the exception in order to handle the async exceptions exactly at the same place as sync exception
                    asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
                AcknowledgeAsyncCallResponse();
            };
            ResetAsyncCallResponse();
            cbsService.SynchronizeDocumentCollectionLinksAsync(remoteUpdateData, m_remoteSessionContext.SessionManager.SecurityToken);
            WaitAsyncCallResponse(true); // throwIfTimeout = true

            if (asyncException != null)
                throw asyncException;
        }

        #endregion

        #region members

        private IPresenterContext m_localPresenterContext;
        private ISessionContext m_remoteSessionContext;
        private double m_progress;
        #endregion
    }
}

/*
 * Creates a local collection from a remote one. It fetches the full synchronization data for the
 * collection named by the remote reference and attaches a new local collection carrying that data
 * to the global presenter cache. DoWorkInternal opens a service client held in a field, fetches
 * the data with retries on network exceptions, builds the local collection and then drops the
 * client, checking for a user request after each step. Clear drops the client as well, so a job
 * cleared mid-run does not keep it.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization.LocalCollectionToCreate
{
    public class LocalCollectionToCreateSyncJob : PublishingJobImp , ISynchronizationJob
    {
        public LocalCollectionToCreateSyncJob(DCPReference remoteReference, IPresenterContext localPresenterContext,
            ISessionContext remoteSessionContext)
		{
            m_remoteReference = remoteReference;

            m_localPresenterContext = localPresenterContext;
            m_remoteSessionContext = remoteSessionContext;

            State = BackgroundWorkerState.Pending;
		}

        #region Interface ISynchronizationJob

        public SynchronizationJobType JobType { get { return SynchronizationJobType.LocalCollectionToCreate; } }

        public virtual long LocalId { get { return -1; } }
        /// <summary>
        /// Only the remote side exists before the job runs, so the local id is -1 and the local
        /// reference is a new default value; the remote id is the collection id of the given
        /// reference.
        /// </summary>
        public virtual long RemoteId { get { return m_remoteReference.CollectionId; } }
        public DCPReference LocalReference { get { return new DCPReference(); } } 
        public DCPReference RemoteReference { get { return m_remoteReference; } } 

        #endregion

        #region Overrides PublishingJobImp

        protected override void DoWorkInternal()
		{
            LogHelper.LogInfo(Logger, string.Format("Executing LocalCollectionToCreateSyncJob - RemoteCollectionId is {0}", m_remoteReference.CollectionId));
			OpenService();
			CheckUserRequest();
            // Each retry calls GetRemoteCollectionInfo again on the same client, and the generic
            // form of RetryOnExceptionType returns the fetched data to this method.
            CollectionFullSynchData synchData = RetryOnExceptionType<CollectionFullSynchData>( ()=>GetRemoteCollectionInfo(),IsNetworkException, IsNetworkException, NetworkCallAttempts);
            CheckUserRequest();
            ProcessSerializedCollection(synchData);
			CheckUserRequest();
			CloseService();
			CheckUserRequest();
		}

        /// <summary>
        /// The base Clear runs first and then the client is dropped, so clearing also drops a
        /// client left behind by a job that stopped before its own CloseService.
        /// </summary>
        public override void Clear(bool nuke)
        {
            base.Clear(nuke);
            CloseService();
        }
        #endregion

        #region Privates

        protected void OpenService()
        {
            if (m_cbsService == null)
            {
                m_cbsService = WebServiceClient.Create();
            }
        }
        /// <summary>
        /// Only clears the field; the next OpenService then creates a new client.
        /// </summary>
        protected void CloseService()
        {
            if (m_cbsService != null)
            {
                m_cbsService = null;
            }
        }

        /// <summary>
        /// Fetches the synchronization data of one remote collection, making the async service call
        /// blocking. The handler sorts the outcome into three cases: data without an error is kept,
        /// an error is captured with a message, and no error with no result becomes a new
        /// exception. Every case acknowledges the response, so the wait always ends.
        /// </summary>
        protected CollectionFullSynchData GetRemoteCollectionInfo()
		{
            Exception asyncException = null;
            CollectionFullSynchData[] synchData = null;
            // The service client is kept across retries: the handler is detached after the wait, so
            // an earlier attempt's handler does not release a retry's wait.
            EventHandler<AsyncCompletedEventArgs<CollectionFullSynchData[]>> completed = (object sender, AsyncCompletedEventArgs<CollectionFullSynchData[]> e) =>
                {
                    if (e.Error == null && e.Result != null)
                    {
                        synchData = e.Result;
                    }
                    else if (e.Error != null)// Capture the exception in order to handle the async exceptions exactly at the same place as sync exception
                    {
                        asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
                        LogHelper.LogException(Logger, "LocalCollectionToCreate job has failed.", asyncException);
                    }
                    else if (e.Result == null)
                    {
                        Exception ex = new Exception("The service has returned a null synchronization data result");
                        LogHelper.LogException(Logger, "LocalCollectionToCreate job has failed.", ex);
                        asyncException = ex;
                    }
                    AcknowledgeAsyncCallResponse();
                };
            m_cbsService.GetCollectionForSynchronizationCompleted += completed;

            // Ids of zero or below, such as 0 or -1, are rejected before any request is sent.
            if (m_remoteReference.CollectionId <= 0)
            {
                Exception ex = new Exception(string.Format("LocalCollectionToCreateSyncJob job: the remote collection ID is invalid ({0})", m_remoteReference.CollectionId));
                LogError(ex);
                throw ex;
            }
				
			// The service takes an array of ids; a one-element array is sent, and only the first
			// returned entry is used.
			long[] remoteCollectionIds = { m_remoteReference.CollectionId };

            // Retrieve the collection with all its documents and all associated media items
            ResetAsyncCallResponse();
			m_cbsService.GetCollectionForSynchronizationAsync(remoteCollectionIds, m_remoteSessionContext.SessionManager.SecurityToken);
            WaitAsyncCallResponse(true); // throwIfTimeout = true
            m_cbsService.GetCollectionForSynchronizationCompleted -= completed;

            if (asyncException != null)
                throw asyncException;
            // An empty array with no error also counts as a failure, so the caller is never handed
            // a missing first entry.
            if (synchData == null || synchData.Length == 0)
            {
                throw new Exception("LocalCollectionToCreateSyncJob job has failed retrieving remote collection. Returned collection data is empty or null");
            }
			return synchData[0];
		}

        /// <summary>
        /// Turns the fetched data into a local collection: the cache's item factory creates a
        /// collection, the data is attached to it, and the collection is added to the global cache.
        /// Any failure, including null input, reaches the caller as a generic exception that holds
        /// the original as its inner exception.
        /// </summary>
        protected void ProcessSerializedCollection(CollectionFullSynchData collectionSynchData)
        {
            try
            {
                if (collectionSynchData == null)
                {
                    throw new InvalidOperationException("LocalCollectionToCreateSyncJob: collection sync. data is null");
                }
                Model.PresenterCommon.ICommonPresenterItemFactory itemFactory = m_localPresenterContext.GlobalCacheManager.PresenterItemFactory as Model.PresenterCommon.ICommonPresenterItemFactory;
                
                // Create collection to attach sync data
                m_collection = itemFactory.CreateCollection(true) as Model.LocalPresenter.PICollection;
                
                // The data is set before the collection is added to the global cache, so the cache
                // receives it already populated.
                m_collection.CollectionFullSynchData = collectionSynchData; 
                // Attach the collection to the global cache
                m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(m_collection, false);

            }
            catch (Exception e)
            {
                throw new Exception("Unable to deserialize remote collection into collection",e);
            }
        }

        #endregion

        #region members
        private Base.DCPReference m_remoteReference;
        private IPresenterContext m_localPresenterContext;
        private ISessionContext m_remoteSessionContext;
        private Model.LocalPresenter.PICollection m_collection;
        private Model.WebSession.WebServiceClient m_cbsService;

        #endregion

    }
}

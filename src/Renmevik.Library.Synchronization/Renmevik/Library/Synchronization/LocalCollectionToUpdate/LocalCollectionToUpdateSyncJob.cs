/*
 * Refreshes an existing local collection from its remote counterpart. DoWorkInternal loads the
 * local collection from the global cache, checks that it is linked to the expected remote
 * collection and takes its lock. It then fetches the remote synchronization data with retries on
 * network exceptions and applies it to the collection. The lock is held from loading until Clear,
 * which releases it only if this job took it.
 */
using System;
using System.Linq;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Library.Publishing;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Library.Synchronization.LocalCollectionToUpdate
{
    public class LocalCollectionToUpdateSyncJob : PublishingJobImp, ISynchronizationJob
    {
        public LocalCollectionToUpdateSyncJob(DCPReference localReference, DCPReference remoteReference, IPresenterContext localPresenterContext, 
            ISessionContext remoteSessionContext)
        {
            m_localReference = localReference;
            m_remoteReference = remoteReference;

            m_localPresenterContext = localPresenterContext;
            m_remoteSessionContext = remoteSessionContext;

            State = BackgroundWorkerState.Pending;
        }

        #region Interface ISynchronizationJob

        public SynchronizationJobType JobType { get { return SynchronizationJobType.LocalCollectionToUpdate; } }

        /// <summary>
        /// Both sides exist, so the ids come from the collection ids of the local and remote
        /// references given at construction.
        /// </summary>
        public virtual long LocalId { get { return m_localReference.CollectionId; } }
        public virtual long RemoteId { get { return m_remoteReference.CollectionId; } }
        public DCPReference LocalReference { get { return m_localReference; } } 
        public DCPReference RemoteReference { get { return m_remoteReference; } } 

        #endregion

        #region Override PublishingJobImp

        protected override void DoWorkInternal()
        {
            LogHelper.LogInfo(Logger, string.Format("Executing LocalCollectionToUpdateSyncJob - LocalCollectionId is {0}", m_localReference.CollectionId));
            // Loading comes first, so a mismatched or already locked collection stops the job
            // before any network call.
            LoadCollection();
            CheckUserRequest();
            CollectionFullSynchData remoteData = RetryOnExceptionType( ()=> GetRemoteCollectionInfo(),IsNetworkException, IsNetworkException, NetworkCallAttempts );
            CheckUserRequest();
            // Applies the fetched data to the collection that LoadCollection found and locked.
            m_collection.UpdateSynchronizedCollection(remoteData);
            CheckUserRequest();
        }

        /// <summary>
        /// The lock is released before the base Clear runs, and only if this job acquired it.
        /// </summary>
        public override void Clear(bool nuke)
        {
            ReleaseCollection();
            base.Clear(nuke);
        }

        #endregion

        #region Privates

        /// <summary>
        /// Finds or creates the cache item for the local reference unless one is already held. It
        /// then requires the item's RemoteDBId to equal the remote reference's collection id and
        /// the collection to be unlocked, and locks it. Every failure, including the
        /// SynchronizationException for a locked collection, is logged and rethrown wrapped in a
        /// generic exception, so callers see that code only as the inner exception. The method
        /// returns true or throws.
        /// </summary>
        private bool LoadCollection()
        {
            try
            {
                LogHelper.LogInfo(Logger, "LocalCollectionToUpdateSyncJob: loading collection");
                if (m_collection == null)
                {
                    m_collection =
                        m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(
                            m_localReference) as Model.LocalPresenter.PICollection;
                }
                // Example: a local collection linked to remote id 42, paired with a remote
                // reference of 43, fails here instead of receiving another collection's data.
                if (m_collection.RemoteDBId != m_remoteReference.CollectionId)
                {
                    throw new ArgumentException(
                        string.Format("LocalCollectionToUpdateSyncJob: attached remote collection iD {0} differs from remote reference argument {1}",
                        m_collection.RemoteDBId, m_remoteReference.CollectionId));
                }
                if (m_collection.IsLocked)
                {
                    throw new SynchronizationException(SynchronizationExceptionCode.LocalCollectionIsLocked);
                }
                m_collection.AquireLock();
                // Set only after AquireLock succeeds, so ReleaseCollection releases only a lock
                // this job acquired.
                m_ismyLock = true;
            }
            catch (Exception e)
            {
                Exception ex = new Exception("LocalCollectionToUpdateSyncJob: unable to load collection", e);
                LogHelper.LogException(Logger, ex);
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Calling it again does nothing once the field is null; the lock is released only when
        /// m_ismyLock is set.
        /// </summary>
        private void ReleaseCollection()
        {
            if (m_collection == null)
                return;
            if (m_ismyLock)
            {
                m_collection.ReleaseLock();
                m_ismyLock = false;
            }
            m_collection = null;
        }

        /// <summary>
        /// The same blocking fetch as in collection creation, but with a new client per call, so
        /// each retry's handler sees only its own response. An error, a null result and an empty
        /// array each end in an exception, and only the first returned entry is used.
        /// </summary>
        private Renmevik.LibraryCore.WebServices.CollectionFullSynchData GetRemoteCollectionInfo()
        {
            Exception asyncException = null;
            CollectionFullSynchData[] synchData = null;
            WebServiceClient cbsService = WebServiceClient.Create();
            cbsService.GetCollectionForSynchronizationCompleted += (object sender, AsyncCompletedEventArgs<CollectionFullSynchData[]> e) =>
            {
                if (e.Error == null && e.Result != null)
                {
                    synchData = e.Result;
                }
                else if (e.Error != null)
                {
                    asyncException = WebServiceClientResultException.EnsureExceptionWithMessage(e.Error);
                    LogHelper.LogException(Logger, "LocalCollectionToUpdate job has failed.", asyncException);
                }
                else if (e.Result == null)
                {
                    Exception ex = new Exception("The service has returned a null synchronization data result");
                    LogHelper.LogException(Logger, "LocalCollectionToUpdate job has failed.", ex);
                    asyncException = ex;
                }
                AcknowledgeAsyncCallResponse();
            };
            long[] remoteCollectionIds = { m_remoteReference.CollectionId };

            // The reset precedes the async call, so the completion cannot arrive ahead of it.
            ResetAsyncCallResponse();
            cbsService.GetCollectionForSynchronizationAsync(remoteCollectionIds, m_remoteSessionContext.SessionManager.SecurityToken);
            WaitAsyncCallResponse(true); // throwIfTimeout = true

            if (asyncException != null)
                throw asyncException;
            if (synchData == null || synchData.Length == 0)
            {
                throw new Exception("LocalCollectionToCreateSyncJob job has failed retrieving remote collection. Returned collection data is empty or null");
            }
            return synchData[0];
        }

        #endregion

        #region members

        private Base.DCPReference m_localReference;
        private Base.DCPReference m_remoteReference;

        private IPresenterContext m_localPresenterContext;
        private ISessionContext m_remoteSessionContext;
        private Renmevik.Model.LocalPresenter.PICollection m_collection;
        private bool m_ismyLock;

        #endregion
    }
}

/*
 * Finds a local collection through the global presenter cache, takes its lock and deletes it, with
 * cancel checks after the load and after the delete. LoadCollection fills m_collection and
 * m_ismyLock, and ReleaseCollection reads both. DoWorkInternal never releases the lock itself, so
 * the collection stays locked until Clear runs.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Library.Publishing;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Library.Synchronization.LocalCollectionToDelete
{
    /// <summary>
    /// Deletes a local collection, holding its lock while it does. The remote session context is
    /// accepted but not kept.
    /// </summary>
    public class LocalCollectionToDeleteSyncJob : PublishingJobImp, ISynchronizationJob
    {
        public LocalCollectionToDeleteSyncJob(DCPReference localReference, IPresenterContext localPresenterContext,
            ISessionContext remoteSessionContext)
        {
            m_localReference = localReference;
            m_localPresenterContext = localPresenterContext;
            State = BackgroundWorkerState.Pending;
        }

        #region Interface ISynchronizationJob

        public SynchronizationJobType JobType { get { return SynchronizationJobType.LocalCollectionToDelete; } }

        public virtual long LocalId { get { return m_localReference.CollectionId; } }
        /// <summary>
        /// There is no remote counterpart, so the remote ID is -1 and the remote reference is
        /// empty.
        /// </summary>
        public virtual long RemoteId { get { return -1; } }
        public DCPReference LocalReference { get { return m_localReference; } } 
        public DCPReference RemoteReference { get { return new DCPReference(); } } 

        #endregion

        #region Override PublishingJobImp

        protected override void DoWorkInternal()
        {
            LogHelper.LogInfo(Logger, string.Format("Executing LocalCollectionToDeleteSyncJob - LocalCollectionId is {0}", m_localReference.CollectionId));
            // LoadCollection throws on any failure, so DeleteCollection never runs on a collection
            // this job has not locked. Its return value is not used.
            LoadCollection();
            CheckUserRequest();
            // The lock taken in LoadCollection is still held here and is released only later, in
            // Clear.
            m_collection.DeleteCollection();
            CheckUserRequest();
        }

        public override void Clear(bool nuke)
        {
            // Releasing first frees the lock and drops the collection whether the delete finished
            // or threw.
            ReleaseCollection();
            base.Clear(nuke);
        }

        #endregion

        #region Privates

        private bool LoadCollection()
        {
            try
            {
                LogHelper.LogInfo(Logger, "LocalCollectionToDeleteSyncJob: loading collection");
                // A collection already loaded is reused, so the cache lookup happens only once
                // until ReleaseCollection sets the field back to null.
                if (m_collection == null)
                {
                    // If the cache item is not a PICollection, the as cast gives null and the
                    // IsLocked access below throws, which the catch wraps like any other failure.
                    m_collection =
                        m_localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(
                            m_localReference) as Model.LocalPresenter.PICollection;
                }
                // A collection locked by another job stops the delete instead of waiting.
                if (m_collection.IsLocked)
                {
                    throw new SynchronizationException(SynchronizationExceptionCode.LocalCollectionIsLocked);
                }
                m_collection.AquireLock();
                // This flag records that the lock belongs to this job, so Clear releases only a
                // lock it took.
                m_ismyLock = true;
            }
            catch (Exception e)
            {
                // This also wraps the locked-collection SynchronizationException, so callers get
                // this message with the lock code on the inner exception.
                Exception ex = new Exception("LocalCollectionToDeleteSyncJob: unable to load collection", e);
                LogHelper.LogException(Logger, ex);

                throw ex;
            }
            // A failure shows only as an exception, so the method returns only true.
            return true;
        }

        private void ReleaseCollection()
        {
            // Clear can run before any load, or after a failed lookup, and then has nothing to
            // release.
            if (m_collection == null)
                return;

            if (m_ismyLock)
            {
                m_collection.ReleaseLock();
                m_ismyLock = false;
            }
            
            // Dropping the reference makes the next LoadCollection fetch the collection from the
            // cache again.
            m_collection = null;
        }

        #endregion

        #region members

        private DCPReference m_localReference;
        private IPresenterContext m_localPresenterContext;
        private Model.LocalPresenter.PICollection m_collection;
        private bool m_ismyLock;
        #endregion
    }
}

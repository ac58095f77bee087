/*
 * Holds the local presenter's collection node, which keeps PIMatch children in an observable list
 * exposed read-only and registers itself as an owner on each match it holds. New matches are
 * persisted through TxManager before they are attached. Static helpers translate collection ids
 * between local and remote through the library session. They also reconcile link-synchronization
 * results by walking the global presenter cache and then applying adds, removes and moves on the
 * dispatcher. Name, State, RemoteDBId and related values come from a lazily loaded CollectionInfo,
 * which DoRefreshSynchronizedCollection clears and reloads after a rename or a synchronization
 * update.
 */
#region Using Directives

using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

#endregion

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// A collection id of -1 marks the local collection that is never synchronized; any other id
    /// counts as synchronized, and its CollectionInfo is fetched from TxManager on demand.
    /// </summary>
    public class PICollection: Renmevik.Model.PresenterCommon.PICollection, IPresenterItemSynchronization
    {
        #region Public Properties & Methods

        /// <summary>
        /// Name returns this for the collection with id -1 when no CollectionInfo is loaded;
        /// nothing in this class assigns it, so while it is null that collection's Name is null.
        /// </summary>
        public static string DefaultLocalCollectionNameStatic;

        /// <summary>
        /// Delegates to the library session of the TxManager singleton; what the map holds for
        /// unknown ids is decided there.
        /// </summary>
        public static IDictionary<long, int> GetRemoteCollIdsToLocalMap(ICollection<long> remoteIdList)
        {
            return TxManager.Instance.LibrarySession.GetRemoteCollIdsToLocalMap(remoteIdList);
        }

        /// <summary>
        /// Reverse lookup of GetRemoteCollIdsToLocalMap, delegated the same way.
        /// </summary>
        public static IDictionary<int, long> GetLocalCollIdsToRemoteMap(ICollection<int> localIdList)
        {
            return TxManager.Instance.LibrarySession.GetLocalCollIdsToRemoteMap(localIdList);
        }

        /// <summary>
        /// Null data, or data with no local links to create or delete, returns without touching the
        /// cache. Otherwise the visitor walks the global cache synchronously and collects owner
        /// actions, while the child changes themselves are queued through ExtendedDispatcher, so
        /// they take effect after this method returns.
        /// </summary>
        public static void UpdateSynchronizationLinks(IPresenterContext localPresenterContext, CollDocLinkSynchInfoSet linkSynchronizationData)
        {
            if (linkSynchronizationData == null)
            {
                return;
            }

            // Quick exit test
            if (linkSynchronizationData.LocalToCreate.Count == 0 && linkSynchronizationData.LocalToDelete.Count == 0)
            {
                return;
            }

            // Update the in memory structures
            PIMatchUpdateOwnerVisitor visitor = new PIMatchUpdateOwnerVisitor(linkSynchronizationData);
            localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.VisitTree(visitor);

            // Actions are paired by PIMatch instance. Example: if the results hold Remove(M from
            // A) and Add(M to B) and nothing else for M, the Add runs as A.MoveChildTo(M, B),
            // raising one moved notification, and the Remove is skipped.
            ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (PIMatchUpdateOwnerAction result in visitor.Result)
                {
                    if (result.OwnerAction == OwnerAction.Add)
                    {
                        // Check if there is a similar remove to it as well
                        Predicate<PIMatchUpdateOwnerAction> removeForce = obj => obj.OwnerAction == OwnerAction.Remove && Object.ReferenceEquals(obj.PIMatch, result.PIMatch);

                        // Check if there another add in the list as well
                        Predicate<PIMatchUpdateOwnerAction> otherAdd = obj => (obj.OwnerAction == OwnerAction.Add) && Object.ReferenceEquals(obj.PIMatch, result.PIMatch) && (!Object.ReferenceEquals(obj, result));

                        List<PIMatchUpdateOwnerAction> forcedRemove = visitor.Result.FindAll(removeForce);

                        // A move is used only when this is the sole Add for the match and exactly
                        // one Remove exists; with two Removes or a second Add it falls back to
                        // AddChild, and the Removes then run on their own in the other branch.
                        if (visitor.Result.FindIndex(otherAdd) == -1 && forcedRemove != null && forcedRemove.Count == 1)
                        {
                            forcedRemove[0].PICollection.MoveChildTo(result.PIMatch, result.PICollection);
                        }
                        else
                        {
                            result.PICollection.AddChild(result.PIMatch);
                        }
                    }
                    else
                    {
                        // Check if there is a similar add to it as well
                        Predicate<PIMatchUpdateOwnerAction> addForce = obj => (obj.OwnerAction == OwnerAction.Add) && Object.ReferenceEquals(obj.PIMatch, result.PIMatch);

                        // Check if there another remove in the list as well
                        Predicate<PIMatchUpdateOwnerAction> otherRemove = obj => obj.OwnerAction == OwnerAction.Remove && Object.ReferenceEquals(obj.PIMatch, result.PIMatch) && (!Object.ReferenceEquals(obj, result));

                        List<PIMatchUpdateOwnerAction> forcedAdd = visitor.Result.FindAll(addForce);

                        // The mirror of the Add rule: a Remove is skipped only when it is the sole
                        // Remove and exactly one Add exists for the same match, because that Add
                        // has already moved it; in every other case the match is removed normally.
                        if (visitor.Result.FindIndex(otherRemove) != -1 || forcedAdd == null || forcedAdd.Count != 1)
                        {
                            result.PICollection.RemoveChild(result.PIMatch);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Looks the collection up by channel -1 and its id. If the item is missing or is not a
        /// PICollection, nothing happens; otherwise its CollectionInfo is reloaded and Name and
        /// RemoteDBId notifications are raised.
        /// </summary>
        public static void UpdateSynchronizedCollection(IPresenterContext localPresenterContext, long collectionId)
        {
            if (localPresenterContext != null)
            {
                // We know this is a PICollection since it only comes after the collection synch which is 
                // what generates that notification

                PICollection localCollection = localPresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(new DCPReference(-1L, collectionId)) as PICollection;
                if (localCollection != null)
                {
                    localCollection.DoRefreshSynchronizedCollection();
                }
            }
        }

        /// <summary>
        /// Does nothing unless both collections are PICollection; an item that is not a PIMatch
        /// makes DoAddChild throw. Adding to the target before removing from the source keeps the
        /// match owned by at least one collection throughout. Only the moved notification is
        /// raised, not added or removed.
        /// </summary>
        public static void MoveToCollection(IPresenterItem item, IPresenterItemCollection fromCollection, IPresenterItemCollection toCollection)
        {
            PIMatch piMatch = item as PIMatch;
            PICollection fromPICollection = fromCollection as PICollection;
            PICollection toPICollection = toCollection as PICollection;

            if (fromPICollection != null && toPICollection != null)
            {
                toPICollection.DoAddChild(piMatch);
                bool ok;
                fromPICollection.DoRemoveChild(piMatch, out ok);

                toPICollection.CommonPresenterDataGlobalCache.NotifyPresenterItemMatchMovedTo(piMatch, fromPICollection, toPICollection);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// m_collectionInfo stays null here, so State reports Temporary until info is assigned.
        /// </summary>
        internal PICollection()
        {
        }

        /// <summary>
        /// Builds the content reference from channel -1 and the collection id, and marks content
        /// access as checked so GetContentAccessRight reports it as already known.
        /// </summary>
        internal PICollection(CollectionInfo collectionInfo)
        {
            m_collectionInfo = Guard.ArgumentNull("collectionInfo", collectionInfo);
            m_contentReference = new DCPReference(-1L, collectionInfo.Id);
            m_contentAccessChecked = true;
        }
 
        #endregion

        #region IPresenterItem Methods & Properties

        public override bool IsInvalidateRequired(Library.Base.CollectionBasic collectionBasic)
        {
            return false; // This should be a pointer to a PIMemoryCollection and should never change
        }

        public override void Invalidate(Library.Base.CollectionBasic collectionBasic)
        {
            throw new NotSupportedException("Update of PICollection from CollectionBasic not supported");
        }

        /// <summary>
        /// Replaces the cached info without a reload; passing null makes the next Name read fetch
        /// it again from TxManager if the collection is synchronized.
        /// </summary>
        public void Invalidate(CollectionInfo collectionInfo)
        {
            m_collectionInfo = collectionInfo;
            RaisePropertyChanged("Name");
        }


        /// <summary>
        /// The Id is tested before DoAddChild because persisting a new match with
        /// UpdateContentReferences can replace its negative id. Only those new matches raise the
        /// added notification; matches that already have ids are attached silently.
        /// </summary>
        public override void AddChild(IPresenterItem item)
        {
            PIMatch piMatch = item as PIMatch;
            bool addedNotification = false;

            if (item.Id < 0)
            {
                addedNotification = true;
            }

            DoAddChild(piMatch);

            if (addedNotification)
            {
                NotifyPresenterItemAdded(piMatch);
            }
        }

        /// <summary>
        /// Uses the same add-then-remove order as MoveToCollection and ignores whether the removal
        /// succeeded; the moved notification is sent only when a global cache is attached.
        /// </summary>
        public void MoveChildTo(IPresenterItem item, PICollection toCollection)
        {
            toCollection.DoAddChild(item as PIMatch);
            bool ok;
            DoRemoveChild(item as PIMatch, out ok);

            if (CommonPresenterDataGlobalCache != null)
            {
                CommonPresenterDataGlobalCache.NotifyPresenterItemMatchMovedTo(item as PIMatch, this, toCollection);
            }
        }

        /// <summary>
        /// Creates the list on first use. A match whose MatchId is negative is stored through
        /// TxManager first; any failure is rethrown as DataUpdaterException, and the match is then
        /// neither owned nor listed.
        /// </summary>
        private void DoAddChild(PIMatch piMatch)
        {
            if (piMatch == null)
            {
                throw new PresenterModelException("PICollection.AddChild: PIMatch expected");
            }

            if (m_presenterItems == null)
            {
                m_presenterItems = new ObservableCollection<IPresenterItem>();
                m_readOnlyPresenterItems = new ReadOnlyObservableCollection<IPresenterItem>(m_presenterItems);
            }
            if (piMatch.ContentReference != null && piMatch.ContentReference.MatchId < 0)
            {
                try
                {
                    TxManager.Instance.StartSession();

                    TxManager.Instance.AddMatch(piMatch);

                    // Update these ids and raise a notification for UI to update ids also.
                    piMatch.UpdateContentReferences(true);
                }
                catch (Exception e)
                {
                    throw new DataUpdaterException(e.Message, e);
                }
            }

            piMatch.AddOwner(this);

            // A match can appear twice in a collection if the collection was retrieved after the match already existed
            // and a session update event arrives asynchronously from a different thread than the collection cache tried
            // to retrieve. Bad case of synchronization.
            // Check if there already is such an item and if it exits simply remove it at the end.
            IPresenterItem ipiInDuplication = m_presenterItems.ToList().Find(x => x.Id == piMatch.Id);

            m_presenterItems.Add(piMatch);

            if (ipiInDuplication != null)
            {
                m_presenterItems.Remove(ipiInDuplication);
            }
        }

        /// <summary>
        /// Persists new matches the same way as DoAddChild but inserts at the given index and
        /// always raises the added notification; there is no duplicate-by-Id check here.
        /// </summary>
        public override void InsertChild(int index, IPresenterItem item)
        {
            PIMatch piMatch = item as PIMatch;

            if (piMatch == null)
            {
                throw new PresenterModelException("PICollection.InsertChild: PIMatch expected");
            }

            if (m_presenterItems == null)
            {
                m_presenterItems = new ObservableCollection<IPresenterItem>();
                m_readOnlyPresenterItems = new ReadOnlyObservableCollection<IPresenterItem>(m_presenterItems);
            }

            if (piMatch.ContentReference != null && piMatch.ContentReference.MatchId < 0)
            {
                try
                {
                    TxManager.Instance.StartSession();

                    TxManager.Instance.AddMatch(piMatch);

                    // Update these ids and raise a notification for UI to update ids also.
                    piMatch.UpdateContentReferences(true);
                }
                catch (Exception e)
                {
                    throw new DataUpdaterException(e.Message, e);
                }
            }

            piMatch.AddOwner(this);
            m_presenterItems.Insert(index, piMatch);

            NotifyPresenterItemAdded(piMatch);
        }

        /// <summary>
        /// The index is taken before removal, so the notification reports the position the item
        /// held; nothing is raised when the item was not in the list.
        /// </summary>
        public override bool RemoveChild(IPresenterItem item)
        {
            IPresenterItemMatch piMatch = item as IPresenterItemMatch;
            bool removed;
            int index = DoRemoveChild(piMatch, out removed);
            
            if (removed)
            {
                NotifyPresenterItemRemoved(item, index);
            }

            return removed;
        }

        /// <summary>
        /// Returns the former index, or -1 when the item is absent, and reports success through ok.
        /// If the list was never created, the call is logged and the owner is left untouched;
        /// otherwise RemoveOwner runs even when the match is not in the list.
        /// </summary>
        private int DoRemoveChild(IPresenterItemMatch piMatch, out bool ok)
        {
            if (piMatch == null)
            {
                throw new PresenterModelException("PICollection.AddChild: PIMatch expected");
            }

            if (m_presenterItems == null)
            {
                LogHelper.LogInfo(TxManager.Instance.ComponentLogger, String.Format("PICollection.DoRemoveChild: m_presenterItems == null: {0}, {1}, piMatch={2}, {3}", Name, ContentReference, piMatch.Name, piMatch.ContentReference));
                ok = false;
                return -1;
            }


            piMatch.RemoveOwner(this);

            int index = m_presenterItems.IndexOf(piMatch);
            ok = m_presenterItems.Remove(piMatch);
            return index;
        }

        public override bool MoveChild(IPresenterItem item, int newIndex)
        {
            throw new NotImplementedException();
        }

        public override void AddChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException("PICollection.AddChild(DB)");
        }

        public override bool RemoveChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException("PICollection.RemoveChild(DB)");
        }

        public override bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
        {
            throw new NotImplementedException("PICollection.MoveChild(DB)");
        }

        /// <summary>
        /// Only the user-dependent flag matters: clearing the rights makes GetUserCollectionBond
        /// rebuild its defaults on the next query.
        /// </summary>
        public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
        {
            if ((invalidateFlags & Model.Presenter.PresenterItemInvalidateEnum.UserDependentData) != 0)
            {
                UserCollectionBond = null;
            }
        }

        public override string WebUrl
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region IPresenterItemCollection Methods & Properties

        #region Public properties

        /// <summary>
        /// The content reference's collection id takes precedence over the CollectionInfo id; with
        /// neither present, reading Id throws.
        /// </summary>
        public override long Id
        {
            get
            {
                if (m_contentReference != null) // local persenter collection CAN be temporary - no Data Source; m_contentReference is becoming null and m_collectionInfo is not null -- ??
                {
                    return m_contentReference.CollectionId;
                }
                if (m_collectionInfo != null)
                {
                    return m_collectionInfo.Id;
                }
                throw new PresenterModelException("PICollection.Id: No data");
            }
            set
            {
                // This is here just to support not implementing the id setter for the underlaying collection in the presenter itself!
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// For any id other than -1, a failed fetch leaves Name null; only id -1 falls back to the
        /// static default name.
        /// </summary>
        public override string Name
        {
            get
            {
                if (GetCollectionInfo())
                {
                    return m_collectionInfo.Name;
                }
                else
                {
                    if (Id == -1L)
                    {
                        return DefaultLocalCollectionNameStatic;
                    }
                    else
                    {
                        // Without the data this will return an empty name.
                        return null;
                    }
                }
            }
            // Null or empty names are ignored without a notification. Id -1 is never renamed, but
            // its Name notification is still raised. Rename failures are swallowed, so bindings
            // re-read the unchanged name.
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    if (Id != -1L)
                    {
                        try
                        {
                            TxManager.Instance.RenameCollection(this, value);
                            DoRefreshSynchronizedCollection();
                        }
                        catch (Exception)
                        {
                            // Ignore exceptions - Name will be the old once and will keep notifying UI.
                        }
                    }

                    // Kick the name notification even if the transactions thru.
                    RaisePropertyChanged("Name");
                }
            }
        }

        public override string Description
        {
            get { return null; }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override string Thumbnail
        {
            get { return null; }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Depends only on whether info is cached, so a Name read that lazily loads the info can
        /// switch a Temporary collection to Complete.
        /// </summary>
        public override PresenterItemStateEnum State
        {
            get
            {
                if (m_collectionInfo == null)
                {
                    return PresenterItemStateEnum.Temporary;
                }
                
                return PresenterItemStateEnum.Complete;
            }
        }

        public override bool IsUpdatingData
        {
            get { return false; }
        }

        public override bool IsCommentable
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override bool IsDownloadable
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override bool IsEmbeddable
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override bool IsSubscribable
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Based purely on the id; a collection that was never pushed remotely still counts as
        /// synchronized here (see HasBeenSynchronized).
        /// </summary>
        public override bool IsSynchronized
        {
            get
            {
                if (Id != -1L)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        /// <summary>
        /// AquireLock and ReleaseLock only set IsLocked, which raises a change notification;
        /// nothing blocks or counts nested acquisitions.
        /// </summary>
        public override void AquireLock()
        {
            IsLocked = true;
        }

        public override void ReleaseLock()
        {
            IsLocked = false;
        }

        public override bool IsLocked
        {
            get
            {
                return m_isLocked;
            }
            set
            {
                m_isLocked = value;
                RaisePropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// For each match owned by this collection, a sole owner first forces GetMatch, then
        /// ownership is dropped. Matches left with no owners are deleted, and their
        /// PresenterModelException is logged rather than thrown. The collection is then deleted in
        /// TxManager and dropped from the global cache.
        /// </summary>
        public override void DeleteCollection()
        {
            // Remove references to matches for collection being deleted
            if (MatchList != null)
            {
                foreach (IPresenterItemMatch presenterItemMatch in MatchList)
                {
                    PIMatch piMatch = presenterItemMatch as PIMatch;

                    if (piMatch != null && piMatch.OwnerCollectionList != null && piMatch.OwnerCollectionList.Contains(this))
                    {
                        // If the match only has one owner, backfill for purposes of not deleting match.
                        if (piMatch.OwnerCollectionList.Count == 1)
                        {
                            // Force a backfill, so will want to remove the match after we do so.
                            piMatch.GetMatch();
                        }

                        // Now remove owner
                        piMatch.RemoveOwner(this);

                        if (piMatch.OwnerCollectionList == null || piMatch.OwnerCollectionList.Count == 0)
                        {
                            try
                            {
                                piMatch.DeleteMatch();
                            }
                            catch (PresenterModelException e)
                            {
                                // A match that cannot be deleted does not stop the collection's deletion.
                                LogHelper.LogException(TxManager.Instance.ComponentLogger, e);
                            }
                        }
                    }
                }
            }

            TxManager.Instance.DeleteCollection(this);

            // Remove this collection from the global cache
            m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.RemovePresenterItem(this);
        }

        #endregion

        #region Collection specific get data calls

        #region UserRights Queries

        /// <summary>
        /// These queries only report whether a value is already cached and never fetch one, so they
        /// return false unless the field was assigned elsewhere.
        /// </summary>
        protected override bool GetHasPublicReadAccess()
        {
            if (m_hasPublicReadAccess != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills default rights on the first call, so it always returns true; CanEditMatch is the
        /// only right granted. InvalidateData resets them.
        /// </summary>
        protected override bool GetUserCollectionBond()
        {
            if (m_userCollectionBond != null)
            {
                return true;
            }

            // Provide the security of everything turned off.
            UserCollectionBond = new UserCollectionRights()
            {
                CanCopyMatch = false,
                CanDownload = false,
                CanEditMatch = true, // for local presenter it should be true
                CanEditMyComment = false,
                CanPromoteMatch = false,
                CanRemoveMatch = false,
                CanSubscribe = false,
                IsSubscribed = false,
            };

            return true;
        }

        protected override bool GetLimitedSharingUrl()
        {
            if (m_limitedSharingUrl != null)
            {
                return true;
            }

            return false;
        }

        protected override bool GetSeatedMemberList()
        {
            if (m_seatedMemberList != null)
            {
                return true;
            }

            return false;
        }

        protected override bool GetPromotionalMatchIdList()
        {
            if (m_promotionalMatchIdList != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for instances built from a CollectionInfo, because that constructor sets
        /// the flag.
        /// </summary>
        protected override bool GetContentAccessRight()
        {
            if (m_contentAccessChecked != null) // return true even if we know the user has no rights (to not try continually)
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Fetches only for synchronized ids and only when nothing is cached; a null result is not
        /// remembered, so the next call fetches again. Id -1 is never fetched.
        /// </summary>
        bool GetCollectionInfo()
        {
            if (IsSynchronized && m_collectionInfo == null)
            {
                m_collectionInfo = TxManager.Instance.GetCollectionInfo(Id);
            }

            return m_collectionInfo != null;
        }
        #endregion

        #region IPresenterItemSynchronization Methods & Properties

        /// <summary>
        /// Value RemoteDBId takes when no CollectionInfo is available.
        /// </summary>
        public static long DefaultRemoteDBId
        {
            get { return -1L; }
        }

        /// <summary>
        /// Reading this may trigger a CollectionInfo fetch through GetCollectionInfo.
        /// </summary>
        public long RemoteDBId
        {
            get
            {
                if (GetCollectionInfo())
                {
                    return m_collectionInfo.RemoteDbId;
                }
                else
                {
                    return DefaultRemoteDBId;
                }
            }
        }

        public long RemoteChannelId
        {
            get
            {
                return TxManager.Instance.PersonalChannelId;
            }
        }

        public bool IsInSyncCollection
        {
            get { return false; }
        }

        /// <summary>
        /// Both -1 and 0 mean not yet synchronized, so info whose RemoteDbId is 0 counts as
        /// unsynchronized.
        /// </summary>
        public bool HasBeenSynchronized
        {
            get { return RemoteDBId != DefaultRemoteDBId && RemoteDBId != 0L; }
        }

        /// <summary>
        /// Example: with RemoteDbId 42 this is DCPReference(PersonalChannelId, 42); when not
        /// synchronized it is null.
        /// </summary>
        public DCPReference RemoteContentReference
        {
            get
            {
                if (HasBeenSynchronized == false)
                {
                    return null;
                }
                else
                {
                    return new DCPReference(RemoteChannelId, RemoteDBId);
                }
            }
        }

        public object CollectionFullSynchData { get; set; }

        /// <summary>
        /// Writes the data for this collection's id through the library session, then reloads the
        /// info so Name and RemoteDBId bindings refresh.
        /// </summary>
        public void UpdateSynchronizedCollection(object data)
        {
            TxManager.Instance.LibrarySession.UpdateSynchronizedCollection(Id, data);
            DoRefreshSynchronizedCollection();
        }

        /// <summary>
        /// Clearing the cache first forces GetCollectionInfo to fetch again. For id -1 no fetch
        /// happens, so info given to the constructor is lost and State becomes Temporary.
        /// </summary>
        private void DoRefreshSynchronizedCollection()
        {
            // Force a refresh of the collection data
            m_collectionInfo = null;
            GetCollectionInfo();
            RaisePropertyChanged("Name");
            RaisePropertyChanged("RemoteDBId");
        }

        #endregion

        /// <summary>
        /// Cached info: null means not yet loaded or not available. Other classes in the assembly
        /// can assign it directly.
        /// </summary>
        internal CollectionInfo m_collectionInfo;

        private bool m_isLocked;
    }
}

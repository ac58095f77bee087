/*
 * Keeps a playlist's sections in two parallel observable collections, each shown to callers
 * through a read-only view, and changes them only through InsertChild, RemoveChild and MoveChild,
 * so both lists stay in step and each change is notified. A grow enters through
 * GrowAndRetrieveMissingSceneInfosAsync: it sets the growing flag and, if asked, has the global
 * cache manager load the incomplete parent scenes of the new segments first. The private Grow then
 * has the derived class build sections through AddPresenterItemList and collects the distinct
 * matches for DoMatchListLoaded. It ends with NotifyGrown or NotifyGrowFailed, whose overrides are
 * where m_isGrowing is cleared, and State reads that flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Base of the smart and static playlists: an ordered list of playlist sections (one per
    /// scene) holding the playlist sectors. A grow adds the items of one page through
    /// AddPresenterItemList, hands the matches of the new items to DoMatchListLoaded and reports
    /// through NotifyGrown, or NotifyGrowFailed when it fails.
    /// </summary>
    public abstract class PIPlaylistBase : PresenterItemBase, ISmartPlaylist
    {
        #region Member Variables

        /// <summary>
        /// The items the playlist was grown from. Derived classes fill it, and AllItemsRetrieved
        /// compares its count with m_totalItemsCount.
        /// </summary>
        protected List<IPresenterItem> m_presenterItemList;

        /// <summary>
        /// m_playlistSections and m_sections hold the same section objects at the same indexes.
        /// Every insert, removal and move below is applied to both lists, in the same order.
        /// </summary>
        protected ObservableCollection<IPlaylistSection> m_playlistSections;
        /// <summary>
        /// The read-only views wrap the live lists, so callers see each change and its collection
        /// notifications but cannot edit the lists themselves.
        /// </summary>
        protected ReadOnlyObservableCollection<IPlaylistSection> m_readOnlyPlaylistSections;
        protected ObservableCollection<IPresenterItemSection> m_sections;
        protected ReadOnlyObservableCollection<IPresenterItemSection> m_readOnlySections;

        // Sections and sectors made by the playlist get negative ids, so they never meet the ids
        // of the items they wrap.
        protected long m_nextPlaylistSectorId = -1;

        /// <summary>
        /// True from the start of a grow until NotifyGrown or NotifyGrowFailed runs. While it is
        /// set, State reports RetrievingData and PISmartPlaylist.CanGrow refuses a second grow.
        /// </summary>
        protected bool m_isGrowing;
        /// <summary>
        /// Records the end being grown. PISmartPlaylist resets it to Invalid when the grow ends.
        /// </summary>
        protected PlaylistGrowPosition m_growPosition;

        protected SearchContext m_searchContext;
        protected LocationContext m_locationContext;
        /// <summary>
        /// Set by the derived constructor. In PISmartPlaylist it picks a match retriever or a
        /// segment retriever for each page.
        /// </summary>
        protected bool m_documentIsTarget;
        /// <summary>
        /// The number of items in the whole source. The items held may be fewer.
        /// </summary>
        protected int m_totalItemsCount;
        /// <summary>
        /// Page size for a grow. PISmartPlaylist.GrowAsync treats zero or a negative value as 1.
        /// </summary>
        protected long m_itemsPerPage;

        long m_id;
        string m_name;
        string m_description;
        string m_thumbnail;
        /// <summary>
        /// CreatedDate has no setter, so this keeps the time the playlist was constructed.
        /// </summary>
        DateTime m_createdDate = DateTime.Now;
        DateTime m_modifiedDate = DateTime.Now;
        Renmevik.Model.Drawing.IDocument m_drawingDocument;

        #endregion

        protected PIPlaylistBase()
        {
            // Each read-only wrapper must be built over the same instance assigned to its field,
            // or the view would not follow the list.
            m_presenterItemList = new List<IPresenterItem>();
            m_playlistSections = new ObservableCollection<IPlaylistSection>();
            m_readOnlyPlaylistSections = new ReadOnlyObservableCollection<IPlaylistSection>(m_playlistSections);
            m_sections = new ObservableCollection<IPresenterItemSection>();
            m_readOnlySections = new ReadOnlyObservableCollection<IPresenterItemSection>(m_sections);
        }

        /// <summary>
        /// PISmartPlaylist throws NotSupportedException here.
        /// </summary>
        public abstract object Clone();

        #region IPresenterItemState

        public PresenterItemStateEnum State
        {
            // Derived only from the grow flag, so the playlist never reports Incomplete.
            get { return m_isGrowing ? PresenterItemStateEnum.RetrievingData : PresenterItemStateEnum.Complete; }
        }

        public bool IsUpdatingData
        {
            get { return false; }
        }

        #endregion

        #region IPresenterItem

        public long Id
        {
            get { return m_id; }
            set { m_id = value; RaisePropertyChanged("Id"); }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; RaisePropertyChanged("Name"); }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; RaisePropertyChanged("Description"); }
        }

        public string Thumbnail
        {
            get { return m_thumbnail; }
            set { m_thumbnail = value; RaisePropertyChanged("Thumbnail"); }
        }

        public DateTime CreatedDate
        {
            get { return m_createdDate; }
        }

        public DateTime ModifiedDate
        {
            get { return m_modifiedDate; }
            set { m_modifiedDate = value; RaisePropertyChanged("ModifiedDate"); }
        }

        public abstract KeywordList KeywordList { get; set; }

        public abstract bool IsKeywordListNull { get; }

        /// <summary>
        /// Unsupported for every flag value.
        /// </summary>
        public void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
        {
            throw new NotSupportedException();
        }

        public int GetChildCount()
        {
            // The children are the playlist sections only. Their sectors are counted by
            // SectorCount.
            return m_playlistSections.Count;
        }

        public IPresenterItem GetChild(int index)
        {
            // An out-of-range index returns null instead of throwing.
            return (index < 0 || index >= m_playlistSections.Count) ? null : m_playlistSections[index];
        }

        public void AddChild(IPresenterItem item)
        {
            InsertChild(m_playlistSections.Count, item);
        }

        public void InsertChild(int index, IPresenterItem item)
        {
            // Only sections are accepted. A null item also fails this cast and is rejected, so
            // neither list ever holds null.
            IPlaylistSection playlistSection = item as IPlaylistSection;
            if (playlistSection == null)
                throw new PresenterModelException("PIPlaylistBase.InsertChild: IPlaylistSection expected");

            // An item that still has a parent must be removed from it first. This stops one
            // section from sitting in two playlists.
            if (item.Parent != null)
                throw new PresenterModelException("PIPlaylistBase.InsertChild: item.Parent != null");

            // The parent is set before the inserts, so handlers of the collection notifications
            // already see it.
            item.Parent = this;
            m_playlistSections.Insert(index, playlistSection);
            m_sections.Insert(index, playlistSection);

            // Notification comes after both lists are updated, so listeners see a consistent
            // playlist.
            NotifyPresenterItemAddedNoCache(item);
        }

        public bool RemoveChild(IPresenterItem item)
        {
            // An item that is not a section casts to null and is not found, because the list never
            // holds null. The method then returns false.
            int index = m_playlistSections.IndexOf(item as IPlaylistSection);
            if (index < 0)
                return false;

            m_playlistSections.RemoveAt(index);
            m_sections.RemoveAt(index);
            // Clearing the parent lets the section be inserted again, since InsertChild rejects
            // parented items.
            item.Parent = null;

            // The index passed is the position the item had before removal.
            NotifyPresenterItemRemoved(item, index);
            return true;
        }

        public bool MoveChild(IPresenterItem child, int newIndex)
        {
            int oldIndex = m_playlistSections.IndexOf(child as IPlaylistSection);
            if (oldIndex < 0)
                return false;

            // Moving to the same index returns true without a notification.
            if (oldIndex != newIndex)
            {
                m_playlistSections.Move(oldIndex, newIndex);
                m_sections.Move(oldIndex, newIndex);

                NotifyPresenterItemMoved(child, oldIndex, newIndex);
            }
            return true;
        }

        /// <summary>
        /// Overloads with updateDB. PISmartPlaylist supports only updateDB false and routes to the
        /// methods above.
        /// </summary>
        public abstract void AddChild(IPresenterItem item, bool updateDB);

        public abstract bool RemoveChild(IPresenterItem item, bool updateDB);

        public abstract bool MoveChild(IPresenterItem child, int newIndex, bool updateDB);

        #endregion

        #region IPresenterItemDocument

        public virtual ReadOnlyObservableCollection<IPresenterItemSection> SectionList
        {
            get { return m_readOnlySections; }
        }

        public virtual int SectorCount
        {
            get
            {
                // Recomputed on every read, by summing the sectors of each section. For example,
                // sections holding 2, 0 and 3 sectors give 5.
                int sectorCount = 0;
                foreach (IPlaylistSection playlistSection in m_playlistSections)
                {
                    sectorCount += playlistSection.PlaylistSectorList.Count;
                }
                return sectorCount;
            }
        }

        /// <summary>
        /// Always false for a playlist.
        /// </summary>
        public bool IsMedialess
        {
            get { return false; }
        }

        public Renmevik.Model.Drawing.IDocument DrawingDocument
        {
            get { return m_drawingDocument; }
            set { m_drawingDocument = value; RaisePropertyChanged("DrawingDocument"); }
        }

        public bool HasDrawingDocument
        {
            get { return m_drawingDocument != null; }
        }

        /// <summary>
        /// Unsupported. It throws for any argument.
        /// </summary>
        public void SetThumbnailPosition(IPresenterItemSection section, long videoPosition)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region ISmartPlaylist

        public ReadOnlyObservableCollection<IPlaylistSection> PlaylistSectionList
        {
            get { return m_readOnlyPlaylistSections; }
        }

        public SearchContext SearchContext
        {
            get { return m_searchContext; }
        }

        /// <summary>
        /// The location of the presenter context when the playlist is first asked for it.
        /// </summary>
        public LocationContext LocationContext
        {
            get
            {
                // Cached on the first read that has a presenter context, so later changes of the
                // location manager's context are not seen. Before a context is set it returns null
                // and tries again on the next read.
                if (m_locationContext == null && PresenterContext != null)
                {
                    m_locationContext = PresenterContext.LocationManager.LocationContext;
                }
                return m_locationContext;
            }
        }

        public bool DocumentIsTarget
        {
            get { return m_documentIsTarget; }
        }

        public int TotalItemsCount
        {
            get { return m_totalItemsCount; }
        }

        public long ItemsPerPage
        {
            get { return m_itemsPerPage; }
            set { m_itemsPerPage = value; RaisePropertyChanged("ItemsPerPage"); }
        }

        public virtual bool AllItemsRetrieved
        {
            // True once the held items reach the total. For example, 20 held of 20 is true, and an
            // empty source with no items held is also true.
            get { return m_presenterItemList.Count >= m_totalItemsCount; }
        }

        public abstract event PlaylistGrownHandler Grown;

        public abstract event PlaylistGrowFailedHandler GrowFailed;

        public bool IsGrowable
        {
            // True when either end can grow.
            get { return CanGrow(PlaylistGrowPosition.FrontOfList) || CanGrow(PlaylistGrowPosition.EndOfList); }
        }

        public virtual bool CanGrow(PlaylistGrowPosition growPosition)
        {
            // The base can never grow and its GrowAsync throws. A growable playlist overrides
            // both.
            return false;
        }

        public virtual void GrowAsync(PlaylistGrowPosition growPosition)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds the given items as new sections at the given position. With
        /// retrieveMissingSceneInfos, the scenes of the items that are not complete yet are loaded
        /// through the global cache first.
        /// </summary>
        public void GrowAndRetrieveMissingSceneInfosAsync(List<IPresenterItem> presenterItems, PlaylistGrowPosition growPosition, bool retrieveMissingSceneInfos)
        {
            // Set before any scene loading, so State shows RetrievingData for the whole grow,
            // including the wait on the cache.
            m_isGrowing = true;
            m_growPosition = growPosition;

            List<DCPReference> missingSceneReferences = new List<DCPReference>();
            if (retrieveMissingSceneInfos)
            {
                // Collects the content reference of each incomplete parent scene once, even when
                // several segments share that scene. Matches and other items contribute nothing.
                foreach (IPresenterItem presenterItem in presenterItems)
                {
                    IPresenterItemSegment segment = presenterItem as IPresenterItemSegment;
                    if (segment != null && segment.ParentScene != null && segment.ParentScene.State == PresenterItemStateEnum.Incomplete
                        && !missingSceneReferences.Contains(segment.ParentScene.ContentReference))
                    {
                        missingSceneReferences.Add(segment.ParentScene.ContentReference);
                    }
                }
            }

            // With nothing to load, or with retrieval off, the grow runs to its end inside this
            // call.
            if (missingSceneReferences.Count == 0)
            {
                Grow(presenterItems, growPosition);
                return;
            }

            IGlobalCacheManager globalCacheManager = PresenterContext.GlobalCacheManager;
            // Declared before they are assigned, so each anonymous method can detach both
            // handlers, itself included.
            SceneListLoadedHandler loaded = null;
            SceneListLoadErrorHandler loadError = null;
            loaded = delegate(List<IPresenterItemScene> piSceneList, object userState)
            {
                // The cache manager is shared and may raise this event for other loads. The
                // presenterItems list itself is the user state, so comparing references keeps only
                // the answer to this request.
                if (userState != presenterItems)
                    return;
                // Detached before Grow, so this grow is handled once however many loads finish
                // later.
                globalCacheManager.SceneListLoaded -= loaded;
                globalCacheManager.SceneListLoadError -= loadError;
                Grow(presenterItems, growPosition);
            };
            loadError = delegate(List<IPresenterItemScene> piSceneList, object userState, Exception exception)
            {
                // Detaches both handlers and reports failure. No item of this page is added.
                globalCacheManager.SceneListLoaded -= loaded;
                globalCacheManager.SceneListLoadError -= loadError;
                NotifyGrowFailed();
            };
            globalCacheManager.SceneListLoaded += loaded;
            globalCacheManager.SceneListLoadError += loadError;
            // The item list doubles as the user state, which the loaded handler compares against.
            globalCacheManager.LoadSceneList(missingSceneReferences, presenterItems);
        }

        /// <summary>
        /// Appends the given items at the end without loading scenes, and ends in NotifyGrown or
        /// NotifyGrowFailed.
        /// </summary>
        public void GrowAsyncForTesting(List<IPresenterItem> newSectors)
        {
            GrowAndRetrieveMissingSceneInfosAsync(newSectors, PlaylistGrowPosition.EndOfList, false);
        }

        public IPlaylistSector FindPlaylistSectorFromPresenterItem(IPresenterItem presenterItem)
        {
            // Linear search over every sector, in section order. It returns the first sector that
            // wraps this exact instance, or null.
            foreach (IPlaylistSection playlistSection in m_playlistSections)
            {
                foreach (IPlaylistSector playlistSector in playlistSection.PlaylistSectorList)
                {
                    if (playlistSector.PresenterItem == presenterItem)
                        return playlistSector;
                }
            }
            return null;
        }

        public IPlaylistSector FindPlaylistSectorFromContentReference(DCPReference contentReference)
        {
            foreach (IPlaylistSection playlistSection in m_playlistSections)
            {
                foreach (IPlaylistSector playlistSector in playlistSection.PlaylistSectorList)
                {
                    if (playlistSector.ContentReference == contentReference)
                        return playlistSector;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the reference of the wrapped item rather than the sector's own reference.
        /// Sectors that wrap no item are skipped.
        /// </summary>
        public IPlaylistSector FindPlaylistSectorFromWrappedContentReference(DCPReference contentReference)
        {
            foreach (IPlaylistSection playlistSection in m_playlistSections)
            {
                foreach (IPlaylistSector playlistSector in playlistSection.PlaylistSectorList)
                {
                    if (playlistSector.PresenterItem != null && playlistSector.PresenterItem.ContentReference == contentReference)
                        return playlistSector;
                }
            }
            return null;
        }

        #endregion

        #region Grow

        /// <summary>
        /// Adds the items as sections and sectors; newPlaylistSections receives the new sections.
        /// </summary>
        protected abstract void AddPresenterItemList(List<IPresenterItem> presenterItemList,
            PlaylistGrowPosition growPosition, List<IPlaylistSection> newPlaylistSections);

        /// <summary>
        /// Overrides must end the grow state here. State and CanGrow depend on m_isGrowing being
        /// cleared.
        /// </summary>
        protected abstract void NotifyGrown(ISmartPlaylist sender,
            List<IPlaylistSection> newPlaylistSections, PlaylistGrowPosition growPosition);

        protected abstract void NotifyGrowFailed();

        /// <summary>
        /// Receives the matches the new items belong to.
        /// </summary>
        protected virtual void DoMatchListLoaded(List<IPresenterItemMatch> piMatchList)
        {
        }

        /// <summary>
        /// Runs within GrowAndRetrieveMissingSceneInfosAsync or the cache manager's loaded handler,
        /// once the scenes needed by the new items are complete.
        /// </summary>
        void Grow(List<IPresenterItem> presenterItems, PlaylistGrowPosition growPosition)
        {
            List<IPlaylistSection> newPlaylistSections = new List<IPlaylistSection>();
            // Any exception from AddPresenterItemList or DoMatchListLoaded ends the grow through
            // NotifyGrowFailed and is not rethrown.
            try
            {
                AddPresenterItemList(presenterItems, growPosition, newPlaylistSections);

                List<IPresenterItemMatch> piMatchList = new List<IPresenterItemMatch>();
                foreach (IPresenterItem presenterItem in presenterItems)
                {
                    // A match item counts itself, and a segment counts the match of its parent
                    // scene. Each match is kept once, in first-seen order. For example, segments A
                    // and B of match M followed by match N give [M, N].
                    IPresenterItemMatch match = presenterItem as IPresenterItemMatch;
                    IPresenterItemSegment segment = presenterItem as IPresenterItemSegment;
                    if (match == null && segment != null && segment.ParentScene != null)
                        match = segment.ParentScene.ParentMatch;
                    if (match != null && !piMatchList.Contains(match))
                        piMatchList.Add(match);
                }
                DoMatchListLoaded(piMatchList);
            }
            catch (Exception)
            {
                NotifyGrowFailed();
                return;
            }

            // Outside the try, so an exception thrown by a Grown handler is not turned into a grow
            // failure.
            NotifyGrown(this, newPlaylistSections, growPosition);
        }

        #endregion
    }
}

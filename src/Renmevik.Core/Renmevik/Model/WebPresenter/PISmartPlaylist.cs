/*
 * Holds a window of search results. m_contentStartIndex and the count of m_presenterItemList mark
 * which results are held, and CanGrow checks whether more lie before or after that window.
 * GrowAsync computes the index range of the next page and requests it through a match or segment
 * retriever from the presenter context, tagged with a fresh query token. The results pass to the
 * base GrowAndRetrieveMissingSceneInfosAsync, which calls back AddPresenterItemList to build the
 * sections and sectors and move the window. NotifyGrown or NotifyGrowFailed then clears the
 * growing state and raises Grown or GrowFailed. Only in-memory edits are supported: each updateDB
 * overload throws when updateDB is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// A playlist over the results of a search: the matches (documentIsTarget) or the segments of
    /// the search context, from contentStartIndex on, grown a page (ItemsPerPage) at a time at
    /// either end. A match gives a section per scene, a segment a section of its scene holding
    /// the segment as its sector.
    /// </summary>
    public class PISmartPlaylist : PIPlaylistBase
    {
        // Index in the search results of the first item held
        int m_contentStartIndex;

        /// <summary>
        /// The playlist starts empty, as a window of zero items at contentStartIndex inside
        /// totalItemsCount results. Growing at either end fills it.
        /// </summary>
        public PISmartPlaylist(bool documentIsTarget, SearchContext searchContext, int contentStartIndex, int totalItemsCount)
            : base()
        {
            m_documentIsTarget = documentIsTarget;
            m_searchContext = searchContext;
            m_contentStartIndex = contentStartIndex;
            m_totalItemsCount = totalItemsCount;
        }

        public override object Clone()
        {
            throw new NotSupportedException();
        }

        public override KeywordList KeywordList
        {
            // A smart playlist has no keyword list. Reading gives null and setting throws.
            get { return null; }
            set { throw new NotSupportedException(); }
        }

        public override bool IsKeywordListNull
        {
            get { return true; }
        }

        public override event PlaylistGrownHandler Grown;

        public override event PlaylistGrowFailedHandler GrowFailed;

        public override void AddChild(IPresenterItem item, bool updateDB)
        {
            // Changes are made in memory only. Asking for a database update throws before anything
            // changes.
            if (updateDB)
                throw new NotSupportedException();
            AddChild(item);
        }

        public override bool RemoveChild(IPresenterItem item, bool updateDB)
        {
            if (updateDB)
                throw new NotSupportedException();
            return RemoveChild(item);
        }

        public override bool MoveChild(IPresenterItem child, int newIndex, bool updateDB)
        {
            if (updateDB)
                throw new NotSupportedException();
            return MoveChild(child, newIndex);
        }

        public override bool AllItemsRetrieved
        {
            // True only when the held items cover the results from index 0 up to the total.
            get { return m_contentStartIndex == 0 && m_presenterItemList.Count >= m_totalItemsCount; }
        }

        public override bool CanGrow(PlaylistGrowPosition growPosition)
        {
            // Only one grow may run at a time.
            if (m_isGrowing)
                return false;
            // The front can grow while the window starts after index 0. The end can grow while the
            // window stops short of the total. For example, start 40, 20 held and 100 in total
            // allow both ends.
            if (growPosition == PlaylistGrowPosition.FrontOfList)
                return m_contentStartIndex > 0;
            if (growPosition == PlaylistGrowPosition.EndOfList)
                return m_contentStartIndex + m_presenterItemList.Count < m_totalItemsCount;
            return false;
        }

        /// <summary>
        /// Retrieves the page before or after the items held, then adds it.
        /// </summary>
        public override void GrowAsync(PlaylistGrowPosition growPosition)
        {
            if (!CanGrow(growPosition))
            {
                NotifyGrowFailed();
                return;
            }

            // A page size of zero or less would give an empty range, so at least one item is
            // requested.
            long pageSize = m_itemsPerPage > 0 ? m_itemsPerPage : 1;
            long startIndex, endIndex;
            if (growPosition == PlaylistGrowPosition.FrontOfList)
            {
                // Both indexes are inclusive. For example, start 40 with a page of 25 requests
                // 15..39, and start 10 requests 0..9.
                endIndex = m_contentStartIndex - 1;
                startIndex = System.Math.Max(0, m_contentStartIndex - pageSize);
            }
            else
            {
                // For example, start 40 and 20 held give startIndex 60. With a page of 25 and a
                // total of 70, endIndex is min(85, 70) - 1 = 69.
                startIndex = m_contentStartIndex + m_presenterItemList.Count;
                endIndex = System.Math.Min(startIndex + pageSize, m_totalItemsCount) - 1;
            }

            // Set before the request, so CanGrow refuses another grow until this one ends.
            m_isGrowing = true;
            m_growPosition = growPosition;

            ISessionManager sessionManager = PresenterContext.SessionManager;
            // The handlers accept only results carrying this token, so an answer to another query
            // is ignored.
            QueryToken queryToken = QueryTokenGenerator.GenerateNewQueryToken();
            IPresenterItemRetrieverFactory retrieverFactory = PresenterContext.PresenterItemRetrieverFactory;

            if (m_documentIsTarget)
            {
                IPresenterItemMatchListDataRetriever retriever = retrieverFactory.CreatePresenterItemMatchListDataRetriever();
                retriever.PresenterItemMatchListRetrieved += delegate(IEnumerable<IPresenterItemMatch> presenterItemMatchList, QueryToken token)
                {
                    if (token == queryToken)
                        GrowAndRetrieveMissingSceneInfosAsync(presenterItemMatchList.Cast<IPresenterItem>().ToList(), growPosition, false);
                };
                // Any retriever error ends the grow as a failure, leaving the window unchanged.
                retriever.PresenterItemMatchListDataRetrieverError += delegate(Exception exception) { NotifyGrowFailed(); };
                retriever.RetrievePresenterItemMatchList(sessionManager, PresenterContext.LocationManager, m_searchContext, startIndex, endIndex, queryToken, null);
            }
            else
            {
                IPresenterItemSegmentListDataRetriever retriever = retrieverFactory.CreatePresenterItemSegmentListDataRetriever();
                retriever.PresenterItemSegmentListRetrieved += delegate(IEnumerable<IPresenterItemSegment> presenterItemSegmentList, QueryToken token)
                {
                    if (token == queryToken)
                        GrowAndRetrieveMissingSceneInfosAsync(presenterItemSegmentList.Cast<IPresenterItem>().ToList(), growPosition, true);
                };
                retriever.PresenterItemSegmentListDataRetrieverError += delegate(Exception exception) { NotifyGrowFailed(); };
                retriever.RetrievePresenterItemSegmentList(sessionManager, PresenterContext.LocationManager, m_searchContext, startIndex, endIndex, queryToken);
            }
        }

        protected override void AddPresenterItemList(List<IPresenterItem> presenterItemList,
            PlaylistGrowPosition growPosition, List<IPlaylistSection> newPlaylistSections)
        {
            IPresenterItemExtensionFactory extensionFactory = PresenterContext.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory;
            // Front inserts start at 0 and advance, so the new page keeps its own order ahead of
            // the existing sections.
            int insertIndex = growPosition == PlaylistGrowPosition.FrontOfList ? 0 : m_playlistSections.Count;

            foreach (IPresenterItem presenterItem in presenterItemList)
            {
                IPresenterItemSegment segment = presenterItem as IPresenterItemSegment;
                List<IPresenterItemScene> scenes = new List<IPresenterItemScene>();
                if (segment != null)
                {
                    // A segment without a scene throws. Grow catches this and reports the whole
                    // page as failed.
                    if (segment.ParentScene == null)
                        throw new PresenterModelException("PISmartPlaylist.AddPresenterItemList: segment.ParentScene == null");
                    scenes.Add(segment.ParentScene);
                }
                else
                {
                    IPresenterItemMatch match = presenterItem as IPresenterItemMatch;
                    if (match == null)
                        throw new PresenterModelException("PISmartPlaylist.AddPresenterItemList: match or segment expected");
                    // A match gives one section for each scene in its SectionList. A null list
                    // gives none.
                    if (match.SectionList != null)
                        scenes.AddRange(match.SectionList.OfType<IPresenterItemScene>());
                }

                foreach (IPresenterItemScene scene in scenes)
                {
                    // Ids are taken downward from -1. A segment item uses two ids, one for the
                    // section and then one for its sector.
                    PIPlaylistSection playlistSection = new PIPlaylistSection(m_nextPlaylistSectorId--, scene);
                    playlistSection.PresenterContext = PresenterContext;
                    // The section's reference is built from the playlist's reference, then its
                    // SceneId is set to the section's negative id.
                    playlistSection.ContentReference = new DCPReference(ContentReference);
                    playlistSection.ContentReference.SceneId = playlistSection.Id;
                    if (extensionFactory != null)
                        playlistSection.Extension = extensionFactory.CreateExtension(playlistSection);

                    // InsertChild sets the parent and notifies before the sector is added.
                    InsertChild(insertIndex++, playlistSection);
                    newPlaylistSections.Add(playlistSection);

                    if (segment != null)
                    {
                        PIPlaylistSector playlistSector = new PIPlaylistSector(m_nextPlaylistSectorId--, segment);
                        playlistSector.PresenterContext = PresenterContext;
                        if (extensionFactory != null)
                            playlistSector.Extension = extensionFactory.CreateExtension(playlistSector);
                        playlistSection.AddChild(playlistSector);
                    }
                }
            }

            // Every sector is renumbered, because a front insert shifts all existing sections.
            // Each sector gets the index of its section.
            for (int i = 0; i < m_playlistSections.Count; i++)
            {
                foreach (IPlaylistSector playlistSector in m_playlistSections[i].PlaylistSectorList)
                {
                    playlistSector.IndexInParentPlaylist = i;
                }
            }

            if (growPosition == PlaylistGrowPosition.FrontOfList)
            {
                m_presenterItemList.InsertRange(0, presenterItemList);
                // Moves the window back by the page size. For example, start 40 with 25 items
                // added becomes 15.
                m_contentStartIndex -= presenterItemList.Count;
            }
            else
            {
                m_presenterItemList.AddRange(presenterItemList);
            }
        }

        protected override void NotifyGrown(ISmartPlaylist sender,
            List<IPlaylistSection> newPlaylistSections, PlaylistGrowPosition growPosition)
        {
            // Cleared before Grown is raised, so its handlers can start another grow.
            m_isGrowing = false;
            m_growPosition = PlaylistGrowPosition.Invalid;

            if (Grown != null)
            {
                Grown(this, newPlaylistSections, growPosition);
            }

            // Raised after the Grown handlers have run.
            RaisePropertyChanged("SectorCount");
            RaisePropertyChanged("AllItemsRetrieved");
        }

        protected override void NotifyGrowFailed()
        {
            // Clears the grow state so a later grow can be tried. No property change is raised,
            // since the playlist did not grow.
            m_isGrowing = false;
            m_growPosition = PlaylistGrowPosition.Invalid;

            if (GrowFailed != null)
            {
                GrowFailed(this);
            }
        }
    }
}

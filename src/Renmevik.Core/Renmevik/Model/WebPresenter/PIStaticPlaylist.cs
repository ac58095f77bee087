using System;
using System.Collections.Generic;

using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using LibWeb = Renmevik.Library.Web;

#if SILVERLIGHT
using System.Windows.Threading;
#endif

using Renmevik.Library.Base;


using System.Collections.ObjectModel;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// This class can only be used internally to signal a PlaylistSection has been moved so that we
    /// can update it appropriately on the server ...
    /// </summary>
    public class MovePlaylistSectionUserState
    {
        #region Public Methods ...
        public MovePlaylistSectionUserState(IPlaylistSection playlistSection, int oldIndex, int newIndex)
        {
            this.PlaylistSection = playlistSection;
            this.OldIndex = oldIndex;
            this.NewIndex = newIndex;
        }
        #endregion // Public Methods

        #region Public Properties ...
        public IPlaylistSection PlaylistSection;
        public int OldIndex;
        public int NewIndex;
        #endregion // Public Properties
    }

    /// <summary>
    /// The class that represents a StaticPlaylist
    /// </summary>
    public class PIStaticPlaylist : PIPlaylistBase, IStaticPlaylist
    {
        #region Constructor ...

        public PIStaticPlaylist(StaticPlaylistBasic staticPlaylistBasic)
            : base()
        {
            m_staticPlaylistBasic = staticPlaylistBasic;
        }
        #endregion // Constructor

        #region Clone support
        override public object Clone()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region protected Member Variables ...

        StaticPlaylistBasic m_staticPlaylistBasic;
        StaticPlaylistItemBasic[] m_staticPlaylistItems;

        StaticPlaylistItemBasic[] m_lastStaticPlaylistItems;

        // Hold info we need to build our query
        StaticPlaylistItemBasic[] m_newlyAddedPlaylistItems;
        StaticPlaylistItemBasic[] m_orgNewlyAddedPlaylistItems;

        // Used to make sure we don't stop growing if we have invalid playlist items
        bool m_hasInvalidPlaylistItems;

        bool m_isEditing;

        #endregion // protected Member Variables

        #region PIPlaylistBase Overrides

        override public KeywordList KeywordList
        {
            get
            {
                return null;
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        override public bool IsKeywordListNull
        {
            get
            {
                return true;
            }
        }

        override public ReadOnlyObservableCollection<IPresenterItemSection> SectionList
        {
            get
            {
                // Make sure we request the next page when we reach
                // the last item in the list.
                if (GetPlaylistSections())
                {
                    return m_readOnlySections;
                }
                return null;
            }
        }

        override public int SectorCount
        {
            get
            {
                if (m_staticPlaylistItems == null)
                {
                    return 0;
                }

                return m_staticPlaylistItems.Length;
            }
        }

        override public event PlaylistGrownHandler Grown;

        override public event PlaylistGrowFailedHandler GrowFailed;

        override public void AddChild(IPresenterItem item, bool updateDB)
        {
            // Check the type and cast it
            IPlaylistSection pi = item as IPlaylistSection;

            if (pi == null)
            {
                throw new PresenterModelException("PIScene.AddChildDB: PIPlaylistItem expected");
            }

            if (updateDB)
            {
                AddPlaylistItemToDB(pi);
            }
            else
            {
                base.AddChild(item);

                RecomputeSectorIndexForAllSectors();
            }
        }

        override public bool RemoveChild(IPresenterItem item, bool updateDB)
        {
            // Check the type and cast it
            IPlaylistSection pi = item as IPlaylistSection;

            if (pi == null)
            {
                throw new NotImplementedException();
            }

            if (updateDB)
            {
                RemovePlaylistItemFromDB(pi);
            }
            else
            {
                bool removed = base.RemoveChild(item);

                RecomputeSectorIndexForAllSectors();

                return removed;
            }

            return true;
        }

        override public bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
        {
            // Check the type and cast it
            IPlaylistSection pi = item as IPlaylistSection;

            if (pi == null)
            {
                throw new NotImplementedException();
            }

            if (updateDB)
            {
                MovePlaylistItemDB(pi, newIndex);
            }
            else
            {
                bool moved = MoveChild(item, newIndex);

                RecomputeSectorIndexForAllSectors();

                return moved;
            }

            return true;
        }

        #endregion // PIPlaylistBase Overrides

        #region Functions accessing DB

        protected void AddPlaylistItemToDB(IPlaylistSection playlistSection)
        {
            throw new NotImplementedException();
        }

        protected void RemovePlaylistItemFromDB(IPresenterItem playlistItem)
        {
            throw new NotImplementedException();
        }

        protected void MovePlaylistItemDB(IPlaylistSection playlistSection, int newIndex)
        {
            throw new NotImplementedException();
        }

        #endregion  // Functions accessing DB

        #region Private Methods ...
        private LibWeb.EditionContext CreateSessionEditionContext()
        {
            return null;
        }
        #endregion // Private Methods ...

        #region Protected Methods ...

        protected override void AddPresenterItemList(List<IPresenterItem> presenterItemList,
            PlaylistGrowPosition growPosition, List<IPlaylistSection> newPlaylistSections)
        {
            // Create the list if not present
            if (m_presenterItemList == null)
            {
                m_presenterItemList = new List<IPresenterItem>();
            }

            int index = m_presenterItemList.Count;
            IPresenterItemExtensionFactory extensionFactory = PresenterContext.GlobalCacheManager.PresenterItemFactory.PresenterItemExtensionFactory;
            if (presenterItemList.Count != m_newlyAddedPlaylistItems.Length)
            {
                throw new Exception("AddPresenterItemListPrivate: presenterItemList.Count != m_newlyAddedPlaylistItems.Length");
            }

            for (int i = 0; i < m_newlyAddedPlaylistItems.Length; i++)
            {
                StaticPlaylistItemBasic currentStaticPlaylistItemBasic = m_newlyAddedPlaylistItems[i];
                DCPReference reference = currentStaticPlaylistItemBasic.Reference;

                IPresenterItemSegment segment = (presenterItemList[i] as IPresenterItemSegment);

                if (segment == null)
                {
                    throw new Exception("AddPresenterItemListPrivate: segment == null");
                }

                // Make sure our segment is the one we need
                if (reference.SegmentId != segment.ContentReference.SegmentId)
                {
                    throw new Exception("AddPresenterItemListPrivate: reference.SegmentId != segment.ContentReference.SegmentId");
                }

                IPresenterItemScene parentScene = segment.ParentScene;

                if (parentScene == null)
                {
                    throw new Exception("AddPresenterItemListPrivate: scene == null");
                }

                // We have received as many pi segments as the DCPReferences in the PlaylistItemList
                // Now, we want to generated the PlaylistItemList to be filled by those data already available
                IPlaylistSection playlistSection  = new PIPlaylistSection(currentStaticPlaylistItemBasic.Id, parentScene);

                // Create the PresenterItem extension
                playlistSection.Extension = extensionFactory.CreateExtension(playlistSection);

                AddChild(playlistSection);

                // Update the playlist section list
                if (newPlaylistSections != null)
                {
                    newPlaylistSections.Add(playlistSection);
                }

                // We only have one subsection
                PIStaticPlaylistSector playlistSector = new PIStaticPlaylistSector(m_nextPlaylistSectorId, currentStaticPlaylistItemBasic, segment);

                // Create the PresenterItem extension
                playlistSector.Extension = extensionFactory.CreateExtension(playlistSector);
                playlistSector.PresenterContext = this.PresenterContext;

                playlistSector.IndexInParentPlaylist = index;

                playlistSection.AddChild(playlistSector);

                m_nextPlaylistSectorId--;
                ++index;
            }

            m_presenterItemList.AddRange(presenterItemList);
        }

        int FindSectionIndexFromPlaylistItemId(Int64 id)
        {
            for (int i = 0; i < PlaylistSectionList.Count; i++)
            {
                // Get the PIPlaylistItem
                Renmevik.Model.Presenter.IPresenterItem pi = PlaylistSectionList[i];

                if (pi.Id == id)
                {
                    return i;
                }
            }

            return -1;
        }

        void ReorderSectionsIfRequired()
        {
            // Safety net to avoid crashing the app in release mode.
            if (m_staticPlaylistItems == null)
            {
                throw new Exception("ReorderSectionsIfRequired: m_staticPlaylistItems == null");
            }

            if (m_staticPlaylistItems.Length != m_playlistSections.Count)
            {
                throw new Exception("ReorderSectionsIfRequired: m_staticPlaylistItems.Length != m_playlistSections.Count");
            }

            for (int i = 0; i < m_staticPlaylistItems.Length; i++)
            {
                StaticPlaylistItemBasic staticPlaylistItem = m_staticPlaylistItems[i];

                // Get the corresponding section
                int sectionIndex = FindSectionIndexFromPlaylistItemId(staticPlaylistItem.Id);

                // Safety net to avoid crashing the app in release mode.
                if (sectionIndex < 0)
                {
                    throw new Exception("ReorderSectionsIfRequired: j < 0");
                }

                // If the section and the staticPlaylistItem don't have the same order, reorder them.
                if (sectionIndex != i)
                {
                    IPlaylistSection playlistSection = m_playlistSections[sectionIndex];

                    MoveChild(playlistSection, i);
                }
            }

            RecomputeSectorIndexForAllSectors();
        }

        void RecomputeSectorIndexForAllSectors()
        {
            for (int i = 0; i < m_playlistSections.Count; i++)
            {
                // Get an existing PIPlaylistItem
                IPlaylistSection selectedItem = m_playlistSections[i];

                // Iterate over all the PIPlaylistSectors and set their indices
                foreach (IPlaylistSector playlistSector in selectedItem.PlaylistSectorList)
                {
                    playlistSector.IndexInParentPlaylist = i;
                }
            }
        }

        StaticPlaylistItemBasic[] ComputeStaticPlaylistItems()
        {
            if (m_playlistSections == null)
            {
                throw new Exception("ComputeStaticPlaylistItems: m_playlistSections == null");
            }

            StaticPlaylistItemBasic[] staticPlaylistItems = new StaticPlaylistItemBasic[m_playlistSections.Count];
            for (int i = 0; i < m_playlistSections.Count; i++)
            {
                //retrieve the sectors
                PIStaticPlaylistSector currentPlaylistSector = m_playlistSections[i].PlaylistSectorList[0] as PIStaticPlaylistSector;
                staticPlaylistItems[i] = currentPlaylistSector.StaticPlaylistItemBasic;
            }

            return staticPlaylistItems;
        }

        IPlaylistSection GetPlaylistSectionFromId(Int64 staticPlaylistItemId)
        {
            if (m_playlistSections == null)
            {
                return null;
            }

            for (int i = 0; i < m_playlistSections.Count; i++)
            {
                IPlaylistSection playlistSection = m_playlistSections[i];

                if (staticPlaylistItemId == playlistSection.Id)
                {
                    return playlistSection;
                }
            }

            return null;
        }

        protected override void NotifyGrown(ISmartPlaylist sender,
            List<IPlaylistSection> newPlaylistSections, PlaylistGrowPosition growPosition)
        {
            m_isGrowing = false;
            m_growPosition = PlaylistGrowPosition.Invalid;

            if (Grown != null)
            {
                Grown(this, newPlaylistSections, growPosition);
            }

            ReorderSectionsIfRequired();

            RaisePropertyChanged("SectorCount"); // This is important to keep the GUI
            RaisePropertyChanged("AreAllSegmentKeywordsRetrieved"); // refresh in some cases
        }

        protected override void NotifyGrowFailed()
        {
            try
            {
                throw new PresenterModelException("PISmartPlaylist.NotifyGrowFailed: grow failed");
            }
            catch (Exception)
            {
            }

            m_isGrowing = false;
            m_growPosition = PlaylistGrowPosition.Invalid;

            if (GrowFailed != null)
            {
                GrowFailed(this);
            }
        }

        protected bool GetPlaylistSections()
        {
            throw new NotImplementedException();
        }

        protected override void DoMatchListLoaded(List<IPresenterItemMatch> piMatchList)
        {
            // Make sure we update the IsPlayable value to be false for all the items that don't have a match
            for (int i = 0; i < m_newlyAddedPlaylistItems.Length; i++)
            {
                StaticPlaylistItemBasic newlyAdded = m_newlyAddedPlaylistItems[i];

                bool hasMatch = false;
                for (int j = 0; j < piMatchList.Count; j++)
                {
                    IPresenterItemMatch match = piMatchList[j];

                    // Check in the PresenterItemMatch list if we have a match with the current PlaylistItem.
                    if (newlyAdded.Reference.MatchId == match.ContentReference.MatchId)
                    {
                        hasMatch = true;
                        break;
                    }
                }

                //If we don't have a match for the static playlist and the user doesn't have the rights to get the
                //information about the match, we should force the sectors of the playlist section to be unplayable
                if (!hasMatch)
                {
                    IPlaylistSection playlistSection = GetPlaylistSectionFromId(newlyAdded.Id);
                    if (playlistSection != null)
                    {
                        foreach (PIStaticPlaylistSector playlistSector in playlistSection.PlaylistSectorList)
                        {
                            playlistSector.IsPlayable = false;
                        }
                    }
                    else
                    {
                        //In this case, in order to avoid to redisplay the playlist every time the match is selected,
                        //we should mark the PlaylistItemBasic to be unplayable since it serves as the basis
                        //for the generated PIPlaylistSections.
                        newlyAdded.Rights &= ~1;
                    }
                }
            }
        }

        #endregion // Protected Methods ...
    }

    public class PIStaticPlaylistSector : PIPlaylistSector
    {
        public PIStaticPlaylistSector(long id, StaticPlaylistItemBasic staticPlaylistItemBasic, IPresenterItemSegment segment)
            : base(id, segment)
        {
            m_staticPlaylistItemBasic = staticPlaylistItemBasic;
        }

        public StaticPlaylistItemBasic StaticPlaylistItemBasic
        {
            set
            {
                m_staticPlaylistItemBasic = value;
            }
            get
            {
                return m_staticPlaylistItemBasic;
            }
        }

        // The StaticPlaylistItemBasic contains the info we got from the DB
        private StaticPlaylistItemBasic m_staticPlaylistItemBasic;

        public override string Name
        {
            get
            {
                return m_staticPlaylistItemBasic.Name;
            }

            set
            {
                m_staticPlaylistItemBasic.Name = value;

                RaisePropertyChanged("Name");
            }

        }

        public virtual bool IsPlayable
        {
            set
            {
                if (value)
                {
                    m_staticPlaylistItemBasic.Rights |= 1;
                }
                else
                {
                    m_staticPlaylistItemBasic.Rights &= ~1;
                }

                RaisePropertyChanged("IsPlayable");
            }

            get
            {
                return m_staticPlaylistItemBasic.CanPlay;
            }
        }
    }

}

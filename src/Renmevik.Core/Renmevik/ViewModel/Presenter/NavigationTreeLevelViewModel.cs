/*
 * Represents one numbered level of a navigation tree, which a user fills by dropping a keyword
 * onto it. Init sets the 1-based position, then Update loads the keyword and source stored at that
 * position in a NavigationTreeDefinition. UpdateNavigationTreeLevel checks a dropped keyword
 * against the other positions, copies it into this level and writes it back into that same
 * definition object, changing it in place. The checks keep each keyword and source pair unique and
 * keep match-searching levels above segment-searching ones. Reset detaches the definition, which
 * turns dropping off until Update runs again.
 */
using System;
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter.Resources;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Presenter
{
    public class NavigationTreeLevelViewModel : Renmevik.ViewModel.ViewModelBase, INavigationTreeLevelViewModel
    {
        #region ctor
        public NavigationTreeLevelViewModel()
        {
            m_index = 0;
            m_navigationTreeLevel = null;
            m_navigationTreeDefinition = null;
            m_hasBeenUpdated = false;
        }

        #endregion

        #region private members
        private int m_index;
        private Keyword m_navigationTreeLevel;
        /// <summary>
        /// This is set only together with a non-null keyword, and it keeps its old value when the
        /// keyword is cleared.
        /// </summary>
        private FilterSourceEnum m_navigationTreeLevelSource;
        private NavigationTreeDefinition m_navigationTreeDefinition;
        /// <summary>
        /// This is set only by a successful drop in UpdateNavigationTreeLevel; Update and Reset
        /// leave it unchanged.
        /// </summary>
        private bool m_hasBeenUpdated;
        #endregion

        public int Index { get { return m_index; } }

        public Keyword NavigationTreeLevel { get { return m_navigationTreeLevel; } }

        /// <summary>
        /// Both this and IsSegmentNavigationTreeLevel are false while no keyword is set, so the
        /// drop hint is shown instead of either kind.
        /// </summary>
        public bool IsDocumentNavigationTreeLevel
        {
            get
            {
                return !HasDropLevelHint && m_navigationTreeLevelSource.Equals(FilterSourceEnum.DocumentKeyword);
            }
        }

        public bool IsSegmentNavigationTreeLevel
        {
            get
            {
                return !HasDropLevelHint && m_navigationTreeLevelSource.Equals(FilterSourceEnum.SegmentKeyword);
            }
        }

        public bool HasDropLevelHint
        {
            get
            {
                return (NavigationTreeLevel == null);
            }
        }

        public bool IsDroppable
        {
            get
            {
                // This is true once Update has supplied a definition and the index is at most one
                // past its last level. A drop can then fill an existing level or append exactly
                // one new level. With 2 levels, indices 1 to 3 accept drops and index 4 does not.
                return m_navigationTreeDefinition != null && !(m_index > m_navigationTreeDefinition.Levels.Count + 1);
            }
        }

        public bool HasBeenUpdated
        {
            get
            {
                return m_hasBeenUpdated;
            }
            set
            {
                m_hasBeenUpdated = value;
                base.RaisePropertyChanged("HasBeenUpdated");
            }
        }

        public bool ShowVerticalConnector
        {
            get
            {
                // Index 1 is the top level, so only the levels below it report a connector.
                return Index > 1;
            }
        }

        #region methods
        public void Init(int index)
        {
            // Index is 1-based because the other methods read Levels[Index - 1]. Init must
            // therefore run before Update, since with the initial index of 0 that read would be
            // out of range.
            Guard.ArgumentBelowLowerBound("index", index, 1);
            m_index = index;
        }

        public void Update(NavigationTreeDefinition navigationTreeDefinition)
        {
            Guard.ArgumentNull("navigationTreeDefinition", navigationTreeDefinition);
            m_navigationTreeDefinition = navigationTreeDefinition;
            // Positions past the end of the definition get no keyword and so show the drop hint.
            // For example, 2 levels and Index 3 clear the keyword.
            if (Index <= m_navigationTreeDefinition.Levels.Count)
            {
                // The stored search source is mapped back to a filter source: Segment becomes
                // SegmentKeyword and anything else becomes DocumentKeyword.
                SetNavigationTreeLevel(m_navigationTreeDefinition.Levels[Index - 1].Level, m_navigationTreeDefinition.Levels[Index - 1].SearchSource);
            }
            else
            {
                m_navigationTreeLevel = null;
            }
            // Every property that depends on the keyword or its source is re-raised, so the
            // bindings refresh together.
            base.RaisePropertyChanged("NavigationTreeLevel");
            base.RaisePropertyChanged("IsDocumentNavigationTreeLevel");
            base.RaisePropertyChanged("IsSegmentNavigationTreeLevel");
            base.RaisePropertyChanged("HasDropLevelHint");
        }

        public void UpdateNavigationTreeLevel(Keyword navigationTreeLevel, FilterSourceEnum filterSource)
        {
            Guard.ArgumentNull("navigationTreeLevel", navigationTreeLevel);
            // Drops are ignored silently when no definition is loaded or when the index is more
            // than one past the end.
            if (IsDroppable)
            {
                // Each rejection shows an alert through a timed dispatcher call and then returns
                // before anything changes. The level and the definition keep their previous
                // values.
                if (IsNavigationTreeLevelAlreadyUsed(navigationTreeLevel, filterSource))
                {
                    Renmevik.Common.BindableObject.Dispatcher.TimedInvoke(100,
                        delegate
                        {
                            base.SystemUIHandler.LocalShellHandler.Alert(PresenterCommonViewModelStrings.IDS_AlertKeywordAlreadyUsedInNavigation);
                        });
                    return;
                }
                else if (IsNavigationTreeLevelSourceDocumentAfterSegment(filterSource))
                {
                    Renmevik.Common.BindableObject.Dispatcher.TimedInvoke(100,
                        delegate
                        {
                            base.SystemUIHandler.LocalShellHandler.Alert(PresenterCommonViewModelStrings.IDS_AlertKeywordSourceIsDocumentAfterSegment);
                        });
                    return;
                }
                else if (IsNavigationTreeLevelSourceSegmentBeforeDocument(filterSource))
                {
                    Renmevik.Common.BindableObject.Dispatcher.TimedInvoke(100,
                        delegate
                        {
                            base.SystemUIHandler.LocalShellHandler.Alert(PresenterCommonViewModelStrings.IDS_AlertKeywordSourceIsSegmentBeforeDocument);
                        });
                    return;
                }

                // The keyword is stored here first because SetNavigationTreeDefinition reads it
                // back from m_navigationTreeLevel.
                SetNavigationTreeLevel(navigationTreeLevel, filterSource);

                // This pads the definition so that position Index exists. IsDroppable allows at
                // most Count + 1, so at most one item is added; for example, 2 levels and Index 3
                // add one empty item.
                while (m_navigationTreeDefinition.Levels.Count < Index)
                {
                    m_navigationTreeDefinition.Levels.Add(new NavigationTreeDefinitionItem());
                }

                SetNavigationTreeDefinition();

                // It is set through the property so that its change notification fires.
                HasBeenUpdated = true;

                base.RaisePropertyChanged("NavigationTreeLevel");
                base.RaisePropertyChanged("IsDocumentNavigationTreeLevel");
                base.RaisePropertyChanged("IsSegmentNavigationTreeLevel");
                base.RaisePropertyChanged("HasDropLevelHint");
            }
        }

        public void Reset()
        {
            // Clearing the definition makes IsDroppable false until Update is called again; Index
            // and HasBeenUpdated are kept.
            m_navigationTreeDefinition = null;
            m_navigationTreeLevel = null;
            base.RaisePropertyChanged("NavigationTreeLevel");
            base.RaisePropertyChanged("IsDocumentNavigationTreeLevel");
            base.RaisePropertyChanged("IsSegmentNavigationTreeLevel");
            base.RaisePropertyChanged("HasDropLevelHint");
        }

        private void SetNavigationTreeDefinition()
        {
            // The keyword is written into the item's existing Level object rather than replacing
            // that reference. The item's search source and result type are then derived from this
            // level's filter source.
            m_navigationTreeLevel.DeepCopyTo(m_navigationTreeDefinition.Levels[Index - 1].Level);
            m_navigationTreeDefinition.Levels[Index - 1].SearchSource = this.GetSearchSource(m_navigationTreeLevelSource);
            m_navigationTreeDefinition.Levels[Index - 1].SearchResultType = this.GetSearchResultType(m_navigationTreeLevelSource);
        }

        private void SetNavigationTreeLevel(Keyword navigationTreeLevel, NavigationTreeDefinitionItem.SearchSourceEnum searchSource)
        {
            SetNavigationTreeLevel(navigationTreeLevel, GetFilterSource(searchSource));
        }

        private void SetNavigationTreeLevel(Keyword navigationTreeLevel, FilterSourceEnum filterSource)
        {
            // A null keyword leaves the current keyword and source untouched. The Keyword instance
            // is created on the first assignment and then reused and refilled.
            if (navigationTreeLevel != null)
            {
                if (m_navigationTreeLevel == null)
                {
                    m_navigationTreeLevel = new Keyword();
                }
                navigationTreeLevel.DeepCopyTo(m_navigationTreeLevel);
                m_navigationTreeLevelSource = filterSource;
            }
        }

        private NavigationTreeDefinitionItem.SearchSourceEnum GetSearchSource(FilterSourceEnum filterSource)
        {
            // Only SegmentKeyword maps to Segment; every other filter source, including
            // DocumentKeyword, maps to Match.
            if (!filterSource.Equals(FilterSourceEnum.SegmentKeyword))
            {
                return NavigationTreeDefinitionItem.SearchSourceEnum.Match;
            }
            else
            {
                return NavigationTreeDefinitionItem.SearchSourceEnum.Segment;
            }
        }

        private NavigationTreeDefinitionItem.SearchResultTypeEnum GetSearchResultType(FilterSourceEnum filterSource)
        {
            // This mirrors GetSearchSource: segment keywords give a scene list and everything else
            // gives a match list.
            if (!filterSource.Equals(FilterSourceEnum.SegmentKeyword))
            {
                return NavigationTreeDefinitionItem.SearchResultTypeEnum.MatchList;
            }
            else
            {
                return NavigationTreeDefinitionItem.SearchResultTypeEnum.SceneList;
            }
        }

        private FilterSourceEnum GetFilterSource(NavigationTreeDefinitionItem.SearchSourceEnum searchSource)
        {
            if (searchSource.Equals(NavigationTreeDefinitionItem.SearchSourceEnum.Segment))
            {
                return FilterSourceEnum.SegmentKeyword;
            }
            else
            {
                return FilterSourceEnum.DocumentKeyword;
            }
        }

        /// <summary>
        /// This returns true when another position already holds an equal keyword with the same
        /// search source. The counter is 1-based to match m_index, and this level's own position is
        /// skipped, so dropping the same keyword here again is allowed. The same keyword with a
        /// different source does not count as a duplicate.
        /// </summary>
        private bool IsNavigationTreeLevelAlreadyUsed(Keyword navigationTreeLevel, FilterSourceEnum filterSource)
        {
            if (navigationTreeLevel != null)
            {
                int index = 0;
                foreach (NavigationTreeDefinitionItem navigationTreeDefinitionItem in m_navigationTreeDefinition.Levels)
                {
                    index++;
                    if (navigationTreeDefinitionItem != null && navigationTreeDefinitionItem.Level.Equals(navigationTreeLevel))
                    {
                        if (navigationTreeDefinitionItem.SearchSource.Equals(this.GetSearchSource(filterSource)) && index != m_index)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This keeps match-searching levels above segment-searching ones by rejecting a document
        /// keyword when any earlier position searches segments. For example, with levels [Segment,
        /// Match], a document keyword dropped at Index 3 is rejected because position 1 is Segment.
        /// </summary>
        private bool IsNavigationTreeLevelSourceDocumentAfterSegment(FilterSourceEnum filterSource)
        {
            if (filterSource.Equals(FilterSourceEnum.DocumentKeyword))
            {
                int index = 0;
                foreach (NavigationTreeDefinitionItem navigationTreeDefinitionItem in m_navigationTreeDefinition.Levels)
                {
                    index++;
                    if (navigationTreeDefinitionItem != null)
                    {
                        if (navigationTreeDefinitionItem.SearchSource.Equals(this.GetSearchSource(FilterSourceEnum.SegmentKeyword)) && index < m_index)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This is the reverse check: a segment keyword is rejected when any later position
        /// searches matches. For example, with levels [Match, Match], a segment keyword dropped at
        /// Index 1 is rejected because position 2 is Match.
        /// </summary>
        private bool IsNavigationTreeLevelSourceSegmentBeforeDocument(FilterSourceEnum filterSource)
        {
            if (filterSource.Equals(FilterSourceEnum.SegmentKeyword))
            {
                int index = 0;
                foreach (NavigationTreeDefinitionItem navigationTreeDefinitionItem in m_navigationTreeDefinition.Levels)
                {
                    index++;
                    if (navigationTreeDefinitionItem != null)
                    {
                        if (navigationTreeDefinitionItem.SearchSource.Equals(this.GetSearchSource(FilterSourceEnum.DocumentKeyword)) && index > m_index)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion
    }
}

/*
 * Builds the match navigator's list of scenes and segments and decides which segments are shown.
 * Setting Match rebuilds one of two layouts. Matches with more than 40 segments become one flat
 * list of scenes and segments, filtered through a CollectionViewSource. Smaller matches get one
 * per-scene list view model each. Every segment's visibility is stored as IsExpanded on the view
 * model reached through its Extension. That value comes from three things: the normal, annotation
 * and commented toggles, the search text, and whether all segment keywords have been retrieved.
 * Events from the global presenter cache, the freeze manager and the items themselves keep both
 * layouts and the frozen state in step after the match is set.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Renmevik.Library.Base;

using Renmevik.Common;
using Renmevik.ViewModel;

using Renmevik.Model.Presenter;

using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// The filter flags, search text, match and layout flag are shared by every filtering method,
    /// so changing any one of them must be followed by re-running UpdateAllSegmentsExpandState or
    /// UpdateSegmentExpandState.
    /// </summary>
    public class MatchNavigatorViewModel : PresenterCommonViewModelBase, IMatchNavigatorViewModel, INotifyPropertyChanged, IFreezableViewModel, IEditableViewModel, IActivatableViewModel
    {
        #region Constructors

        public MatchNavigatorViewModel(IPresenterContext presenterContext)
            : base(presenterContext)
        {
            // MatchEx wraps the same match object so that views can bind to its expanded state,
            // which Activate drives.
            m_matchEx = new ExpandableItem<IPresenterItemMatch>();

            // By default normal and annotation segments are shown and the commented-only
            // restriction is off; the Match setter switches the commented filter off again for
            // every new match.
            m_showNormalSegments = true;
            m_showAnnotationSegments = true;
            m_showCommentedSegments = false;

            m_sceneList = new ObservableCollection<IMatchNavigatorSceneSegmentListViewModel>();

            m_presenterItemList = new ObservableCollection<IPresenterItem>();
            // The view source wraps m_presenterItemList, and its filter hides every item whose
            // segment or parent scene view model is collapsed; it is only refreshed while the flat
            // layout is in use.
            m_presenterItemListCVS = new CollectionViewSource();
            m_presenterItemListCVS.Source = m_presenterItemList;
            m_presenterItemListCVS.Filter += PresenterItemListCVS_Filter;

            InitCommandBindings();

            // The global cache reports items for every match, so each handler checks the match id
            // before touching the lists.
            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemAdded += PresenterDataGlobalCache_PresenterItemAdded;
            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemRemoved += PresenterDataGlobalCache_PresenterItemRemoved;
            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemUpdated += PresenterDataGlobalCache_PresenterItemUpdated;
            presenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMoved += PresenterDataGlobalCache_PresenterItemMoved;

            // A change in any freeze context may start or end one of the operations that freeze
            // this navigator, so the frozen state is recomputed each time.
            PresenterContext.FreezeManager.FreezeContextChanged += PresenterContext_FreezeContextChanged;
        }

        #endregion

        #region IEditableViewModel implementation

        public bool IsInEditingMode
        {
            get { return m_isInEditingMode; }
            private set
            {
                m_isInEditingMode = value;

                // IsShowAnnotationSegmentsVisible reads IsInEditingMode, so it is raised here
                // together with the scene toggle commands whose CanExecute depends on the mode.
                RaisePropertyChanged("IsInEditingMode");

                // Since we force the "ShowAnnotationSegments"
                // to be False while we are in editing mode, we
                // hide the corresponding filter.
                RaisePropertyChanged("IsShowAnnotationSegmentsVisible");

                RaiseCanExecuteChanged(ToggleExpandSceneCommand);
                RaiseCanExecuteChanged(ToggleExpandAllScenesCommand);
            }
        }

        public void EnterEditingMode()
        {
            // Entering and leaving must come in pairs: a second EnterEditingMode before
            // LeaveEditingMode would save the already forced false and restore that instead of the
            // user's choice.
            IsInEditingMode = true;
            // The user's annotation filter is saved before being forced off, and setting it to
            // false re-runs the segment filter so annotation segments disappear while editing.
            m_showAnnotationSegmentsBeforeEditMode = ShowAnnotationSegments;
            ShowAnnotationSegments = false;
        }

        public void LeaveEditingMode()
        {
            IsInEditingMode = false;
            // Restores the saved annotation filter, which re-runs UpdateAllSegmentsExpandState
            // through the property setter.
            ShowAnnotationSegments = m_showAnnotationSegmentsBeforeEditMode;
        }

        #endregion

        #region IActivatableViewModel implementation

        public bool IsActivated
        {
            get { return m_isActivated; }
            private set
            {
                m_isActivated = value;

                // Activation and the expanded state of the wrapped match are kept identical, so
                // deactivating collapses the match node.
                MatchEx.IsExpanded = value;
            }
        }

        public void Activate(bool isActive)
        {
            IsActivated = isActive;
        }

        #endregion

        #region Public properties

        public IPresenterItemMatch Match
        {
            get { return m_match; }
            set
            {
                // Assigning the current match again does nothing, so none of the resets below run
                // and the search text and commented filter are kept.
                if (value != m_match)
                {
                    if (m_match != null)
                    {
                        // The handler moves from the old match to the new one so that only the
                        // displayed match can report AreAllSegmentKeywordsRetrieved.
                        m_match.PropertyChanged -= m_match_PropertyChanged;
                    }

                    m_match = value;
                    m_matchEx.Item = value;

                    if (m_match != null)
                    {
                        m_match.PropertyChanged += m_match_PropertyChanged;
                    }

                    // Rebuilding the list must come first, because the search, filter and freeze
                    // updates below walk the new match's scenes and, in the flat layout, refresh
                    // the new view.
                    UpdatePresenterItemList();
                    UpdateExpandAllScenesState();

                    // Reset the search filter on every new match
                    m_searchText = null;
                    SearchText = string.Empty;

                    // Turning the commented filter off also runs UpdateAllSegmentsExpandState at
                    // once, so segment visibility is correct before the deferred search refresh
                    // fires.
                    ShowCommentedSegments = false;

                    UpdateFreezeContext();

                    RaisePropertyChanged("Match");
                    RaisePropertyChanged("SceneList");
                    RaisePropertyChanged("HasOneSceneAndNoSegments");
                    RaisePropertyChanged("ShowWaitMessage");

                    if (UsePresenterItemList)
                    {
                        // In the flat layout the current item is announced later, through the
                        // timer object that also defers search refreshes, so that the list view
                        // has been rebuilt before a binding tries to scroll to it.
                        m_updateAllSegmentsExpandStateTimer.TimedInvoke(200, delegate
                        {
                            RaisePropertyChanged("CurrentPresenterItem");
                        });
                    }

                    RaiseCanExecuteChanged(ToggleExpandAllScenesCommand);
                    RaiseCanExecuteChanged(ToggleExpandSceneCommand);
                }
            }
        }

        public IExpandableItem<IPresenterItemMatch> MatchEx
        {
            get { return m_matchEx; }
        }

        public ObservableCollection<IMatchNavigatorSceneSegmentListViewModel> SceneList
        {
            get { return m_sceneList; }
        }

        public DependencyObject PresenterItemListCVS
        {
            get { return m_presenterItemListCVS; }
        }

        public bool UsePresenterItemList
        {
            get { return m_usePresenterItemList; }
            set
            {
                m_usePresenterItemList = value;
                RaisePropertyChanged("UsePresenterItemList");
            }
        }

        public IPresenterItemSegment SpecialSegment
        {
            get { return m_specialSegment; }
            set 
            {
                // A temporary segment belongs only to this navigator, so the previous one is taken
                // out of the lists before it is replaced.
                if (m_specialSegment != null &&
                    m_specialSegment.IsTemporary)
                {
                    RemovePresenterItem(m_specialSegment);
                }

                m_specialSegment = value;

                if (m_specialSegment != null &&
                    m_specialSegment.IsTemporary)
                {
                    // AddOrUpdatePresenterItem inserts the segment in cue-in order;
                    // UpdateSegmentExpandState then always expands it because it is temporary.
                    AddOrUpdatePresenterItem(m_specialSegment);

                    IPresenterItemSegmentViewModel specialSegmentViewModel = m_specialSegment.Extension as IPresenterItemSegmentViewModel;
                    if (specialSegmentViewModel != null)
                    {
                        // Marking it current fires IsCurrent on its view model; in the flat layout
                        // that handler, if subscribed, sets CurrentPresenterItem to this segment.
                        specialSegmentViewModel.IsCurrent = true;
                    }
                }

                // SegmentCount counts a temporary special segment, so adding or removing one can
                // change this value.
                RaisePropertyChanged("HasOneSceneAndNoSegments");
            }
        }

        public IPresenterItem CurrentPresenterItem
        {
            get { return m_currentPresenterItem; }
            private set
            {
                m_currentPresenterItem = value;
                RaisePropertyChanged("CurrentPresenterItem");
            }
        }

        public bool ExpandAllScenesState
        {
            get { return m_expandAllScenesState; }
            set 
            {
                // Holds the state that all scenes now share; UpdateExpandAllScenesState changes it
                // only when every scene agrees.
                m_expandAllScenesState = value;
                RaisePropertyChanged("ExpandAllScenesState");
            }
        }

        public bool ShowNormalSegments
        {
            get { return m_showNormalSegments; }
            set 
            {
                // Each display toggle re-applies the filter to every segment at once and then
                // notifies, so a binding that reads the lists afterwards sees the new visibility.
                m_showNormalSegments = value;
                UpdateAllSegmentsExpandState();
                RaisePropertyChanged("ShowNormalSegments");
            }
        }

        public bool ShowAnnotationSegments
        {
            get { return m_showAnnotationSegments; }
            set 
            { 
                m_showAnnotationSegments = value;
                UpdateAllSegmentsExpandState();
                RaisePropertyChanged("ShowAnnotationSegments");
            }
        }

        public bool ShowCommentedSegments
        {
            get { return m_showCommentedSegments; }
            set 
            {
                m_showCommentedSegments = value;
                UpdateAllSegmentsExpandState();
                RaisePropertyChanged("ShowCommentedSegments");
            }
        }

        public bool ShowWaitMessage
        {
            get 
            {
                // Shows the wait message while a search is typed but the match's keywords are not
                // yet all retrieved. An example: text "goal" with AreAllSegmentKeywordsRetrieved
                // false gives hasSearch true and bSearchKeywords false, so the result is true.
                // UpdateFreezeContext then freezes the view until the keywords arrive.
                bool hasSearch;
                string searchText;
                bool bSearchKeywords;

                GetSearchParams(out searchText, out hasSearch, out bSearchKeywords);

                return hasSearch && !bSearchKeywords;
            }
        }

        public bool IsShowNormalSegmentsVisible
        {
            // In embedded mode none of the three filter toggles is offered.
            get { return !PresenterContext.IsEmbedded; }
        }

        public bool IsShowAnnotationSegmentsVisible
        {
            get { return !IsInEditingMode && !PresenterContext.IsEmbedded; }
        }

        public bool IsShowCommentedSegmentsVisible
        {
            get { return !PresenterContext.IsEmbedded; }
        }

        public bool HasOneSceneAndNoSegments
        {
            // Example: a match with one scene and no segments gives true, but a temporary special
            // segment raises SegmentCount to 1 and turns it false.
            get { return m_match != null && m_match.SceneList != null && m_match.SceneList.Count == 1 && SegmentCount == 0; }
        }

        public string SearchText
        {
            get { return m_searchText; }
            set
            {
                // Only a real change starts a new filter run; the Match setter clears the field to
                // null first to get past this check.
                if (value != m_searchText)
                {
                    m_searchText = value;

                    // Filtering every segment is deferred through the timer so that quick typing
                    // doesn't run the full pass on each keystroke, while the freeze state and
                    // notifications below are updated at once.
                    m_updateAllSegmentsExpandStateTimer.TimedInvoke(200, delegate
                    {
                        UpdateAllSegmentsExpandState();
                    });

                    UpdateFreezeContext();

                    RaisePropertyChanged("SearchText");
                    RaisePropertyChanged("ShowWaitMessage");
                }
            }
        }

        #endregion // Public properties

        #region ToggleExpandScene command

        public ICommand ToggleExpandSceneCommand
        {
            get { return PresenterCommands.ToggleExpandSceneCommand; }
        }

        private void ToggleExpandScene_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleExpandScene(e.Parameter as IPresenterItemScene);

            // Marking the routed event handled stops it from reaching other command bindings
            // further up the tree.
            e.Handled = true;
        }

        private void ToggleExpandScene_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanToggleExpandScene(e.Parameter as IPresenterItemScene);
        }

        public void ToggleExpandScene(IPresenterItemScene scene)
        {
            // Scenes without a scene view model in Extension are ignored, and the all-scenes state
            // is left unchanged.
            IPresenterItemSceneViewModel sceneViewModel = scene.Extension as IPresenterItemSceneViewModel;

            if (sceneViewModel != null)
            {
                sceneViewModel.IsExpanded = !sceneViewModel.IsExpanded;

                // After one scene changes, the all-scenes state is rechecked and the flat view is
                // refiltered, because its segments' visibility depends on the parent scene being
                // expanded.
                UpdateExpandAllScenesState();
                RefreshPresenterItemListCVS();
            }
        }

        public bool CanToggleExpandScene(IPresenterItemScene scene)
        {
            // While embedded or editing, annotation segments are hidden, so only normal segments
            // count, and a scene that holds only annotations can't be toggled. Otherwise any
            // segment in SegmentList is enough.
            if (PresenterContext.IsEmbedded || IsInEditingMode)
            {
                return scene != null && scene.NormalSegmentCount > 0;
            }

            return scene != null && scene.SegmentList != null && scene.SegmentList.Count > 0;
        }

        #endregion

        #region ToggleExpandAllScenesState Command

        public ICommand ToggleExpandAllScenesCommand
        {
            get { return PresenterCommands.ToggleExpandAllScenesCommand; }
        }

        private void ToggleExpandAllScenes_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleExpandAllScenes();

            e.Handled = true;
        }

        private void ToggleExpandAllScenes_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanToggleExpandAllScenes;
        }

        public void ToggleExpandAllScenes()
        {
            if (m_match != null && m_match.SceneList != null)
            {
                // Example: the state is false with three scenes, two of them collapsed; all three
                // are set to expanded, and then the state becomes true.
                foreach (IPresenterItemScene scene in m_match.SceneList)
                {
                    IPresenterItemSceneViewModel sceneViewModel = scene.Extension as IPresenterItemSceneViewModel;

                    if (sceneViewModel != null)
                    {
                        sceneViewModel.IsExpanded = !ExpandAllScenesState;
                    }
                }
            }

            RefreshPresenterItemListCVS();
            // Scenes are first set to the opposite of the current state, and then the state is
            // flipped. ExpandAllScenesState therefore always holds what is shown now.
            ExpandAllScenesState = !ExpandAllScenesState;
        }

        public bool CanToggleExpandAllScenes
        {
            // Uses the match's own SegmentCount, so a temporary special segment alone doesn't
            // enable this command.
            get { return m_match != null && m_match.SceneList != null && m_match.SegmentCount > 0; }
        }

        #endregion

        #region Private methods

        private void InitCommandBindings()
        {
            // Both routed commands are bound locally to this view model's handlers; their
            // CanExecute is re-queried through RaiseCanExecuteChanged wherever the mode, the match
            // or the segment lists change.
            AddLocalCommandBinding(PresenterCommands.ToggleExpandSceneCommand, ToggleExpandScene_Execute, ToggleExpandScene_CanExecute);
            AddLocalCommandBinding(PresenterCommands.ToggleExpandAllScenesCommand, ToggleExpandAllScenes_Execute, ToggleExpandAllScenes_CanExecute);
        }

        private void UpdateExpandAllScenesState()
        {
            if (m_match != null && m_match.SceneList != null)
            {
                // Both flags start true, and every scene with a view model clears one of them.
                // Scenes without a view model have no effect on the result.
                bool isAllCollapsed = true;
                bool isAllExpanded = true;

                foreach (IPresenterItemScene scene in m_match.SceneList)
                {
                    IPresenterItemSceneViewModel sceneViewModel = scene.Extension as IPresenterItemSceneViewModel;

                    if (sceneViewModel != null)
                    {
                        if (sceneViewModel.IsExpanded)
                        {
                            isAllCollapsed = false;
                        }
                        else
                        {
                            isAllExpanded = false;
                        }
                    }
                }
                
                // The state only changes when every scene agrees. When some scenes are expanded
                // and some collapsed, the state is left as it was.
                if (isAllCollapsed && m_expandAllScenesState)
                {
                    ExpandAllScenesState = false;
                }
                else if (isAllExpanded && !m_expandAllScenesState)
                {
                    ExpandAllScenesState = true;
                }
            }
        }

        private void UpdateAllSegmentsExpandState()
        {
            if (m_match != null && m_match.SceneList != null)
            {
                bool hasSearch;
                string searchText;
                bool bSearchKeywords;

                // The search parameters are read once and shared by all segments, so the text is
                // lowercased only once per pass.
                GetSearchParams(out searchText, out hasSearch, out bSearchKeywords);

                foreach (IPresenterItemScene scene in m_match.SceneList)
                {
                    if (scene.SegmentList != null)
                    {
                        foreach (IPresenterItemSegment segment in scene.SegmentList)
                        {
                            UpdateSegmentExpandState(segment, hasSearch, searchText, bSearchKeywords);
                        }
                    }
                }

                // One refresh after all segments are updated is enough for the flat view, instead
                // of one refresh per segment.
                RefreshPresenterItemListCVS();

                // Changing which segments are visible can change what the player's previous and
                // next sector commands can reach, so their CanExecute is re-queried.
                RaiseCanExecuteChanged(PlayerCommands.GotoPrevSectorCommand);
                RaiseCanExecuteChanged(PlayerCommands.GotoNextSectorCommand);
            }
        }

        private void GetSearchParams(out string searchText, out bool hasSearch, out bool bSearchKeywords)
        {
            // The search text is kept non-null: it starts empty, and the Match setter leaves it
            // set to the empty string, so ToLower here has a string to work on.
            hasSearch = !string.IsNullOrEmpty(m_searchText);
            searchText = m_searchText.ToLower();
            bSearchKeywords = false;

            if (hasSearch)
            {
                // Keywords are searched only once the match has retrieved all of them. Until then,
                // hasSearch without bSearchKeywords is the condition that shows the wait message.
                bSearchKeywords = m_match == null || m_match.AreAllSegmentKeywordsRetrieved;
            }
        }

        private void UpdateFreezeContext()
        {
            // The combined freeze context is a bit mask, and the navigator freezes if any one of
            // the six listed flags is set.
            int freezeContext = PresenterContext.FreezeManager.CombinedFreezeContext;

            bool isFrozen = ((freezeContext & (int)FreezeContext.PresenterRetrievingMatch) != 0) ||
                            ((freezeContext & (int)FreezeContext.PresenterItemAddChild) != 0) ||
                            ((freezeContext & (int)FreezeContext.PresenterItemRemoveChild) != 0) ||
                            ((freezeContext & (int)FreezeContext.PresenterItemUpdateBaseInfo) != 0) ||
                            ((freezeContext & (int)FreezeContext.PresenterItemUpdateKeywordList) != 0) ||
                            ((freezeContext & (int)FreezeContext.OrganizerUpdatePresenterItemMatchList) != 0);

            // A pending keyword search also freezes the navigator, even when no freeze flag is
            // set.
            IsFrozen = isFrozen || ShowWaitMessage;
        }

        private void UpdateSegmentExpandState(IPresenterItemSegment segment)
        {
            IPresenterItemSegmentViewModel segmentViewModel = segment.Extension as IPresenterItemSegmentViewModel;

            if (segmentViewModel != null)
            {
                // The old state is recorded so that the flat view is refreshed only when this
                // segment's visibility actually changes.
                bool hadExpandedState = segmentViewModel.IsExpanded;

                bool hasSearch;
                string searchText;
                bool bSearchKeywords;

                GetSearchParams(out searchText, out hasSearch, out bSearchKeywords);

                UpdateSegmentExpandState(segment, hasSearch, searchText, bSearchKeywords);

                // If the collapse/expand state has been changed,
                // we need to refresh the filter of presenter item list view.
                if (segmentViewModel.IsExpanded != hadExpandedState)
                {
                    RefreshPresenterItemListCVS();
                }
            }

            // These are raised even when the segment has no view model, because the call comes
            // from a segment being added, updated or re-annotated.
            RaiseCanExecuteChanged(PlayerCommands.GotoPrevSectorCommand);
            RaiseCanExecuteChanged(PlayerCommands.GotoNextSectorCommand);
        }

        private void UpdateSegmentExpandState(IPresenterItemSegment segment, bool hasSearch, string searchText, bool bSearchKeywords)
        {
            IPresenterItemSegmentViewModel segmentViewModel = segment.Extension as IPresenterItemSegmentViewModel;

            if (segmentViewModel != null)
            {
                // A temporary segment, such as the special segment, is always shown and skips
                // every filter below.
                if (segment.IsTemporary)
                {
                    // If it is temporary we want to show it 
                    // regardless of the display filters settings
                    segmentViewModel.IsExpanded = true;
                    return;
                }

                // The type filter comes first. Example: with annotations hidden, an annotation
                // segment gets false here and stays hidden whatever the search text is.
                bool isNotFiltered = (m_showNormalSegments     && segment.SegmentType == SegmentTypeEnum.Normal    ) ||
                                     (m_showAnnotationSegments && segment.SegmentType == SegmentTypeEnum.Annotation);

                // If an extra filter exists to filter on commented
                // segments, then we update the state accordingly.
                if (isNotFiltered && m_showCommentedSegments)
                {
                    // With the commented filter on, a segment that passed the type filter stays
                    // visible only if it has at least one annotation.
                    IAnnotatableItem annotatableItem = segment as IAnnotatableItem;

                    isNotFiltered = (annotatableItem.AnnotationCount > 0);
                }

                // Once the annotation/normal segment filter is
                // applied, the state is further refined with
                // the search filter.
                if (isNotFiltered && hasSearch)
                {
                    // Matching is a case-insensitive substring test on the name or the
                    // description. Example: "goal" matches the name "Late Goal".
                    if (!segment.Name.ToLower().Contains(searchText) &&
                        !segment.Description.ToLower().Contains(searchText))
                    {
                        isNotFiltered = false;
                    }

                    // If search keywords, in addition to the name,
                    // then we also check if any segment keyword matches.
                    if (!isNotFiltered && bSearchKeywords && segment.IsNormalSegment)
                    {
                        KeywordList keywordList = segment.KeywordList;

                        if (keywordList != null)
                        {
                            foreach (Keyword keyword in keywordList)
                            {
                                foreach (string keywordString in keyword)
                                {
                                    if (keywordString.ToLower().Contains(searchText))
                                    {
                                        isNotFiltered = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                
                // The result is written straight into the view model, and the flat view's filter
                // reads it on its next refresh.
                segmentViewModel.IsExpanded = isNotFiltered;
            }
        }

        private void UpdatePresenterItemList() 
        {
            // m_usePresenterItemList still describes the old layout at this point, so
            // unsubscribing follows the layout that was actually built. It is updated only at the
            // end of this method.
            if (m_usePresenterItemList)
            {
                foreach (IPresenterItem presenterItem in m_presenterItemList)
                {
                    UnregisterPresenterItemPropertyChanged(presenterItem);
                    UnregisterPresenterItemViewModelPropertyChanged(presenterItem);
                }
            }
            else
            {
                foreach (IMatchNavigatorSceneSegmentListViewModel sceneSegmentlistViewModel in m_sceneList)
                {
                    // The per-scene layout subscribes only to the segments, not to scenes or view
                    // models, so only those handlers are removed here.
                    foreach (IPresenterItemSegment presenterItemSegment in sceneSegmentlistViewModel.SegmentList)
                    {
                        UnregisterPresenterItemPropertyChanged(presenterItemSegment);
                    }
                }
            }

            m_presenterItemList.Clear();
            m_sceneList.Clear();

            // The layout is chosen by segment count. Example: 41 segments give the flat list,
            // while 40 give one list view model per scene.
            bool usePresenterItemList = m_match != null && m_match.SegmentCount > 40;
            if (m_match != null)
            {
                if (usePresenterItemList)
                {
                    // The flat list keeps each scene directly followed by its segments.
                    // AddOrUpdatePresenterItem relies on this order when it computes insertion
                    // positions.
                    foreach (IPresenterItemScene scene in m_match.SceneList)
                    {
                        m_presenterItemList.Add(scene);

                        foreach (IPresenterItemSegment segment in scene.SegmentList)
                        {
                            m_presenterItemList.Add(segment);
                        }
                    }

                    foreach (IPresenterItem presenterItem in m_presenterItemList)
                    {
                        RegisterPresenterItemPropertyChanged(presenterItem);
                        RegisterPresenterItemViewModelPropertyChanged(presenterItem);

                        IPresenterItemViewModel itemViewModel = presenterItem.Extension as IPresenterItemViewModel;
                        // If more than one item is marked current, the last one in list order
                        // becomes CurrentPresenterItem.
                        if (itemViewModel != null && itemViewModel.IsCurrent)
                        {
                            CurrentPresenterItem = presenterItem;
                        }
                    }

                    RefreshPresenterItemListCVS();
                }
                else
                {
                    // The per-scene layout subscribes only to item property changes, so IsCurrent
                    // and IsHighlighted on view models aren't tracked while it is in use.
                    foreach (IPresenterItemScene scene in m_match.SceneList)
                    {
                        foreach (IPresenterItemSegment segment in scene.SegmentList)
                        {
                            RegisterPresenterItemPropertyChanged(segment);
                        }

                        IMatchNavigatorSceneSegmentListViewModel sceneSegmentListViewModel = new MatchNavigatorSceneSegmentListViewModel(scene);
                        m_sceneList.Add(sceneSegmentListViewModel);
                    }
                }
            }

            // Setting the property last also notifies views, which can then switch templates once
            // the collections are already filled.
            UsePresenterItemList = usePresenterItemList;
        }

        private void UpdateHighlighted(IPresenterItem highlightedPresenterItem)
        {
            foreach (IPresenterItem presenterItem in m_presenterItemList)
            {
                // Keeps at most one highlighted item by clearing the flag on every other item. It
                // runs only over the flat list, so the per-scene layout is unaffected.
                if (presenterItem != highlightedPresenterItem)
                {
                    IPresenterItemViewModel itemViewModel = presenterItem.Extension as IPresenterItemViewModel;
                    if (itemViewModel != null && itemViewModel.IsHighlighted)
                    {
                        itemViewModel.IsHighlighted = false;
                    }
                }
            }
        }

        private int SegmentCount
        {
            get
            {
                // Adds one for a temporary special segment, because it is shown even though the
                // match doesn't count it.
                int segmentCount = m_match != null ? m_match.SegmentCount : 0;

                if (m_specialSegment != null &&
                    m_specialSegment.IsTemporary)
                {
                    segmentCount++;
                }

                return segmentCount;
            }
        }

        private void AddOrUpdatePresenterItem(IPresenterItem presenterItem)
        {
            // Only segments are handled; adding or updating a scene or a match is ignored here.
            if (presenterItem is IPresenterItemSegment)
            {
                IPresenterItemSegment presenterItemSegment = presenterItem as IPresenterItemSegment;

                if (m_usePresenterItemList)
                {
                    // An existing entry is removed and unsubscribed first, so the segment is
                    // reinserted at its current position without a second subscription.
                    if (m_presenterItemList.Contains(presenterItem))
                    {
                        UnregisterPresenterItemPropertyChanged(presenterItem);
                        UnregisterPresenterItemViewModelPropertyChanged(presenterItem);
                        m_presenterItemList.Remove(presenterItem);
                    }

                    IPresenterItemScene scene = presenterItemSegment.ParentScene;
                    if (scene != null)
                    {
                        int sceneIndex = m_presenterItemList.IndexOf(scene);
                        // The position comes from the scene's own list. If the segment isn't in
                        // that list yet, the position is worked out from its cue-in point instead.
                        int segmentIndex = scene.SegmentList.IndexOf(presenterItemSegment);

                        if (segmentIndex < 0)
                        {
                            segmentIndex = scene.GetSectorInsertionIndexFromPosition(presenterItemSegment.CueIn);
                        }
                            
                        if (sceneIndex >= 0 && segmentIndex >= 0)
                        {
                            // Example: a scene at flat index 5 and a segment at index 2 within it
                            // give an insertion at 5 + 1 + 2 = 8.
                            int segmentInsertionIndex = sceneIndex + 1;

                            m_presenterItemList.Insert(segmentInsertionIndex + segmentIndex, presenterItemSegment);

                            RegisterPresenterItemPropertyChanged(presenterItem);
                            RegisterPresenterItemViewModelPropertyChanged(presenterItem);
                        }
                    }
                }
                else
                {
                    // The per-scene list view model is found by the segment's scene id; when none
                    // matches, the segment is not added.
                    IMatchNavigatorSceneSegmentListViewModel sceneSegmentListViewModel = GetMatchNavigatorSceneSegmentListViewModel(presenterItemSegment.ContentReference.SceneId);
                    if (sceneSegmentListViewModel != null)
                    {
                        if (sceneSegmentListViewModel.SegmentList.Contains(presenterItemSegment))
                        {
                            UnregisterPresenterItemPropertyChanged(presenterItemSegment);
                            sceneSegmentListViewModel.SegmentList.Remove(presenterItemSegment);
                        }

                        // The insertion index comes from the cue-in point against the segments
                        // already in the list. A negative index leaves the segment out, even
                        // though any old entry has already been removed.
                        int segmentInsertionIndex = sceneSegmentListViewModel.Scene.GetSegmentInsertionIndexFromPosition(sceneSegmentListViewModel.SegmentList, presenterItemSegment.CueIn);

                        if (segmentInsertionIndex >= 0)
                        {
                            sceneSegmentListViewModel.SegmentList.Insert(segmentInsertionIndex, presenterItemSegment);
                            RegisterPresenterItemPropertyChanged(presenterItemSegment);
                        }
                    }
                }

                // The new or moved segment is run through the current filter, and the counts and
                // commands that depend on the number of segments are refreshed.
                UpdateSegmentExpandState(presenterItemSegment);
                RaisePropertyChanged("HasOneSceneAndNoSegments");
                RaiseCanExecuteChanged(ToggleExpandSceneCommand);
                RaiseCanExecuteChanged(ToggleExpandAllScenesCommand);
            }
        }

        private void RemovePresenterItem(IPresenterItem presenterItem)
        {
            if (presenterItem is IPresenterItemSegment)
            {
                // Item property handlers are attached in both layouts, so they are always removed;
                // view-model handlers exist only in the flat layout.
                UnregisterPresenterItemPropertyChanged(presenterItem);

                if (m_usePresenterItemList)
                {
                    UnregisterPresenterItemViewModelPropertyChanged(presenterItem);
                    m_presenterItemList.Remove(presenterItem);
                }
                else
                {
                    IPresenterItemSegment presenterItemSegment = presenterItem as IPresenterItemSegment;
                    IMatchNavigatorSceneSegmentListViewModel sceneSegmentListViewModel = GetMatchNavigatorSceneSegmentListViewModel(presenterItemSegment.ContentReference.SceneId);
                    if (sceneSegmentListViewModel != null)
                    {
                        sceneSegmentListViewModel.SegmentList.Remove(presenterItemSegment);
                    }
                }

                RaisePropertyChanged("HasOneSceneAndNoSegments");
                RaiseCanExecuteChanged(ToggleExpandSceneCommand);
                RaiseCanExecuteChanged(ToggleExpandAllScenesCommand);
            }
        }

        private void UnregisterPresenterItemPropertyChanged(IPresenterItem presenterItem)
        {
            // Every subscription goes through this helper and its counterpart, which keeps adds
            // and removes paired; callers unsubscribe before reinserting an item.
            presenterItem.PropertyChanged -= presenterItem_PropertyChanged;
        }

        private void RegisterPresenterItemPropertyChanged(IPresenterItem presenterItem)
        {
            presenterItem.PropertyChanged += presenterItem_PropertyChanged;
        }

        private void UnregisterPresenterItemViewModelPropertyChanged(IPresenterItem presenterItem)
        {
            // Items without a presenter item view model in Extension are skipped, both when
            // subscribing and when unsubscribing.
            IPresenterItemViewModel itemViewModel = presenterItem.Extension as IPresenterItemViewModel;
            if (itemViewModel != null)
            {
                itemViewModel.PropertyChanged -= presenterItemViewModel_PropertyChanged;
            }
        }

        private void RegisterPresenterItemViewModelPropertyChanged(IPresenterItem presenterItem)
        {
            IPresenterItemViewModel itemViewModel = presenterItem.Extension as IPresenterItemViewModel;
            if (itemViewModel != null)
            {
                itemViewModel.PropertyChanged += presenterItemViewModel_PropertyChanged;
            }
        }

        private void RefreshPresenterItemListCVS()
        {
            // The view source is bound only in the flat layout, so the per-scene layout never pays
            // for a refresh.
            if (m_usePresenterItemList)
            {
                m_presenterItemListCVS.View.Refresh();                
            }
        }

        private IMatchNavigatorSceneSegmentListViewModel GetMatchNavigatorSceneSegmentListViewModel(long sceneId)
        {
            // A linear search by scene id; it returns null when no per-scene list matches.
            foreach (IMatchNavigatorSceneSegmentListViewModel sceneSegmentListViewModel in m_sceneList)
            {
                if (sceneSegmentListViewModel.Scene.ContentReference.SceneId == sceneId)
                {
                    return sceneSegmentListViewModel;
                }
            }

            return null;
        }

        #endregion

        #region Event handling

        /// <summary>
        /// This event handler filters the view of presenter items to only display IPresenterItemSegmentViewModels 
        /// that have their IExpandable.IsExpanded state set to True.
        /// </summary>
        private void PresenterItemListCVS_Filter(object sender, FilterEventArgs e)
        {
            // The match itself is never listed, and a scene row is shown only when the match has
            // more than one scene. A segment needs both its own view model and its parent scene's
            // view model to be expanded.
            if (e.Item is IPresenterItemMatch)
            {
                e.Accepted = false;
            }
            else if (e.Item is IPresenterItemScene)
            {
                IPresenterItemScene scene = e.Item as IPresenterItemScene;
                e.Accepted = scene.ParentMatch != null && scene.ParentMatch.SceneList != null && scene.ParentMatch.SceneList.Count > 1;
            }
            else if (e.Item is IPresenterItemSegment)
            {
                IPresenterItemSegment segment = e.Item as IPresenterItemSegment;
                IPresenterItemSegmentViewModel segmentViewModel = segment.Extension as IPresenterItemSegmentViewModel;
                IPresenterItemSceneViewModel sceneViewModel = segment.ParentScene != null ? segment.ParentScene.Extension as IPresenterItemSceneViewModel : null;
                e.Accepted = segmentViewModel != null && segmentViewModel.IsExpanded && sceneViewModel != null && sceneViewModel.IsExpanded;
            }
            else
            {
                e.Accepted = false;
            }
        }

        private void PresenterContext_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
            UpdateFreezeContext();
        }

        private void PresenterDataGlobalCache_PresenterItemAdded(IPresenterItem presenterItem)
        {
            // Items belonging to other matches are ignored, and nothing is added while no match is
            // set.
            if (presenterItem != null && m_match != null && presenterItem.ContentReference.MatchId == m_match.ContentReference.MatchId)
            {
                AddOrUpdatePresenterItem(presenterItem);
            }
        }

        private void PresenterDataGlobalCache_PresenterItemRemoved(IPresenterItem presenterItem, int index)
        {
            if (presenterItem != null && m_match != null && presenterItem.ContentReference.MatchId == m_match.ContentReference.MatchId)
            {
                RemovePresenterItem(presenterItem);
            }
        }

        private void PresenterDataGlobalCache_PresenterItemUpdated(IPresenterItem presenterItem)
        {
            if (presenterItem != null && m_match != null && presenterItem.ContentReference.MatchId == m_match.ContentReference.MatchId)
            {
                // Only segment updates are handled: a name, description or type change can change
                // the segment's filter result.
                if (presenterItem is IPresenterItemSegment)
                {
                    UpdateSegmentExpandState(presenterItem as IPresenterItemSegment);
                }
            }
        }

        private void PresenterDataGlobalCache_PresenterItemMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
        {
            // No match check is made here; the item goes straight to AddOrUpdatePresenterItem,
            // which ignores anything that isn't a segment and reinserts a segment at its current
            // position.
            AddOrUpdatePresenterItem(presenterItem);
        }

        void m_match_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When keyword retrieval finishes, keyword search becomes possible, so the filter is
            // re-run, the freeze state is recomputed and the wait message is updated.
            if (BindableObject.IsProperty(sender, e, "AreAllSegmentKeywordsRetrieved"))
            {
                UpdateAllSegmentsExpandState();
                UpdateFreezeContext();
                RaisePropertyChanged("ShowWaitMessage");
            }
        }

        private void presenterItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change in annotation count can change the commented-only filter result for that
            // one segment.
            if (BindableObject.IsProperty(sender, e, "AnnotationCount") && sender is IPresenterItemSegment)
            {
                UpdateSegmentExpandState(sender as IPresenterItemSegment);
            }
        }

        private void presenterItemViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IPresenterItemViewModel itemViewModel = sender as IPresenterItemViewModel;

            // Only transitions to true are acted on; an item losing IsCurrent or IsHighlighted
            // leaves CurrentPresenterItem and the other highlights as they are.
            if (BindableObject.IsProperty(sender, e, "IsCurrent"))
            {
                if (itemViewModel != null && itemViewModel.IsCurrent)
                {
                    CurrentPresenterItem = itemViewModel.PresenterItem;
                }
            }
            else if (BindableObject.IsProperty(sender, e, "IsHighlighted"))
            {
                if (itemViewModel != null && itemViewModel.IsHighlighted)
                {
                    UpdateHighlighted(itemViewModel.PresenterItem);
                }
            }
        }

        #endregion

        #region Private member variables

        /// <summary>
        /// Starts empty rather than null, so GetSearchParams can lowercase it before any search has
        /// been typed.
        /// </summary>
        string m_searchText = string.Empty;

        IPresenterItemMatch m_match;
        ExpandableItem<IPresenterItemMatch> m_matchEx;
        ObservableCollection<IMatchNavigatorSceneSegmentListViewModel> m_sceneList;

        ObservableCollection<IPresenterItem> m_presenterItemList;
        CollectionViewSource m_presenterItemListCVS;

        IPresenterItemSegment m_specialSegment;
        IPresenterItem m_currentPresenterItem;

        /// <summary>
        /// True while the flat list and its view source are in use; false while the per-scene list
        /// view models are used. Only UpdatePresenterItemList sets it, through the property.
        /// </summary>
        bool m_usePresenterItemList;

        /// <summary>
        /// The all-scenes state that ToggleExpandAllScenes flips and UpdateExpandAllScenesState
        /// keeps in line with the scenes.
        /// </summary>
        bool m_expandAllScenesState;

        bool m_showNormalSegments;
        bool m_showAnnotationSegments;
        /// <summary>
        /// The user's annotation filter setting, saved while editing forces it off.
        /// </summary>
        bool m_showAnnotationSegmentsBeforeEditMode;
        bool m_showCommentedSegments;

        bool m_isActivated;
        bool m_isInEditingMode;

        /// <summary>
        /// One timer object defers both the search refresh and the CurrentPresenterItem
        /// notification that follows a match change.
        /// </summary>
        LastActionDispatcherTimer m_updateAllSegmentsExpandStateTimer = new LastActionDispatcherTimer();

        #endregion
    }
}

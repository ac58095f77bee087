/*
 * Keeps a tree of document and segment keywords in step with the keyword filters held by the
 * search context. Changes to DocumentIsTarget or LocationContext start a retrieval. The
 * retriever's FilterListRetrieved callback rebuilds Filters, splitting multi-value keywords into
 * parent and child nodes, and then re-checks the nodes that match the context's current keyword
 * filters. When the user ticks a checkbox, OnFiltersPropertyChanged adjusts the checks on that
 * node, its descendants and its ancestors. Filter then gathers the checked nodes into document and
 * segment KeywordFilters and replaces the context's keyword filters with them. Three guard flags
 * stop that handler and Filter from acting while the class changes IsChecked itself. Init must run
 * before any of the handlers can fire.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Presenter
{
    #region KeywordNormalTreeViewModel

    /// <summary>
    /// Tree view model for keyword filters. It is driven by events from the presenter context and
    /// from an asynchronous filter list retriever.
    /// </summary>
    public class KeywordNormalTreeViewModel : FilterTreeViewModelBase, IKeywordNormalTreeViewModel
    {
        /// <summary>
        /// The two member KeywordFilters are created once here. After that they are only cleared
        /// and refilled in place.
        /// </summary>
        public KeywordNormalTreeViewModel()
        {
            m_filterListDataRetriever = null;
            m_filterNeedToBeRetrieved = false;
            m_isActivated = false;
            m_isOnPropertyChanging = false;
            m_documentKeywordFilter = new KeywordFilter(IFilter.FilterSourceFlags.Document);
            m_segmentKeywordFilter = new KeywordFilter(IFilter.FilterSourceFlags.Segment);
            m_isUncheckingAll = false;
            m_isInitingCheckedKeywords = false;
        }

        #region IKeywordNormalTreeViewModel Members

        /// <summary>
        /// The factory is checked before InitPresenterContext, so a null factory fails before any
        /// handler is subscribed.
        /// </summary>
        public void Init(IPresenterContext presenterContext, ILibraryDataRetrieverFactory dataRetrieverFactory)
        {
            Guard.ArgumentNull("dataRetrieverFactory", dataRetrieverFactory);

            InitPresenterContext(presenterContext);

            InitFilterListDataRetriever(dataRetrieverFactory.CreateFilterListDataRetriever());
        }

        #endregion

        #region IFilterCommandsViewModel Members

        /// <summary>
        /// Runs only when the view is active and not frozen, and not while checks are being set by
        /// InitCheckedKeywords or UncheckAll. Those paths change IsChecked programmatically, and
        /// pushing a filter back from them would loop. If no node is checked, both filters are
        /// empty and the final branch passes the empty document filter.
        /// </summary>
        public void Filter()
        {
            if (IsActivated && (!IsFrozen) && (!m_isInitingCheckedKeywords) && (!m_isUncheckingAll)
                && HasFilters)
            {
                // Rebuilds both member filters from the current check state of the tree.
                GetCurrentKeywordFiltersFromTreeView();

                if (IsDocumentKeywordFilterDefined && IsSegmentKeywordFilterDefined)
                {
                    // New KeywordFilter objects are passed to the context instead of the member
                    // fields, because this class clears and refills the fields later.
                    KeywordFilter documentKeywordFilter = new KeywordFilter(m_documentKeywordFilter.KeywordFilterItemList,
                        m_documentKeywordFilter.FilterSource);
                    KeywordFilter segmentKeywordFilter = new KeywordFilter(m_segmentKeywordFilter.KeywordFilterItemList,
                        m_segmentKeywordFilter.FilterSource);

                    var keywordFilterList = new List<KeywordFilter>();
                    keywordFilterList.Add(documentKeywordFilter);
                    keywordFilterList.Add(segmentKeywordFilter);
                    PresenterContext.SearchContext.FilterContext.ReplaceAllKeywordFilter(keywordFilterList);
                }
                else if (IsSegmentKeywordFilterDefined)
                {
                    KeywordFilter segmentKeywordFilter = new KeywordFilter(m_segmentKeywordFilter.KeywordFilterItemList,
                        m_segmentKeywordFilter.FilterSource);
                    PresenterContext.SearchContext.FilterContext.ReplaceAllKeywordFilter(segmentKeywordFilter);
                }
                else
                {
                    KeywordFilter documentKeywordFilter = new KeywordFilter(m_documentKeywordFilter.KeywordFilterItemList,
                        m_documentKeywordFilter.FilterSource);
                    PresenterContext.SearchContext.FilterContext.ReplaceAllKeywordFilter(documentKeywordFilter);
                }
            }
        }

        #endregion

        #region IRefreshableViewModel Members

        /// <summary>
        /// Refreshing is refused while a retrieval started by RetrieveFilters is still pending.
        /// </summary>
        public bool CanRefresh
        {
            get { return (IsActivated) && (!IsRetrievingData); }
        }



        public void Refresh()
        {
        }

        #endregion

        #region IActivatableViewModel Members

        public bool IsActivated
        {
            get { return m_isActivated; }
        }

        /// <summary>
        /// Only sets the flag. No retrieval starts until the next DocumentIsTarget or
        /// LocationContext change calls RetrieveFilters.
        /// </summary>
        public void Activate(bool isActive)
        {
            m_isActivated = isActive;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True only when the item list exists and holds at least one item.
        /// </summary>
        private bool IsDocumentKeywordFilterDefined
        {
            get
            {
                return (m_documentKeywordFilter != null) &&
                    (m_documentKeywordFilter.KeywordFilterItemList != null) &&
                    (m_documentKeywordFilter.KeywordFilterItemList.Count > 0);
            }
        }

        /// <summary>
        /// Same rule as IsDocumentKeywordFilterDefined, applied to the segment filter.
        /// </summary>
        private bool IsSegmentKeywordFilterDefined
        {
            get
            {
                return (m_segmentKeywordFilter != null) &&
                    (m_segmentKeywordFilter.KeywordFilterItemList != null) &&
                    (m_segmentKeywordFilter.KeywordFilterItemList.Count > 0);
            }
        }

        #endregion

        #region Methods

        #region Event handlers

        /// <summary>
        /// Reacts only to IsChecked changes made by the user. Without Ctrl, the click acts as a
        /// single selection, worked through two cases. If the user unchecks node A while B is
        /// checked, mustCheck is true, so everything is unchecked and A with its subtree is checked
        /// again. If A was the only checked node, unchecking it leaves the whole tree unchecked.
        /// With Ctrl held, the click adds to or removes from the existing checks.
        /// </summary>
        protected override void OnFiltersPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsChecked"))
            {
                if ((!m_isOnPropertyChanging) && (!m_isUncheckingAll) && (!m_isInitingCheckedKeywords))
                {
                    // Every IsChecked change made below raises this handler again. The flag makes
                    // those nested calls do nothing.
                    m_isOnPropertyChanging = true;

                    IFilterViewModel treeViewItem = sender as IFilterViewModel;

                    if (treeViewItem != null)
                    {
                        // Selects item. The colour change of selected item must followed by the colour change of checkbox
                        treeViewItem.IsSelected = true;

                        // Checks keyword and descendants                     
                        if (!IsCtrlKeyPressed)
                        {
                            // Must be computed before FlatFilters.UncheckAll, because that call
                            // clears the very checks it looks for.
                            bool mustCheck = (treeViewItem.IsChecked) || IsOtherFiltersChecked(treeViewItem, Filters);
                            FlatFilters.UncheckAll();

                            if (mustCheck)
                            {
                                CheckFilterAndChildren(treeViewItem);
                            }
                        }
                        else
                        {
                            if (treeViewItem.IsChecked)
                            {
                                CheckFilterAndChildren(treeViewItem);
                            }
                            else
                            {
                                // Unchecks clicked item and ancestors
                                UncheckFilterAndChildren(treeViewItem);

                                // Unchecks ancestors recusively
                                UncheckFilterAncestors(treeViewItem);

                                // Resets partial check from top parent to bottom child
                                UnsetShowHasCheckedChildrenFilterAndAncestors(treeViewItem);
                            }
                        }

                        // Affects HasFlatFiltersChecked to all flatFilters recusively                  
                        FlatFilters.SetShowHasCheckedChildrenOnFullList();
                    }

                    // Filter is called even when the sender is not an IFilterViewModel, so the
                    // context is updated from whatever the tree currently shows.
                    Filter();

                    m_isOnPropertyChanging = false;
                }
            }
        }

        /// <summary>
        /// Marks the list stale and retrieves at once. RetrieveFilters does nothing while the view
        /// is inactive.
        /// </summary>
        private void OnPresenterContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "DocumentIsTarget"))
            {
                m_filterNeedToBeRetrieved = true;
                RetrieveFilters();
            }
        }

        private void OnLocationManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "LocationContext"))
            {
                m_filterNeedToBeRetrieved = true;
                RetrieveFilters();
            }
        }

        /// <summary>
        /// When the context holds a document or segment keyword filter, the tree's checks are
        /// reloaded from it. Otherwise the local filters are emptied and the tree is unchecked.
        /// UncheckAll raises m_isUncheckingAll, so Filter does not push the empty state back into
        /// the context.
        /// </summary>
        private void OnFilterContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "FormattedFilter"))
            {
                if ((PresenterContext.SearchContext.FilterContext.HasKeywordFilterSource(
                        IFilter.FilterSourceFlags.Document))
                    || (PresenterContext.SearchContext.FilterContext.HasKeywordFilterSource(
                        IFilter.FilterSourceFlags.Segment)))
                {
                    InitCheckedKeywords();
                }
                else
                {
                    m_documentKeywordFilter.KeywordFilterItemList.Clear();
                    m_segmentKeywordFilter.KeywordFilterItemList.Clear();
                    UncheckAll();
                }
            }
        }

        /// <summary>
        /// Only marks the list stale and does not retrieve. While it is stale, InitCheckedKeywords
        /// does nothing until a later RetrieveFilters completes.
        /// </summary>
        private void OnNavigationContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "NavigationPath"))
            {
                m_filterNeedToBeRetrieved = true;
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Subscribes to five sources. Every other handler in this class reads PresenterContext, so
        /// it must be set before these events can fire.
        /// </summary>
        private void InitPresenterContext(IPresenterContext presenterContext)
        {
            Guard.ArgumentNull("presenterContext", presenterContext);

            PresenterContext = presenterContext;

            PresenterContext.PropertyChanged += OnPresenterContextPropertyChanged;
            PresenterContext.FilterManager.FiltersModified += OnFiltersModified;
            PresenterContext.LocationManager.PropertyChanged += OnLocationManagerPropertyChanged;
            PresenterContext.SearchContext.FilterContext.PropertyChanged += OnFilterContextPropertyChanged;
            PresenterContext.SearchContext.NavigationContext.PropertyChanged += OnNavigationContextPropertyChanged;
        }

        /// <summary>
        /// Results come back through the two events rather than from the RetrieveFilterList call,
        /// so all tree building happens in OnFilterListRetrieved.
        /// </summary>
        private void InitFilterListDataRetriever(IFilterListDataRetriever filterListDataRetriever)
        {
            Guard.ArgumentNull("filterListDataRetriever", filterListDataRetriever);

            m_filterListDataRetriever = filterListDataRetriever;
            m_filterListDataRetriever.FilterListRetrieved += OnFilterListRetrieved;
            m_filterListDataRetriever.FilterListRetrieveError += OnFilterListRetrieveError;
        }

        /// <summary>
        /// Skipped while the view is inactive, while the list is stale or while a retrieval is
        /// running. In the last two cases OnFilterListRetrieved calls this again once the tree is
        /// rebuilt. The flag stops the resulting IsChecked changes from calling Filter and writing
        /// back to the context.
        /// </summary>
        private void InitCheckedKeywords()
        {
            if (IsActivated && !m_filterNeedToBeRetrieved && !IsRetrievingData)
            {
                m_isInitingCheckedKeywords = true;
                InitKeywordFilters();
                ApplyKeywordFiltersInTreeView();

                // Affects HasFlatFiltersChecked to all flatFilters recusively                  
                FlatFilters.SetShowHasCheckedChildrenOnFullList();

                m_isInitingCheckedKeywords = false;
            }
        }

        /// <summary>
        /// Throws MemberNullException if a member or PresenterContext is null. Each member list is
        /// then replaced with the cloned items of the context's filter for that source, and a
        /// source the context lacks leaves the list empty.
        /// </summary>
        private void InitKeywordFilters()
        {
            if (m_documentKeywordFilter == null)
            {
                throw new MemberNullException("m_documentKeywordFilter");
            }
            if (m_segmentKeywordFilter == null)
            {
                throw new MemberNullException("m_segmentKeywordFilter");
            }
            if (PresenterContext == null)
            {
                throw new MemberNullException("PresenterContext");
            }

            m_documentKeywordFilter.KeywordFilterItemList.Clear();
            if (PresenterContext.SearchContext.FilterContext.HasKeywordFilterSource(
                    IFilter.FilterSourceFlags.Document))
            {
                m_documentKeywordFilter.KeywordFilterItemList.AddRange(
                    PresenterContext.SearchContext.FilterContext.GetKeywordFilter(
                            IFilter.FilterSourceFlags.Document).GetClonedKeywordFilterItemList());
            }

            m_segmentKeywordFilter.KeywordFilterItemList.Clear();
            if (PresenterContext.SearchContext.FilterContext.HasKeywordFilterSource(
                    IFilter.FilterSourceFlags.Segment))
            {
                m_segmentKeywordFilter.KeywordFilterItemList.AddRange(
                    PresenterContext.SearchContext.FilterContext.GetKeywordFilter(
                            IFilter.FilterSourceFlags.Segment).GetClonedKeywordFilterItemList());
            }
        }

        #endregion

        #region Reset CheckBox's state

        /// <summary>
        /// The flag makes OnFiltersPropertyChanged and Filter ignore the flood of unchecks. Nothing
        /// happens when the tree has no filters.
        /// </summary>
        private void UncheckAll()
        {
            if (HasFilters)
            {
                m_isUncheckingAll = true;
                FlatFilters.UncheckAll();
                m_isUncheckingAll = false;
            }
        }

        /// <summary>
        /// Depth-first search for any checked node outside modifiedFilter's own subtree. Matching
        /// the node skips its children too, but its ancestors and siblings are still tested. For
        /// example, with A checked and its child B clicked, the result is true.
        /// </summary>
        private bool IsOtherFiltersChecked(IFilterViewModel modifiedFilter, IFilterListViewModel filters)
        {
            foreach (IFilterViewModel filter in filters)
            {
                if (!filter.Equals(modifiedFilter))
                {
                    if (filter.IsChecked)
                    {
                        return true;
                    }

                    if (filter.HasChildren && IsOtherFiltersChecked(modifiedFilter, filter.Children))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the node and then each descendant in pre-order. Every checked node is also
        /// registered with FlatFilters.AddCheckedModifiedFilter.
        /// </summary>
        private void CheckFilterAndChildren(IFilterViewModel filter)
        {
            filter.IsChecked = true;
            FlatFilters.AddCheckedModifiedFilter(filter);

            if (filter.HasChildren)
            {
                foreach (IFilterViewModel child in filter.Children)
                {
                    CheckFilterAndChildren(child);
                }
            }
        }

        /// <summary>
        /// Unchecks the subtree only. Unlike CheckFilterAndChildren, nothing is registered with
        /// FlatFilters.
        /// </summary>
        private void UncheckFilterAndChildren(IFilterViewModel filter)
        {
            filter.IsChecked = false;

            if (filter.HasChildren)
            {
                foreach (IFilterViewModel child in filter.Children)
                {
                    UncheckFilterAndChildren(child);
                }
            }
        }

        /// <summary>
        /// Climbs while the parent is checked. It stops at the first unchecked ancestor, and
        /// anything above that is left as is.
        /// </summary>
        private void UncheckFilterAncestors(IFilterViewModel filter)
        {
            if (filter.HasParent && filter.Parent.IsChecked)
            {
                filter.Parent.IsChecked = false;

                UncheckFilterAncestors(filter.Parent);
            }
        }

        /// <summary>
        /// Clears the partial-check marker on the node, then climbs only while the parent still
        /// shows the marker.
        /// </summary>
        private void UnsetShowHasCheckedChildrenFilterAndAncestors(IFilterViewModel filter)
        {
            filter.ShowHasCheckedChildren = false;

            if (filter.HasParent && filter.Parent.ShowHasCheckedChildren)
            {
                UnsetShowHasCheckedChildrenFilterAndAncestors(filter.Parent);
            }
        }

        #endregion

        #region KeywordFilter treatment

        /// <summary>
        /// AddCheckedKeyword stops descending at a checked node, so a checked parent stands for its
        /// whole subtree. For example, if A is checked with children A/B and A/C, the filter
        /// receives the single item A.
        /// </summary>
        private void GetCurrentKeywordFiltersFromTreeView()
        {
            if (HasFilters)
            {
                m_documentKeywordFilter.KeywordFilterItemList.Clear();
                m_segmentKeywordFilter.KeywordFilterItemList.Clear();

                foreach (IKeywordNormalViewModel keyword in Filters)
                {
                    AddCheckedKeyword(keyword);
                }
            }
        }

        /// <summary>
        /// After unchecking everything, each filter item is matched against the flat node list with
        /// Keyword.CompareTo. The first match is checked along with its subtree, and items with no
        /// matching node are ignored. Document items are applied first, then segment items.
        /// </summary>
        private void ApplyKeywordFiltersInTreeView()
        {
            if (HasFilters)
            {
                UncheckAll();

                foreach (KeywordFilterItem keywordFilterItem in m_documentKeywordFilter.KeywordFilterItemList)
                {
                    Keyword checkingKeyword = GetKeyword(keywordFilterItem);

                    foreach (IKeywordNormalViewModel keyword in FlatFilters)
                    {                        
                        if (keyword.Keyword.CompareTo(checkingKeyword) == 0)
                        {                            
                            keyword.IsChecked = true;
                            CheckFilterAndChildren(keyword);
                            break;
                        }
                    }
                }

                foreach (KeywordFilterItem keywordFilterItem in m_segmentKeywordFilter.KeywordFilterItemList)
                {
                    Keyword checkingKeyword = GetKeyword(keywordFilterItem);

                    foreach (IKeywordNormalViewModel keyword in FlatFilters)
                    {                        
                        if (keyword.Keyword.CompareTo(checkingKeyword) == 0)
                        {
                            keyword.IsChecked = true;
                            CheckFilterAndChildren(keyword);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the Equal predicate yields a keyword, built as a deep copy of the item's keyword.
        /// Every other predicate returns null.
        /// </summary>
        private Keyword GetKeyword(KeywordFilterItem keywordFilterItem)
        {
            Keyword keyword = new Keyword();

            switch (keywordFilterItem.Predicate)
            {                
                case KeywordFilterItem.PredicateEnum.Equal:
                    {
                        // full keyword                       
                        keywordFilterItem.Keyword.DeepCopyTo(keyword);
                        break;
                    }
                case KeywordFilterItem.PredicateEnum.NotEqual:
                    {
                        return null;
                    }
                case KeywordFilterItem.PredicateEnum.Contains:
                    {
                        return null;
                    }
                case KeywordFilterItem.PredicateEnum.NotContains:
                    {
                        return null;
                    }
                default:
                    {
                        return null;
                    }
            }

            return keyword;
        }
        #endregion
        #region Retrieve Filters

        /// <summary>
        /// Throws if Init has not run. Retrieval starts only when the view is active and the list
        /// is stale. The stale flag is cleared before the call, so a change that arrives during the
        /// retrieval marks it stale again.
        /// </summary>
        private void RetrieveFilters()
        {
            if (m_filterListDataRetriever == null)
            {
                throw new MemberNullException("m_filterListDataRetriever");
            }
            if (PresenterContext == null)
            {
                throw new MemberNullException("PresenterContext");
            }

            if ((IsActivated) && (m_filterNeedToBeRetrieved))
            {
                SetIsRetrievingData(true);

                m_filterNeedToBeRetrieved = false;

                m_filterListDataRetriever.RetrieveFilterList(
                    PresenterContext.SessionManager, PresenterContext.LocationManager.LocationContext,
                    PresenterContext.SearchContext.NavigationContext.NavigationPath,
                    PresenterContext.DocumentIsTarget);
            }
        }

        /// <summary>
        /// Passes the Filter freeze context, so IsFrozen is raised while the retrieval runs.
        /// </summary>
        private void SetIsRetrievingData(bool isRetrievingData)
        {
            SetIsRetrievingData(isRetrievingData, Renmevik.Model.Session.FreezeContext.Filter);
        }

        #endregion

        #region Get/Set filter values

        /// <summary>
        /// Looks up a node by the keyword's filter name and reuses it if found, so keywords with
        /// the same head share one node. A missing node is added to keywordVMList when there is no
        /// parent, or created through parentKeywordVM.AddChild otherwise. New nodes take their
        /// expanded state from ExpandCollapseAllFilterState.
        /// </summary>
        private IKeywordNormalViewModel GetOrAddKeyword(IKeywordNormalViewModel parentKeywordVM, IFilterListViewModel keywordVMList,
            Keyword keyword, FilterSourceEnum filterSource)
        {
            if (keywordVMList == null)
            {
                keywordVMList = new FilterListViewModel();
            }

            var keywordName = GetFilterName(keyword);
            var newKeywordVM = keywordVMList.GetFilter(keywordName) as IKeywordNormalViewModel;

            if (newKeywordVM == null)
            {
                if (parentKeywordVM == null)
                {
                    newKeywordVM = new KeywordNormalViewModel(keywordName, filterSource);
                    keywordVMList.Add(newKeywordVM);
                }
                else
                {
                    newKeywordVM = parentKeywordVM.AddChild(keywordName);
                }

                newKeywordVM.ExpandCollapse((ExpandCollapseAllFilterState == ExpandCollapseFilterState.Expanded));
            }

            return newKeywordVM;
        }


        #endregion
        #region Event handling

        /// <summary>
        /// Only marks the list stale. The tree is rebuilt by the next RetrieveFilters.
        /// </summary>
        private void OnFiltersModified()
        {
            m_filterNeedToBeRetrieved = true;
        }

        /// <summary>
        /// Throws if PresenterContext is null, then rebuilds the whole tree from the enumerator.
        /// The Segment keyword type maps to SegmentKeyword and every other type to DocumentKeyword.
        /// Keywords that are null, empty or already part of the navigation path are skipped.
        /// </summary>
        private void OnFilterListRetrieved(IEnumerator<Renmevik.Model.Session.FilteringKeywordTyped> filteringKeywordTypedList)
        {
            if (PresenterContext == null)
            {
                throw new MemberNullException("PresenterContext");
            }

            Filters.Clear();
            if (filteringKeywordTypedList != null)
            {
                while (filteringKeywordTypedList.MoveNext())
                {
                    var filteringKeywordTyped = filteringKeywordTypedList.Current;

                    FilterSourceEnum filterSource = 
                        ((filteringKeywordTyped.FilteringKeywordType == FilteringKeywordTypeEnum.Segment) ?
                        FilterSourceEnum.SegmentKeyword : FilterSourceEnum.DocumentKeyword    );

                    Library.Base.NavigationHeader.NavigationSourceEnum navigationSource = 
                        ((filterSource.Equals(FilterSourceEnum.SegmentKeyword)) ?
                        Library.Base.NavigationHeader.NavigationSourceEnum.Segment 
                            : Library.Base.NavigationHeader.NavigationSourceEnum.Document );

                    Keyword keyword = filteringKeywordTyped.ToBaseKeyword();

                    // extract Document or Segment fullkeywords not already navigated for clean navigation
                    if (keyword != null && !keyword.IsEmpty 
                        && !PresenterContext.SearchContext.NavigationContext.NavigationPath.ContainsNavigationPathFullKeyword(
                            keyword, navigationSource))
                    {
                        if (!keyword.HasMultiValues)
                        {
                            GetOrAddKeyword(null, Filters, keyword, filterSource);
                        }
                        else
                        {
                            // A multi-value keyword becomes a chain of nodes. Its head sub keyword
                            // (1) is a root, and each loop pass takes GetSubKeywordFromEnd(Count -
                            // 1) and nests it under the previous node. The loop stops once the
                            // remaining keyword is no longer multi-valued.
                            IKeywordNormalViewModel keywordVM = GetOrAddKeyword(null, Filters, keyword.GetHeadSubKeyword(1), filterSource);

                            while (keyword.HasMultiValues)
                            {
                                keyword = keyword.GetSubKeywordFromEnd(keyword.Count - 1);
                                keywordVM = GetOrAddKeyword(keywordVM, keywordVM.Children, keyword, filterSource);
                            }
                        }
                    }
                }
            }

            // The order matters. The retrieving flag is cleared first because InitCheckedKeywords
            // requires it to be false. SetFlatFilters runs next so the flat list covers the new
            // tree before the checks are applied.
            SetIsRetrievingData(false);

            SetFlatFilters();

            InitCheckedKeywords();

            RaisePropertyChanged("HasFilters");
        }

        /// <summary>
        /// Reports the exception if one was given, unfreezes, and empties both the tree and the
        /// flat list. Raising HasFilters lets bindings see the empty state.
        /// </summary>
        private void OnFilterListRetrieveError(Exception e)
        {
            if (e != null)
            {
                SystemUIHandler.ReportException(e);
            }

            SetIsRetrievingData(false);

            Filters.Clear();
            FlatFilters.Clear();

            RaisePropertyChanged("HasFilters");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A checked node adds one item to the filter matching its FilterSource and is not
        /// descended into. An unchecked node passes the search on to its children.
        /// </summary>
        private void AddCheckedKeyword(IKeywordNormalViewModel keyword)
        {
            if (keyword.IsChecked)
            {
                KeywordFilterItem keywordFilterItem = new KeywordFilterItem(keyword.Keyword);

                // this is a new keyword, add to keyword filter list
                if (keyword.FilterSource.Equals(FilterSourceEnum.SegmentKeyword))
                {
                    m_segmentKeywordFilter.KeywordFilterItemList.Add(keywordFilterItem);
                }
                else
                {
                    m_documentKeywordFilter.KeywordFilterItemList.Add(keywordFilterItem);
                }
            }
            else
            {
                // For group, check if children are checked. For normal keyword, normally no children                
                if (keyword.HasChildren)
                {
                    foreach (IKeywordNormalViewModel childKeyword in keyword.Children)
                    {
                        AddCheckedKeyword(childKeyword);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Data members

        private IFilterListDataRetriever m_filterListDataRetriever;
        /// <summary>
        /// Set by FiltersModified, NavigationPath, DocumentIsTarget and LocationContext changes,
        /// and cleared only in RetrieveFilters.
        /// </summary>
        private bool m_filterNeedToBeRetrieved;
        private bool m_isActivated;

        /// <summary>
        /// Guards OnFiltersPropertyChanged against re-entry while it changes checks itself.
        /// </summary>
        private bool m_isOnPropertyChanging;

        /// <summary>
        /// Working copies of the context's keyword filters, one per source. Filter rebuilds them
        /// from the tree and InitKeywordFilters rebuilds them from the context.
        /// </summary>
        private KeywordFilter m_documentKeywordFilter;
        private KeywordFilter m_segmentKeywordFilter;
        /// <summary>
        /// These two flags suppress the checkbox handler and Filter while UncheckAll or
        /// InitCheckedKeywords runs.
        /// </summary>
        private bool m_isUncheckingAll;
        private bool m_isInitingCheckedKeywords;

        #endregion
    }

    #endregion
}

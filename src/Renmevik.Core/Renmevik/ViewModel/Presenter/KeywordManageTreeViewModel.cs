using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter.Resources;
using KeywordManager = Renmevik.Model.Session.KeywordManager;


namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Keyword tree-view model.
    /// </summary>
    public class KeywordManageTreeViewModel : FilterTreeViewModelBase, IKeywordManageTreeViewModel
    {
        #region Member variables

        /// <summary>
        /// Flag whether to assign one keyword per item only.
        /// </summary>
        private bool m_isAssignOnly = false;

        /// <summary>
        /// Filter edit set.
        /// </summary>
        private FilterEditSetEnum m_filterEditSet = FilterEditSetEnum.OrganizerSet;




        /// <summary>
        /// Keyword manager holder.
        /// </summary>
        private IKeywordManagerHolder m_keywordManagerHolder = null;

        /// <summary>
        /// Keyword manager type.
        /// </summary>
        private KeywordManagerType m_keywordManagerType;

        /// <summary>
        /// Keyword manager.
        /// </summary>
        private KeywordManager m_keywordManager = null;


        

        /// <summary>
        /// Data updater instance.
        /// </summary>
        private IPresenterItemMatchListDataUpdater m_presenterItemMatchListDataUpdater = null;



        /// <summary>
        /// Flag whether keyword manager has been retrieved.
        /// </summary>
        private bool m_keywordManagerRetrieved = false;

        /// <summary>
        /// Flag whether keyword manager has been updated.
        /// </summary>
        private bool m_keywordManagerUpdated = false;


        /// <summary>
        /// Is current keyword tree-viewmodel activated?
        /// </summary>
        private bool m_isActivated = false;



        /// <summary>
        /// Flag whether a Filter property is changing.
        /// </summary>
        private bool m_isOnPropertyChanging = false;

        /// <summary>
        /// Keyword filter managed by this viewmodel.
        /// </summary>
        private KeywordFilter m_keywordFilter;



        /// <summary>
        /// Flag whether the keyword tree is being built.
        /// </summary>
        private bool m_isBuildingKeywordTree = false;

        /// <summary>
        /// Flag whether to uncheck all keywords.
        /// </summary>
        private bool m_isUncheckingAll = false;

        /// <summary>
        /// Flag whether to init checked keywords.
        /// </summary>
        private bool m_isInitingCheckedKeywords = false;

        #endregion

        #region Constructor and initialisation methods

        /// <summary>
        /// Default constructor.
        /// </summary>
        public KeywordManageTreeViewModel()
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the filter edit set.
        /// </summary>
        public FilterEditSetEnum FilterEditSet
        {
            get { return m_filterEditSet; }
        }

        /// <summary>
        /// Gets flag whether keyword manager type is document.
        /// </summary>
        public bool IsKeywordManagerTypeDocument
        {
            get { return m_keywordManagerType == KeywordManagerType.Document; }
        }

        /// <summary>
        /// Gets or sets the flag whether to assign single keyword to each item only.
        /// </summary>
        public bool IsAssignOnly
        {
            get { return m_isAssignOnly; }
            set
            {
                m_isAssignOnly = value;

                RaisePropertyChanged("IsAssignOnly");
            }
        }

        /// <summary>
        /// IKeywordManagerTreeViewModel interface implementation:
        /// Initialises the viewmodel with given data.
        /// </summary>
        /// <param name="filterEditSet"></param>
        /// <param name="presenterContext"></param>
        /// <param name="keywordManagerHolder"></param>
        /// <param name="keywordManagerType"></param>
        /// <param name="dataUpdaterFactory"></param>
        public void Init(FilterEditSetEnum filterEditSet, 
                         IPresenterContext presenterContext, 
                         IKeywordManagerHolder keywordManagerHolder, 
                         KeywordManagerType keywordManagerType,  
                         IDataUpdaterFactory dataUpdaterFactory)
        {
            // Init filterEditSet.
            m_filterEditSet = filterEditSet;

            // Init presenter context.
            InitPresenterContext(presenterContext);

            // Init keyword manager holder.
            InitKeywordManagerHolder(keywordManagerHolder, keywordManagerType);

            // Init data updater.
            InitDataUpdater(dataUpdaterFactory);
        }

        /// <summary>
        /// Gather checked items in the treeview and update filter context.
        /// </summary>
        public void Filter()
        {
            // Filters only when active and unfrozen, and never while the tree is being re-checked
            // from the session filter or cleared. Otherwise the half-built tree state would be
            // pushed back into the session filter context and overwrite it.
            if (IsActivated && !IsFrozen && !m_isInitingCheckedKeywords && !m_isUncheckingAll && HasFilters)
            {
                // Rebuilds m_keywordFilter from the current check marks before a copy of it is
                // handed to the filter context.
                GetKeywordFilterFromTreeView();

                // Replace current filter in session filter context
                KeywordFilter keywordFilter = new KeywordFilter(m_keywordFilter.KeywordFilterItemList, m_keywordFilter.FilterSource);
                // Passes a new KeywordFilter rather than m_keywordFilter itself, so later edits to
                // this viewmodel's list are not made on the instance held by the filter context.
                PresenterContext.SearchContext.FilterContext.ReplaceAllKeywordFilter(keywordFilter);
            }
        }

        /// <summary>
        /// Flag whether viewmodel can refresh.
        /// </summary>
        public bool CanRefresh
        {
            get
            {
                // A refresh is refused while a retrieve or update is pending, so a second request
                // is not started on top of the first.
                return (IsActivated && !IsRetrievingData && !IsUpdatingData);
            }
        }

        /// <summary>
        /// Refresh viewmodel.
        /// </summary>
        public void Refresh()
        {
            if (CanRefresh)
            {
                RetrieveKeywordManager();
            }
        }


        /// <summary>
        /// Flag whether current keyword tree-viewmodel is activated.
        /// </summary>
        public bool IsActivated
        {
            get { return m_isActivated; }
        }

        /// <summary>
        /// Activate/Deactivate the viewmodel.
        /// </summary>
        /// <param name="isActive">True to activate, False to deactivate.</param>
        public void Activate(bool isActive)
        {
            // Activate
            m_isActivated = isActive;

            // Activation runs GetKeywordManager first and InitCheckedKeywords second. When
            // deactivating, both return at once because they test IsActivated.
            GetKeywordManager();

            InitCheckedKeywords();
        }
        #endregion

        #region Protected methods used by derived classes.

        /// <summary>
        /// FilterTreeViewModelBase abstract method implementation:
        /// Handles a property change of a filter.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">PropertyChangedEventArgs.</param>
        protected override void OnFiltersPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsChecked and IsCheckedNot changes run the check logic. TotalItemCount changes
            // are pushed into the keyword manager further down.
            if (BindableObject.IsProperty(sender, e, "IsChecked") || BindableObject.IsProperty(sender, e, "IsCheckedNot"))
            {
                // Make sure not to Filter within a Filter.
                // Also, make sure not to Filter within an IsCheckedNot changing process of another object.
                // Requirement: PolEx-1025
                // IsCheckedNot must be unique among checked/not checked keywords.
                if ((!m_isOnPropertyChanging) && (!m_isUncheckingAll) && (!m_isInitingCheckedKeywords))
                {
                    // The rest of this block sets IsChecked and IsCheckedNot on other filters, and
                    // each of those sets raises this handler again. The flag makes those nested
                    // calls return without doing anything, so Filter runs once for the user's
                    // change.
                    m_isOnPropertyChanging = true;

                    // A sender that is not a keyword viewmodel skips the tree changes, but Filter
                    // still runs below.
                    IKeywordManageViewModel modifiedKeyword = sender as IKeywordManageViewModel;
                    if (modifiedKeyword != null)
                    {
                        // Select modified keyword.
                        modifiedKeyword.IsSelected = true;

                        if (BindableObject.IsProperty(sender, e, "IsChecked"))
                        {
                            // Without Ctrl a click is single-select: every check is cleared and
                            // only the clicked keyword (with its children) is checked again. The
                            // prior state is read before UncheckAll clears it.
                            if (!IsCtrlKeyPressed)
                            {
                                // Check if other filters are checked.
                                bool isOtherFiltersChecked = (modifiedKeyword.IsChecked || IsOtherFiltersChecked(modifiedKeyword, Filters));

                                // Uncheck all filters.
                                FlatFilters.UncheckAll();

                                // Uncheck all not all keywords.
                                UncheckNotAllKeywords();


                                // Check modified filter if other filters are checked.
                                if (isOtherFiltersChecked)
                                {
                                    // Reached when the keyword was checked, or when it was
                                    // unchecked while other filters were still checked. In both
                                    // cases the click leaves just this keyword checked. Unchecking
                                    // the only checked keyword leaves nothing checked.
                                    CheckFilterAndChildren(modifiedKeyword);
                                }
                            }
                            else if (modifiedKeyword.IsChecked)
                            {
                                // Uncheck modified filter if IsCheckedNot was also checked.
                                modifiedKeyword.IsCheckedNot = false;

                                // Uncheck ancestors if IsCheckedNot.
                                UncheckNotKeywordAncestors(modifiedKeyword);

                                // Uncheck children if IsCheckedNot.
                                UncheckNotKeywordChildren(modifiedKeyword);


                                // Check modified filter.
                                CheckFilterAndChildren(modifiedKeyword);
                            }
                            else
                            {
                                // Uncheck modified filter and its children.
                                UncheckFilterAndChildren(modifiedKeyword);

                                // Uncheck ancestors.
                                UncheckFilterAncestors(modifiedKeyword);

                                // Uncheck ShowHasCheckedChildren for parents.
                                // Requirement: PolEx-1153, show filter inverted color bg indicates "Contain keywords".
                                UnsetShowHasCheckedChildrenFilterAndAncestors(modifiedKeyword);
                            }
                        }
                        else if (BindableObject.IsProperty(sender, e, "IsCheckedNot"))
                        {
                            // Without Ctrl, an exclusion is kept unique, so every other check is
                            // cleared first. If this was the only check and was just cleared,
                            // nothing is changed.
                            if (!IsCtrlKeyPressed)
                            {
                                // Uncheck all other filters.
                                if (modifiedKeyword.IsCheckedNot || IsOtherFiltersChecked(modifiedKeyword, Filters))
                                {
                                    // Uncheck all filters.
                                    FlatFilters.UncheckAll();

                                    // Uncheck all not all keywords.
                                    UncheckNotAllKeywords();

                                    // Set again because FlatFilters.UncheckAll and
                                    // UncheckNotAllKeywords have just cleared it on this keyword
                                    // too. The reentrancy flag stops this set from running the
                                    // handler again.
                                    modifiedKeyword.IsCheckedNot = true;
                                }
                            }
                            else if (modifiedKeyword.IsCheckedNot)
                            {
                                // Uncheck modified filter and its children.
                                UncheckFilterAndChildren(modifiedKeyword);

                                // Uncheck ancestors.
                                UncheckFilterAncestors(modifiedKeyword);

                                // Uncheck ShowHasCheckedChildren parents.
                                // Requirement: PolEx-1153, show filter inverted color bg indicates "Contain keywords".
                                UnsetShowHasCheckedChildrenFilterAndAncestors(modifiedKeyword);


                                // Uncheck IsCheckedNot for parents.
                                UncheckNotKeywordAncestors(modifiedKeyword);
                                
                                // Uncheck children if IsCheckedNot.
                                UncheckNotKeywordChildren(modifiedKeyword);
                            }
                        }

                        // Set ShowHasCheckedChildren on Full list for unchecked filters.
                        FlatFilters.SetShowHasCheckedChildrenOnFullList();
                    }

                    // Filter.
                    Filter();

                    // Finished.
                    m_isOnPropertyChanging = false;
                }
            }
            else if (BindableObject.IsProperty(sender, e, "TotalItemCount"))
            {
                // Update keyword manager when filter TotalItemCount changed.
                // Update keyword manager with new counts if not building keyword tree, otherwise new count could be wrong because
                // a count differently, when we got keyword manager, could be set to each filter when building keyword tree.
                if (!m_isBuildingKeywordTree)
                {
                    // TotalItemCount changes made while the tree is built are skipped by the flag
                    // above. Counts copied from the manager are not written back to it.
                    IKeywordManageViewModel keyword = sender as IKeywordManageViewModel;
                    if (keyword != null)
                    {
                        int newCount = keyword.TotalItemCount;


                        // No keyword.
                        if (keyword.FilterType.Equals(FilterTypeEnum.NoKeyword))
                        {
                            // Update parent count.
                            keyword = (IKeywordManageViewModel)keyword.Parent;
                        }
                        
                        
                        // A "No keyword" entry has no keyword of its own, so its count is stored
                        // under the parent's keyword. A root "No keyword" entry has no parent, so
                        // no count is stored for it.
                        if (keyword != null)
                        {
                            m_keywordManager.SetCount(keyword.Keyword, newCount);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Filter source flag.
        /// </summary>
        private IFilter.FilterSourceFlags FilterSourceFlag
        {
            get
            {
                // Any manager type other than Segment maps to the document source, the same
                // default used by the switches below.
                if (m_keywordManagerType.Equals(Renmevik.Model.Session.KeywordManagerType.Segment))
                {
                    return IFilter.FilterSourceFlags.SegmentKeyword;
                }
                else // Document keyword.
                {
                    return IFilter.FilterSourceFlags.DocumentKeyword;
                }
            }
        }

        /// <summary>
        /// Filter source.
        /// </summary>
        private FilterSourceEnum FilterSource
        {
            get
            {
                if (m_keywordManagerType.Equals(Renmevik.Model.Session.KeywordManagerType.Segment))
                {
                    return FilterSourceEnum.SegmentKeyword;
                }
                else // Document keyword.
                {
                    return FilterSourceEnum.DocumentKeyword;
                }
            }
        }

        /// <summary>
        /// Keyword filter defined.
        /// </summary>
        private bool IsKeywordFilterDefined
        {
            // True only when at least one item is in the list. An empty or null list means no
            // keyword filter is set.
            get { return ((m_keywordFilter != null) && (m_keywordFilter.KeywordFilterItemList != null) && (m_keywordFilter.KeywordFilterItemList.Count > 0)); }
        }

        /// <summary>
        /// Initialises presenter context.
        /// </summary>
        private void InitPresenterContext(IPresenterContext presenterContext)
        {
            // Validate params.
            Guard.ArgumentNull("presenterContext", presenterContext);


            // Init presenter context.
            PresenterContext = presenterContext;


            // Add handler.
            PresenterContext.SearchContext.FilterContext.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnFilterContextPropertyChanged);
        }

        /// <summary>
        /// Initialises keyword manager holder.
        /// </summary>
        private void InitKeywordManagerHolder(IKeywordManagerHolder keywordManagerHolder, KeywordManagerType keywordManagerType)
        {
            //Validate params.
            Guard.ArgumentNull("keywordManagerHolder", keywordManagerHolder);

            // Init holder.
            m_keywordManagerHolder = keywordManagerHolder;

            // Init type.
            m_keywordManagerType = keywordManagerType;


            // Notify keyword manager type changed.
            RaisePropertyChanged("IsKeywordManagerTypeDocument");


            // Create filter.
            m_keywordFilter = new KeywordFilter(FilterSourceFlag);


            // Add handler.
            switch (m_keywordManagerType)
            {
                // Event handlers are subscribed for one manager type only, so events for the other
                // type never reach this viewmodel. Unknown types fall back to Document.
                case Renmevik.Model.Session.KeywordManagerType.Document:
                    InitDocumentKeywordManagerHolder();
                    break;

                case Renmevik.Model.Session.KeywordManagerType.Segment:
                    InitSegmentKeywordManagerHolder();
                    break;

                default:
                    InitDocumentKeywordManagerHolder();
                    break;
            }
        }

        /// <summary>
        /// Initialises document keyword manager holder.
        /// </summary>
        private void InitDocumentKeywordManagerHolder()
        {
            if (m_keywordManagerHolder == null)
            {
                // Thrown when this runs before InitKeywordManagerHolder has stored the holder.
                throw new MemberNullException("m_keywordManagerHolder");
            }

            // Add handler.
            m_keywordManagerHolder.DocumentKeywordManagerRetrieved += new KeywordManagerRetrievedHandler(OnKeywordManagerRetrieved);
            m_keywordManagerHolder.DocumentKeywordManagerRetrieveError += new DataAccessorErrorHandler(OnKeywordManagerRetrieveError);
            m_keywordManagerHolder.DocumentKeywordManagerUpdated += new KeywordManagerUpdatedHandler(OnKeywordManagerUpdated);
        }

        /// <summary>
        /// Initialises segment keyword manager holder.
        /// </summary>
        private void InitSegmentKeywordManagerHolder()
        {
            if (m_keywordManagerHolder == null)
            {
                throw new MemberNullException("m_keywordManagerHolder");
            }

            // Add handler.
            m_keywordManagerHolder.SegmentKeywordManagerRetrieved += new KeywordManagerRetrievedHandler(OnKeywordManagerRetrieved);
            m_keywordManagerHolder.SegmentKeywordManagerRetrieveError += new DataAccessorErrorHandler(OnKeywordManagerRetrieveError);
            m_keywordManagerHolder.SegmentKeywordManagerUpdated += new KeywordManagerUpdatedHandler(OnKeywordManagerUpdated);
        }

        /// <summary>
        /// Initialises the keyword manager.
        /// </summary>
        private void InitKeywordManager()
        {
            switch (m_keywordManagerType)
            {
                case Renmevik.Model.Session.KeywordManagerType.Document:
                    InitDocumentKeywordManager();
                    break;

                case Renmevik.Model.Session.KeywordManagerType.Segment:
                    InitSegmentKeywordManager();
                    break;

                default:
                    InitDocumentKeywordManager();
                    break;
            }
        }

        /// <summary>
        /// Initialises the document keyword manager.
        /// </summary>
        private void InitDocumentKeywordManager()
        {
            if (m_keywordManagerHolder == null)
            {
                throw new MemberNullException("m_keywordManagerHolder");
            }


            // Init to null to force get new keyword manager.
            m_keywordManager = null;

            // The manager is only taken when the holder reports that it has one. Otherwise
            // m_keywordManager stays null and GetKeywordManager falls into the retrieving state.
            if (m_keywordManagerHolder.GetDocumentKeywordManager())
            {
                m_keywordManager = m_keywordManagerHolder.DocumentKeywordManager;
            }
        }

        /// <summary>
        /// Initialises the segment keyword manager.
        /// </summary>
        private void InitSegmentKeywordManager()
        {
            if (m_keywordManagerHolder == null)
            {
                throw new MemberNullException("m_keywordManagerHolder");
            }


            // Init to null to force get new keyword manager.
            m_keywordManager = null;

            if (m_keywordManagerHolder.GetSegmentKeywordManager())
            {
                m_keywordManager = m_keywordManagerHolder.SegmentKeywordManager;
            }
        }

        /// <summary>
        /// Initializes the data updater.
        /// </summary>
        /// <param name="dataUpdaterFactory">IDataUpdaterFactory parameter.</param>
        private void InitDataUpdater(IDataUpdaterFactory dataUpdaterFactory)
        {
            // Validate param.
            Guard.ArgumentNull("dataUpdaterFactory", dataUpdaterFactory);


            // The updater is passed to every KeywordManageViewModel created in GetOrAddKeyword.
            // Until this method has run it is null.
            m_presenterItemMatchListDataUpdater = dataUpdaterFactory.CreatePresenterItemMatchListDataUpdater();
        }


        /// <summary>
        /// Inits checked keywords.
        /// </summary>
        private void InitCheckedKeywords()
        {
            // Skipped while a retrieve is pending, because the tree would be rebuilt afterwards
            // anyway and the checks would be lost.
            if (IsActivated && !IsRetrievingData)
            {
                // Raising this flag stops the IsChecked and IsCheckedNot changes below from
                // running the check logic or pushing a filter back to the session.
                m_isInitingCheckedKeywords = true;

                // Init keyword filter.
                InitKeywordFilter();


                // Apply keyword filter to tree view.
                ApplyKeywordFilterInTreeView();


                // Set ShowHasCheckedChildren on Full list for unchecked filters.
                FlatFilters.SetShowHasCheckedChildrenOnFullList();

                // Cleared without try/finally. If an exception is thrown above, the flag stays set
                // and Filter keeps returning without doing anything.
                m_isInitingCheckedKeywords = false;
            }
        }

        /// <summary>
        /// Inits keyword filter.
        /// </summary>
        private void InitKeywordFilter()
        {
            if (m_keywordFilter == null)
            {
                throw new MemberNullException("m_keywordFilter");
            }
            if (PresenterContext == null)
            {
                throw new MemberNullException("PresenterContext");
            }


            // Clear keyword filter.
            m_keywordFilter.KeywordFilterItemList.Clear();
            // Cloned items are copied in, so edits to this list do not change the session's own
            // filter. With no filter for this source the list simply stays empty.
            if (PresenterContext.SearchContext.FilterContext.HasKeywordFilterSource(FilterSourceFlag))
            {
                m_keywordFilter.KeywordFilterItemList.AddRange(PresenterContext.SearchContext.FilterContext.GetKeywordFilter(FilterSourceFlag).GetClonedKeywordFilterItemList());
            }
        }

        /// <summary>
        /// Gets keyword filter from treeview.
        /// </summary>
        private void GetKeywordFilterFromTreeView()
        {
            // If no keyword manager for current tree root node, simply return;
            if (!HasFilters)
            {
                // The list is left as it was, because with no filters there is nothing to read the
                // check marks from.
                return;
            }


            // Clear keyword filter.
            m_keywordFilter.KeywordFilterItemList.Clear();

            // Add used checked keyword to keyword filter list.
            foreach (IKeywordManageViewModel keyword in Filters)
            {
                // Only root filters are visited here. AddCheckedKeyword goes down into children
                // only when the parent is neither checked nor excluded.
                AddCheckedKeyword(keyword);
            }
        }

        /// <summary>
        /// Applies keyword filter in tree view.
        /// </summary>
        private void ApplyKeywordFilterInTreeView()
        {
            // If no keyword manager for current tree root node, simply return;
            if (!HasFilters)
            {
                // Without a tree the stored filter is left unapplied. BuildKeywordTree calls
                // InitCheckedKeywords again once the tree exists.
                return;
            }


            // Uncheck all checked filters.
            UncheckAll();

            // Check used checked filters.
            foreach (KeywordFilterItem keywordFilterItem in m_keywordFilter.KeywordFilterItemList)
            {


                // Builds the path of the filter's tree node, so that "No keyword" entries can be
                // matched by the added no-keyword name.
                Keyword keyword = GetKeyword(keywordFilterItem);

                // Iterate through flatfilters to check used checked filter.
                foreach (IKeywordManageViewModel filter in FlatFilters)
                {
                    // All keywords are unique, so compare with using Keyword.CompareTo.
                    if (filter.Keyword.CompareTo(keyword) == 0)
                    {
                        // An excluded keyword marks only itself, while an included one also checks
                        // all its children, which mirrors AddCheckedKeyword.
                        if (keywordFilterItem.Predicate.Equals(KeywordFilterItem.PredicateEnum.DoesNotContains))
                        {
                            filter.IsCheckedNot = true;
                            // Each keyword matches at most one node, so the search stops at the
                            // first match.
                            break;
                        }
                        else
                        {
                            CheckFilterAndChildren(filter);
                            break;
                        }



                    }
                }
            }
        }

        /// <summary>
        /// Gets keyword from keyword filter item.
        /// </summary>
        /// <param name="keywordFilterItem"></param>
        /// <returns></returns>
        private Keyword GetKeyword(KeywordFilterItem keywordFilterItem)
        {
            // Turns a filter item into the keyword path of its tree node. For example,
            // PartUnassigned on A/B gives A/B/<no keyword name>, and Unassigned gives just <no
            // keyword name>.
            Keyword keyword = new Keyword();
            switch (keywordFilterItem.Predicate)
            {
                // Keyword.
                case KeywordFilterItem.PredicateEnum.Contains:
                    keywordFilterItem.Keyword.DeepCopyTo(keyword);
                    break;

                // Keyword not.
                case KeywordFilterItem.PredicateEnum.DoesNotContains:
                    keywordFilterItem.Keyword.DeepCopyTo(keyword);
                    break;

                // Keyword and no keyword.
                case KeywordFilterItem.PredicateEnum.PartUnassigned:
                    keywordFilterItem.Keyword.DeepCopyTo(keyword);
                    keyword.Add(GetNoKeywordName());
                    break;

                // No keyword.
                case KeywordFilterItem.PredicateEnum.Unassigned:
                    keyword.Add(GetNoKeywordName());
                    break;

                default:
                    // With an unknown predicate the result is null.
                    return null;
            }

            return keyword;
        }

        /// <summary>
        /// Uncheck all checked filters.
        /// </summary>
        private void UncheckAll()
        {
            // If no keyword manager for current tree root node, simply return;
            if (!HasFilters)
            {
                return;
            }
            

            // Suppresses the check logic in OnFiltersPropertyChanged and blocks Filter while every
            // node is cleared.
            m_isUncheckingAll = true;

            foreach (IKeywordManageViewModel filter in FlatFilters)
            {
                if (filter.IsChecked)
                {
                    // Uncheck IsChecked if it was checked.
                    filter.IsChecked = false;
                }
                if (filter.IsCheckedNot)
                {
                    // Uncheck IsCheckedNot if it was checked.
                    filter.IsCheckedNot = false;
                }

                // Reset show has checked children.
                filter.ShowHasCheckedChildren = false;
            }

            m_isUncheckingAll = false;
        }


        /// <summary>
        /// Gets KeywordManager.
        /// </summary>
        private void GetKeywordManager()
        {
            if (m_isActivated)
            {
                // The manager is fetched again when none is held yet, or when a retrieve or update
                // event has arrived since it was last used.
                if ((m_keywordManager == null) || m_keywordManagerRetrieved || m_keywordManagerUpdated)
                {
                    // Init keyword manager.
                    InitKeywordManager();


                    // Try to get keyword manager from keyword manager holder.
                    if (m_keywordManager == null)
                    {
                        // Set refreshed mode to true when having to retrieve keyword manager.
                        SetIsRetrievingData(true);

                        // The tree is not built without a manager. OnKeywordManagerRetrieved calls
                        // back into this method once the holder has retrieved it.
                        return;
                    }
                    else
                    {
                        // getting keyword manager
                        if (m_keywordManagerRetrieved && !IsRetrievingData)
                        {
                            // Set refreshed mode to true when having to retrieve keyword manager.
                            SetIsRetrievingData(true);
                        }

                        // updating keyword manager
                        else if (m_keywordManagerUpdated && !IsUpdatingData)
                        {
                            // Set refreshed mode to true when updating keyword manager.
                            SetIsUpdatingData(true);
                        }
                    }
                    // Add a time delay to anticipate late DC loading.
                    // PVR-640 - PowerLogger broken after upgrading session: DC might not been loaded when switching to PL.
                    BindableObject.Dispatcher.TimedInvoke(200L, 
                                                          new Action(delegate
                                                          {
                                                              // Build keyword tree.
                                                              BuildKeywordTree();
                                                          }));
                }
            }
        }

        /// <summary>
        /// Builds keyword tree.
        /// </summary>
        private void BuildKeywordTree()
        {
            // Plan to build keyword tree.
            m_isBuildingKeywordTree = true;


            // Init keyword tree.
            InitKeywordTree();


            // Check if current pending mode is getting keyword manager.
            if (m_keywordManagerRetrieved)
            {
                // The retrieved flag is cleared before SetIsRetrievingData, because that setter
                // does nothing while an update is flagged or pending.
                SetDataRetrieved(false);
                SetIsRetrievingData(false);
            }

            // Check if current pending mode is updating keyword manager.
            if (m_keywordManagerUpdated)
            {
                // The updated flag is cleared first so that SetIsUpdatingData(false) below is
                // allowed to run.
                SetDataUpdated(false);

                // Refresh filter.
                RefreshFilterIfModified();

                // Refresh pending state.
                SetIsUpdatingData(false);
            }


            // Do not need to do following if do not Filter for current DC!
            if (!m_isAssignOnly)
            {
                // Finalize total item count.
                FinalizeTotalItemCount();


                // Init checked keywords.
                InitCheckedKeywords();
            }


            // Tree built!
            m_isBuildingKeywordTree = false;


            // Notify a repaint is needed.
            RaisePropertyChanged("HasFilters");
        }


        /// <summary>
        /// Retrieves keyword manager.
        /// </summary>
        private void RetrieveKeywordManager()
        {
            // Thrown when Init has not run yet.
            if (m_keywordManagerHolder == null)
            {
                throw new MemberNullException("m_keywordManagerHolder");
            }


            // Nothing is requested while inactive. Activate fetches the manager when the view
            // comes back.
            if (m_isActivated)
            {
                // Set refreshed mode to true when having to retrieve keyword manager.
                SetIsRetrievingData(true);


                // Retrieve keyword manager.
                switch (m_keywordManagerType)
                {
                    case Renmevik.Model.Session.KeywordManagerType.Document:
                        m_keywordManagerHolder.RetrieveDocumentKeywordManager();
                        break;

                    case Renmevik.Model.Session.KeywordManagerType.Segment:
                        m_keywordManagerHolder.RetrieveSegmentKeywordManager();
                        break;


                    default:
                        m_keywordManagerHolder.RetrieveDocumentKeywordManager();
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Sets the isRetrievingData, raise corresponding propertychanged events.
        /// </summary>
        /// <param name="isRetrievingData">The isRetrievingData to set.</param>
        private void SetIsRetrievingData(bool isRetrievingData)
        {
            // Retrieving and updating never overlap. While an update is flagged or pending, a
            // request to change the retrieving state is ignored.
            if (!m_keywordManagerUpdated && !IsUpdatingData)
            {
                SetIsRetrievingData(isRetrievingData, FreezeContext.LoadData);
                RaisePropertyChanged("CanRefresh");
            }
        }

        /// <summary>
        /// Sets the IsUpdatingData.
        /// </summary>
        /// <param name="isUpdatingData">The isUpdatingData to set.</param>
        private void SetIsUpdatingData(bool isUpdatingData)
        {
            // The same rule as for retrieving, the other way round: the updating state cannot
            // change while a retrieve is flagged or pending.
            if (!m_keywordManagerRetrieved && !IsRetrievingData)
            {
                SetIsUpdatingData(isUpdatingData, FreezeContext.UpdateData);
                RaisePropertyChanged("CanRefresh");
            }
        }

        /// <summary>
        /// Sets data retrieved flag.
        /// </summary>
        /// <param name="isDataRetrieved">Is flag retrieved.</param>
        private void SetDataRetrieved(bool isDataRetrieved)
        {
            // The retrieved flag is only raised when no update is flagged or pending. A false
            // argument always clears it.
            if (isDataRetrieved && !m_keywordManagerUpdated && !IsUpdatingData)
            {
                m_keywordManagerRetrieved = true;

            }
            else
            {
                m_keywordManagerRetrieved = false;
            }
        }

        /// <summary>
        /// Sets flag data updated.
        /// </summary>
        /// <param name="isDataUpdated">Is flag data updated</param>
        private void SetDataUpdated(bool isDataUpdated)
        {
            // The updated flag is only raised when no retrieve is flagged or pending. A false
            // argument always clears it.
            if (isDataUpdated && !m_keywordManagerRetrieved && !IsRetrievingData)
            {
                m_keywordManagerUpdated = true;
            }
            else
            {
                m_keywordManagerUpdated = false;
            }
        }

        /// <summary>
        /// Initializes keyword tree.
        /// </summary>
        private void InitKeywordTree()
        {
            if (m_keywordManager == null)
            {
                // Thrown when the tree is built before a keyword manager has been obtained.
                throw new MemberNullException("m_keywordManager");
            }


            // Clear current viewmodels.
            Filters.Clear();

            // Init all checked filters.
            foreach (KeywordManagerItem keywordManagerItem in m_keywordManager)
            {
                // Create a keyword for each item.
                Keyword keyword = keywordManagerItem.ToBaseKeyword();

                // Null and empty keywords make no node.
                if (keyword != null && !keyword.IsEmpty)
                {
                    // A single-value keyword becomes a root node. A multi-value keyword becomes a
                    // chain, for example A/B/C gives root A, child B and grandchild C.
                    if (!keyword.HasMultiValues)
                    {
                        // The returned node is not used, because a single-value keyword has no
                        // children to attach.
                        GetOrAddKeyword(null, Filters, keyword, keywordManagerItem);
                    }
                    else
                    {
                        // Keyword with multi-values

                        // 1st value, root.
                        IKeywordManageViewModel parentKeywordVM = GetOrAddKeyword(null, Filters, keyword.GetHeadSubKeyword(1), keywordManagerItem);

                        // 2nd value to last, child of the previous parent. 

                        while (keyword.HasMultiValues)
                        {
                            // Drops the head value. For example, A/B/C (Count 3) becomes B/C on
                            // the first pass, which adds B under A, and C on the second pass,
                            // which adds C under B. The loop stops once one value is left.
                            keyword = keyword.GetSubKeywordFromEnd(keyword.Count - 1);
                            // Existing nodes are reused by name, so keywords that share a prefix
                            // share a branch.
                            parentKeywordVM = GetOrAddKeyword(parentKeywordVM, parentKeywordVM.Children, keyword, keywordManagerItem);
                        }
                    }
                }

            }


            // Init flat filters.
            SetFlatFilters();
        }

        /// <summary>
        /// Gets or add a keyword item into keywordVM list.
        /// </summary>
        /// <param name="parentKeywordVM">Paramter parentKeywordVM.</param>
        /// <param name="keywordVMList">Parameter keywordVMList.</param>
        /// <param name="keyword">Parameter Keyword.</param>
        /// <param name="keywordItem">Parameter KeywordManagerItem.</param>
        /// <returns>IKeywordManageViewModel instance.</returns>
        private IKeywordManageViewModel GetOrAddKeyword(IKeywordManageViewModel parentKeywordVM, IFilterListViewModel keywordVMList, Keyword keyword,
                                                        KeywordManagerItem keywordItem)
        {
            if (keywordVMList == null)
            {
                // A missing list is replaced with a new one that is never attached to the tree, so
                // a node added to it is not kept.
                keywordVMList = new FilterListViewModel();
            }


            // Check if filter already exists.
            string filterName = GetFilterName(keyword);
            // Looked up by name, so nodes are unique among siblings and repeated keywords share
            // one node.
            IKeywordManageViewModel keywordVM = keywordVMList.GetFilter(filterName) as IKeywordManageViewModel;



            // Nodes that already exist keep their count and expand state. Only new nodes are set
            // up below.
            if (keywordVM == null)
            {
                // If no parent, then this is a root level filter, else this is a child filter to parent.
                if (parentKeywordVM == null)
                {
                    // If this is a root level then add "No keyword" filter and child filter of current root filter.
                    if (!m_isAssignOnly && (keywordVMList.Count <= 0))
                    {
                        // "No keyword" is added only to an empty list, which puts it first in
                        // every level.
                        keywordVMList.Add(new KeywordManageViewModel(PresenterContext, m_presenterItemMatchListDataUpdater, GetNoKeywordName(), FilterTypeEnum.NoKeyword, m_isAssignOnly, FilterSource));
                    }


                    // Create new viewmodel.
                    keywordVM = new KeywordManageViewModel(PresenterContext, m_presenterItemMatchListDataUpdater, filterName, FilterTypeEnum.Normal, m_isAssignOnly, FilterSource);
                    
                    // Add new viewmodel to list.
                    keywordVMList.AddUnique(keywordVM);
                }
                else
                {
                    // If this is a child level then add "No keyword" child filter and child filter of current parent filter.
                    if (!m_isAssignOnly && (keywordVMList.Count <= 0))
                    {
                        // The child "No keyword" node gets its count later, from its parent in
                        // FinalizeTotalItemCountForNoKeyword.
                        parentKeywordVM.AddChild(GetNoKeywordName(), FilterTypeEnum.NoKeyword);
                    }


                    // Create and add new viewmodel.
                    keywordVM = parentKeywordVM.AddChild(filterName, FilterTypeEnum.Normal);
                }

                // Levels start at 0, so a keyword with 3 values has its last level at 2. Only the
                // node for the keyword's last value takes DocumentCount, and its prefix nodes get
                // no count from this item.
                int lastKeywordLevel = keywordItem.GetLevelCount() - 1;
                if (keywordVM.Level == lastKeywordLevel)
                {
                    // Set last level count.
                    keywordVM.TotalItemCount = keywordItem.DocumentCount;
                }

                // Hide/Show filter.
                keywordVM.ExpandCollapse(ExpandCollapseAllFilterState == (int)ExpandCollapseAllFilterStateType.ExpandAll);
            }




            // The returned node becomes the parent for the next value in InitKeywordTree.
            return keywordVM;
        }

        /// <summary>
        /// Restores "no keyword" filter total item count.
        /// </summary>
        private void FinalizeTotalItemCount()
        {
            // Runs after the tree is built, so each "No keyword" node can take its parent's count.
            if (!HasFilters)
            {
                return;
            }


            // Iterate through root keywords.
            foreach (IKeywordManageViewModel keyword in Filters)
            {
                // Every root is walked. Root "No keyword" nodes have no parent and keep their
                // count.
                FinalizeTotalItemCountForNoKeyword(keyword);
            }
        }

        /// <summary>
        /// Refreshes filter if modified.
        /// </summary>
        public void RefreshFilterIfModified()
        {
            // Requires an existing keyword filter, so an update with nothing selected does not
            // push an empty filter to the session.
            if (IsActivated && !IsFrozen && !m_isInitingCheckedKeywords
                && !m_isUncheckingAll && HasFilters && IsKeywordFilterDefined)
            {
                // The filter is copied before GetKeywordFilterFromTreeView clears and refills the
                // same list. The comparison below depends on that copy.
                KeywordFilter originalKeywordFilter = new KeywordFilter(m_keywordFilter.KeywordFilterItemList, m_keywordFilter.FilterSource);

                // Gets current treeview filter.
                GetKeywordFilterFromTreeView();
                // The session filter is only replaced when the rebuilt tree no longer gives the
                // same filter, for example when a checked keyword was removed.
                if (!((IFilter)m_keywordFilter).Equals((IFilter)originalKeywordFilter))
                {
                    // Replace current filter in session filter context
                    KeywordFilter keywordFilter = new KeywordFilter(m_keywordFilter.KeywordFilterItemList, m_keywordFilter.FilterSource);
                    PresenterContext.SearchContext.FilterContext.ReplaceAllKeywordFilter(keywordFilter);
                }
            }
        }

        /// <summary>
        /// Gets the "no keyword" name.
        /// </summary>
        /// <returns>"No keyword" name.</returns>
        private string GetNoKeywordName()
        {
            // The localised string is used both as a node name and as the last value in
            // GetKeyword. Matching in ApplyKeywordFilterInTreeView depends on the two being the
            // same.
            return PresenterCommonViewModelStrings.IDS_TxtNoKeywordName;
        }

        /// <summary>
        /// Uncheck not all keywords.
        /// </summary>
        private void UncheckNotAllKeywords()
        {
            foreach (IKeywordManageViewModel filter in FlatFilters)
            {
                // Only exclusion marks are cleared, and normal checks are left as they are.
                if (filter.IsCheckedNot)
                {
                    filter.IsCheckedNot = false;
                }
            }
        }
        

        /// <summary>
        /// Handles filter context property changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFilterContextPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Brings the tree in line with a filter changed elsewhere. When no keyword filter for
            // this source remains, the local list is also cleared.
            if (BindableObject.IsProperty(sender, e, "FormattedFilter"))
            {
                if (PresenterContext.SearchContext.FilterContext.HasKeywordFilterSource(FilterSourceFlag))
                {
                    InitCheckedKeywords();
                }
                else
                {
                    // Clear keyword filter.
                    m_keywordFilter.KeywordFilterItemList.Clear();

                    // Clearing the checks does not push a filter back, because UncheckAll raises
                    // m_isUncheckingAll.
                    UncheckAll();
                }
            }
        }

        /// <summary>
        /// Handles KeywordManagerRetrieved event.
        /// </summary>
        private void OnKeywordManagerRetrieved()
        {
            // The flag is set before GetKeywordManager, so it fetches the manager again even
            // though one is already held.
            SetDataRetrieved(true);
            // Runs only when the viewmodel is active. Otherwise the flag stays set and Activate
            // picks it up.
            GetKeywordManager();
        }

        /// <summary>
        /// Handles KeywordManagerRetrieveError event.
        /// </summary>
        /// <param name="e"></param>
        private void OnKeywordManagerRetrieveError(System.Exception e)
        {
            // Report exception.
            if (e != null)
                SystemUIHandler.ReportException(e);

            // Reset state.
            SetIsRetrievingData(false);
        }

        /// <summary>
        /// Handles KeywordManagerUpdated event.
        /// </summary>
        private void OnKeywordManagerUpdated()
        {            
            // Ignored while a retrieve is flagged or pending. In that case no rebuild for this
            // update is marked.
            SetDataUpdated(true);


            // While inactive the flag stays set, and the tree is rebuilt on the next Activate.
            if (IsActivated)
            {
                // Keyword dependent item set, activated -> will retrieve keyword manager.
                GetKeywordManager();
            }

            // Notify filter modified.
            PresenterContext.FilterManager.NotifyFiltersModified();
        }

        /// <summary>
        /// Finalizes no keyword total item count.
        /// </summary>
        /// <param name="keyword"></param>
        private void FinalizeTotalItemCountForNoKeyword(IKeywordManageViewModel keyword)
        {
            // Set count to "No keyword" equal parent count.
            if (keyword.FilterType.Equals(FilterTypeEnum.NoKeyword) && keyword.HasParent)
            {
                // Only nested "No keyword" nodes take a count here. Their count is the parent's
                // count.
                if (keyword.Parent is IKeywordManageViewModel)
                {
                    IKeywordManageViewModel parent = keyword.Parent as IKeywordManageViewModel;

                    keyword.TotalItemCount = parent.TotalItemCount;
                }
            }

            // Init children.
            if (keyword.HasChildren)
            {
                // Depth-first, so parents keep their own counts and every "No keyword" node at
                // every depth is reached.
                foreach (IKeywordManageViewModel child in keyword.Children)
                {
                    FinalizeTotalItemCountForNoKeyword(child);
                }
            }
        }

        /// <summary>
        /// Check if other filters checked.
        /// </summary>
        /// <param name="modifiedKeyword">Parameter modifiedKeyword.</param>
        /// <param name="filters">Filters.</param>
        /// <returns>True if at least one filter is checked.</returns>
        private bool IsOtherFiltersChecked(IKeywordManageViewModel modifiedKeyword, IFilterListViewModel filters)
        {
            foreach (IKeywordManageViewModel filter in filters)
            {
                // Skips only the modified keyword itself. Its children are still searched.
                if (!filter.Equals(modifiedKeyword))
                {
                    // Both inclusions and exclusions count as checked, and the search stops at the
                    // first one found.
                    if (filter.IsChecked || filter.IsCheckedNot)
                    {
                        return true;
                    }
                    else if (filter.HasChildren)
                    {
                        // Goes down into a node only when it is not checked itself.
                        if (IsOtherFiltersChecked(modifiedKeyword, filter.Children))
                        {
                            return true;
                        }
                    }
                }
            }


            // No filter is checked!
            return false;
        }

        /// <summary>
        /// Checks filter and its children.
        /// </summary>
        /// <param name="filter"></param>
        private void CheckFilterAndChildren(IFilterViewModel filter)
        {
            filter.IsChecked = true;
            // Checking is recorded with FlatFilters for each node, including children checked in
            // the cascade. Unchecking is not recorded there.
            FlatFilters.AddCheckedModifiedFilter(filter);

            if (filter.HasChildren)
            {
                foreach (IFilterViewModel child in filter.Children)
                {
                    // Each child set runs the handler again, but the reentrancy or init flag makes
                    // it return without doing anything.
                    CheckFilterAndChildren(child);
                }
            }
        }

        /// <summary>
        /// Unchecks filter and its children.
        /// </summary>
        /// <param name="filter"></param>
        private void UncheckFilterAndChildren(IFilterViewModel filter)
        {
            // Unchecking a parent always unchecks the whole subtree below it.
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
        /// Uncheck parent if its child is unchecked.
        /// </summary>
        /// <param name="filter">Parent check state.</param>
        private void UncheckFilterAncestors(IFilterViewModel filter)
        {
            // Has parent level.
            if (filter.HasParent && filter.Parent.IsChecked)
            {
                // The walk up stops at the first ancestor that is not checked, since the ones
                // above it are not changed.
                filter.Parent.IsChecked = false;

                UncheckFilterAncestors(filter.Parent);
            }
        }

        /// <summary>
        /// Uncheck ShowHasCheckedChildren for filter and its ancestors.
        /// </summary>
        /// <param name="filter"></param>
        private void UnsetShowHasCheckedChildrenFilterAndAncestors(IFilterViewModel filter)
        {
            // This node is always cleared. The walk up stops at the first parent that is not
            // flagged.
            filter.ShowHasCheckedChildren = false;

            if (filter.HasParent && filter.Parent.ShowHasCheckedChildren)
            {
                UnsetShowHasCheckedChildrenFilterAndAncestors(filter.Parent);
            }
        }

        /// <summary>
        /// Uncheck IsCheckedNot for children.
        /// </summary>
        /// <param name="keyword"></param>
        private void UncheckNotKeywordChildren(IKeywordManageViewModel keyword)
        {
            // Has sub level.
            if (keyword.HasChildren)
            {
                foreach (IKeywordManageViewModel child in keyword.Children)
                {
                    // A node that is checked cannot have an excluded node below it, so exclusions
                    // are cleared at every depth.
                    child.IsCheckedNot = false;
                    UncheckNotKeywordChildren(child);
                }
            }
        }

        /// <summary>
        /// Uncheck IsCheckedNot for its ancestors.
        /// </summary>
        /// <param name="keyword">Parameter contains IsChecked & IsCheckedNot & HasChildren & Parent.</param>
        private void UncheckNotKeywordAncestors(IKeywordManageViewModel keyword)
        {
            // Has parent level.
            if (keyword.HasParent)
            {
                if (keyword.Parent is IKeywordManageViewModel)
                {
                    IKeywordManageViewModel parent = keyword.Parent as IKeywordManageViewModel;

                    // Ancestors are cleared all the way up without checking their state, so an
                    // excluded node never has a checked node below it.
                    parent.IsCheckedNot = false;

                    UncheckNotKeywordAncestors(parent);
                }
            }
        }

        /// <summary>
        /// Recursive method to add checked filters and child filters to keyword filter list item.
        /// </summary>
        /// <param name="keyword">Keyword manager item.</param>
        private void AddCheckedKeyword(IKeywordManageViewModel keyword)
        {
            KeywordFilterItem keywordFilterItem = null;

            // A checked node records only itself, and its children are not visited. The cascaded
            // checks on the children are implied by the parent entry.
            if (keyword.IsChecked)
            {
                Keyword newKeyword = new Keyword();
                KeywordFilterItem.PredicateEnum predicate;

                switch(keyword.FilterType)
                {
                    // Keyword with no keyword.
                    case FilterTypeEnum.NoKeyword:
                        if (keyword.HasParent)
                        {
                            if (keyword.Parent is IKeywordManageViewModel)
                            {
                                IKeywordManageViewModel parent = keyword.Parent as IKeywordManageViewModel;

                                // A "No keyword" entry inside a branch means items with the parent
                                // keyword but no sub-value.
                                predicate = KeywordFilterItem.PredicateEnum.PartUnassigned;
                                keywordFilterItem = new KeywordFilterItem(parent.Keyword, predicate);
                            }
                        }
                        else
                        {
                            predicate = KeywordFilterItem.PredicateEnum.Unassigned;
                            // A root "No keyword" entry means items with no keyword at all.
                            keywordFilterItem = new KeywordFilterItem(null, predicate);
                        }
                        break;


                    // Single keyword.
                    default:
                        predicate = KeywordFilterItem.PredicateEnum.Contains;
                        keywordFilterItem = new KeywordFilterItem(keyword.Keyword, predicate);
                        break;
                }

                // No item is added for a "No keyword" node whose parent is not a keyword
                // viewmodel.
                if (keywordFilterItem != null)
                {
                    m_keywordFilter.KeywordFilterItemList.Add(keywordFilterItem);
                }
            }
            else if (keyword.IsCheckedNot)
            {
                // An exclusion is recorded for this node only, and its subtree is not visited.
                KeywordFilterItem.PredicateEnum predicate = KeywordFilterItem.PredicateEnum.DoesNotContains;
                keywordFilterItem = new KeywordFilterItem(keyword.Keyword, predicate);
                m_keywordFilter.KeywordFilterItemList.Add(keywordFilterItem);
            }
            else
            {
                // KeywordFilterItem will only be added into list when it has children items.
                if (keyword.HasChildren)
                {
                    // Neither checked nor excluded, so the search goes down to find checks further
                    // in.
                    foreach (IKeywordManageViewModel child in keyword.Children)
                    {
                        AddCheckedKeyword(child);
                    }
                }
            }
            
        }
        #endregion
    }
}

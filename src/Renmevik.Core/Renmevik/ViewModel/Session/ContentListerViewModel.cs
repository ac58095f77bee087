/*
 * Abstract base view models for list sections that load their content on demand, track whether
 * data is being retrieved, and switch between a block and a mini-list layout. Activation triggers
 * DisplayContent only when there is no content and no retrieval is running, while Refresh clears
 * the retriever cache, resets, and then displays again. SetRetrievingData is the entry point for
 * loading state: it sets IsRetrievingData, freezes or unfreezes through the optional freeze
 * manager, and then syncs IsFrozen, which reaches subclasses through
 * NotifyChangeForNewFrozenState. The paging and sorting subclasses forward that notification to
 * their attached paging or sorting view models, and re-raise ShowPaging when the paging model's
 * TotalPageCount changes.
 */
using System;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Session
{
    #region Generic list

    /// <summary>
    /// Provides a generic class for the view models of NetView organizer sections that display list of items 
    /// </summary>
    public abstract class ContentListerViewModel : ViewModelBase, IContentListerViewModel
    {

        #region Constructors

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected ContentListerViewModel()
        {
            // --- Init
            m_dataRetrieverCache = null;
            m_freezeManager = null;
            m_contentListLayout = ContentListLayoutEnum.Block;
            m_isActive = true; // This ensures that the ContentLister is activated each time a section is displayed the first time
            m_isRetrievingData = false;

            // --- Init command bindings
            InitCommandBindings();
        }

        #endregion



        #region Protected methods

        /// <summary>
        /// Does nothing when no cache has been assigned, so Refresh and RefreshCurrentPage work on
        /// listers that do not use a cache.
        /// </summary>
        protected virtual void ClearDataRetrieverCache()
        {
            if (m_dataRetrieverCache != null)
            {
                m_dataRetrieverCache.ClearCache();
            }
        }

        #endregion



        #region IContentLister implementation

        /// <summary>
        /// Content is fetched lazily here. Deactivating only updates the flag, and reactivating a
        /// lister that already has data or is still loading does not fetch again. For example,
        /// Activate(true) with HasContentData false and IsRetrievingData false calls DisplayContent
        /// once.
        /// </summary>
        public virtual void Activate(bool isActive)
        {
            // The flag is set before the check below, so that DisplayContent in a subclass already
            // sees IsActivated as true.
            IsActivated = isActive;

            if (IsActivated && (false == HasContentData) && (false == IsRetrievingData))
            {
                DisplayContent();
            }
        }

        #endregion



        #region IContentListerViewModel implementation

        /// <summary>
        /// Gets or sets the value indicating whether the content is being actively displayed for viewing
        /// </summary>
        public bool IsActivated 
        { 
            get
            {
                return m_isActive;
            }

            protected set
            {
                m_isActive = value;
                RaisePropertyChanged("IsActivated");
            }
        }

         
        #endregion



        #region IRefreshableViewModel implementation

        /// <summary>
        /// The order matters: the cache is emptied before Reset and DisplayContent, so rebuilding
        /// the content cannot reuse cached results. Refresh does not check CanRefresh itself.
        /// </summary>
        public virtual void Refresh()
        {
            ClearDataRetrieverCache();
            Reset();
            DisplayContent();
        }

        /// <summary>
        /// This is false while IsFrozen is set, which UpdateFrozenState ties to IsRetrievingData. A
        /// refresh is therefore offered only while no retrieval is in progress.
        /// </summary>
        public virtual bool CanRefresh
        {
            get
            {
                return (false == IsFrozen);
            }
        }

        #endregion



        #region IContentListerLayoutViewModel implementation

        public virtual ContentListLayoutEnum ContentListLayout
        {
            get { return m_contentListLayout; }

            // The setter is private, so the layout changes only through DisplayContentListLayout.
            // The dependent flags and ShowPaging are raised together, and the command's CanExecute
            // is re-queried because the layout that is now current becomes disabled.
            private set
            {
                m_contentListLayout = value;

                RaisePropertyChanged("ContentListLayout");
                RaisePropertyChanged("IsContentListLayoutBlock");
                RaisePropertyChanged("IsContentListLayoutMiniList");
                RaisePropertyChanged("ShowPaging");
                RaiseCanExecuteChanged(DisplayContentListLayoutCommand);
            }
        }

        public virtual bool IsContentListLayoutBlock
        {
            get { return (m_contentListLayout == ContentListLayoutEnum.Block); }
        }

        public virtual bool IsContentListLayoutMiniList
        {
            get { return (m_contentListLayout == ContentListLayoutEnum.MiniList); }
        }

        public virtual ICommand DisplayContentListLayoutCommand
        {
            get { return OrganizerCommands.DisplayContentListLayoutCommand; }
        }

        /// <summary>
        /// CanExecute rejects any parameter that is not a ContentListLayoutEnum, so the exception
        /// here is reached only if the command is executed without its CanExecute check.
        /// </summary>
        private void DisplayContentListLayout_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is ContentListLayoutEnum)
            {
                DisplayContentListLayout((ContentListLayoutEnum)e.Parameter);
            }
            else
            {
                throw new ArgumentException("Invalid parameter for EnterLayoutMode in ContentListerLayoutViewModel");
            }

            e.Handled = true;
        }

        private void DisplayContentListLayout_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is ContentListLayoutEnum)
            {
                e.CanExecute = CanDisplayContentListLayout((ContentListLayoutEnum)e.Parameter);
            }
            else
            {
                e.CanExecute = false;
            }
        }

        public virtual void DisplayContentListLayout(ContentListLayoutEnum contentListLayout)
        {
            ContentListLayout = contentListLayout;
        }

        /// <summary>
        /// Only a different layout is allowed. If the current layout is Block, Block returns false
        /// and MiniList returns true.
        /// </summary>
        public bool CanDisplayContentListLayout(ContentListLayoutEnum contentListLayout)
        {
            return (contentListLayout != ContentListLayout);
        }

        #endregion



        #region Frozen state

        /// <summary>
        /// IsFrozen is written and the notification is raised only when the value actually changes.
        /// For example, after SetRetrievingData(true, ctx) IsFrozen goes from false to true and
        /// subscribers are notified once; a second identical call changes nothing and raises
        /// nothing.
        /// </summary>
        protected virtual void UpdateFrozenState()
        {
            if (IsFrozen != IsRetrievingData)        
            {
                // ---
                this.IsFrozen = IsRetrievingData;

                NotifyChangeForNewFrozenState();
            }
        }

        #endregion



        #region IContentListerViewModel implementation

        /// <summary>
        /// Builds the list of items to display depending on the selected pages
        /// </summary>
        public abstract void DisplayContent();

        /// <summary>
        /// Subclasses call this around data loading. The freeze manager is optional and receives
        /// the same freezeContext for both Freeze and Unfreeze, so each freeze should be paired
        /// with an unfreeze that uses the same context.
        /// </summary>
        public void SetRetrievingData(bool isRetrievingData, FreezeContext freezeContext)
        {
            this.IsRetrievingData = isRetrievingData;

            if (m_freezeManager != null)
            {
                // ---
                if (isRetrievingData)
                {
                    m_freezeManager.Freeze(freezeContext);
                }
                else
                {
                    m_freezeManager.Unfreeze(freezeContext);
                }
            }

            // This runs after IsRetrievingData is updated, because UpdateFrozenState compares
            // IsFrozen against the new value.
            UpdateFrozenState();
        }

        /// <summary>
        /// The base version only raises CanRefresh. Subclass overrides replace it rather than call
        /// it.
        /// </summary>
        protected virtual void NotifyChangeForNewFrozenState()
        {
            RaisePropertyChanged("CanRefresh");
        }

        public bool IsRetrievingData
        {
            get { return m_isRetrievingData; }
            set
            {
                m_isRetrievingData = value;
                RaisePropertyChanged("IsRetrievingData");
            }
        }

        /// <summary>
        /// Gets the value indicating whether this instance has content to show
        /// </summary>
        /// <returns>Value indicating whether this instance has content to show</returns>
        public abstract bool HasContentData
        {
            get;
        }

        /// <summary>
        /// Gets the Number of displayable items.
        /// </summary>
        public abstract int ContentCount
        {
            get;
        }

        /// <summary>
        /// Releases all resources used by this ContentList.
        /// </summary>
        public abstract void ClearContent();

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public abstract void Reset();

        #endregion



        #region Private methods

        /// <summary>
        /// Inits the bindings.
        /// </summary>
        private void InitCommandBindings()
        {
            // --- Register for content list layout
            AddLocalCommandBinding(
                DisplayContentListLayoutCommand,
                DisplayContentListLayout_Execute,
                DisplayContentListLayout_CanExecute);
        }

        #endregion



        #region Fields

        /// <summary>
        /// Both are null after construction and are null-checked before each use, so subclasses
        /// assign them only if they need caching or freeze coordination.
        /// </summary>
        protected IDataRetrieverCache m_dataRetrieverCache;
        protected IFreezeManager m_freezeManager;

        private ContentListLayoutEnum m_contentListLayout;
        private bool m_isActive;
        private bool m_isRetrievingData;

        #endregion
    }

    #endregion

    #region Generic list with paging

    /// <summary>
    /// Provides a generic class for the view models of NetView organizer sections that display list of pages 
    /// </summary>
    public abstract class ContentListerWithPagingViewModel : ContentListerViewModel, IContentListerWithPagingViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected ContentListerWithPagingViewModel()
		{
        }
        #endregion



        #region IContentListerWithPagingViewModel implementation

        #region Group things
        /// <summary>
        /// Detaching from the previous paging model before swapping stops a replaced model from
        /// still raising ShowPaging here. Assigning the same instance again detaches and then
        /// reattaches it, so the handler is never attached twice. Assigning null simply detaches.
        /// </summary>
        public IPagingViewModel PagingViewModel
        {
            get
            {
                return m_pagingViewModel;
            }

            set
            {
                if (m_pagingViewModel != null)
                {
                    m_pagingViewModel.PropertyChanged -= OnPagingViewModelPropertyChanged;
                }

                m_pagingViewModel = value;

                if (m_pagingViewModel != null)
                {
                    m_pagingViewModel.PropertyChanged += OnPagingViewModelPropertyChanged;
                }
            }
        }

        /// <summary>
        /// This reads TotalPageCount from the attached paging model, so PagingViewModel must be set
        /// before the view reads this. With 0 or 1 pages it returns false, and with 2 it returns
        /// true.
        /// </summary>
        public virtual bool ShowPaging
        {
            get
            {
                // Do not show paging if there is only 1 page
                return (m_pagingViewModel.TotalPageCount > 1);
            }
        }

        /// <summary>
        /// When no paging model is attached, this does nothing. Otherwise it empties the cache and
        /// then reselects the current page index, so the page is requested again from an emptied
        /// cache.
        /// </summary>
        public virtual void RefreshCurrentPage()
        {
            if (PagingViewModel != null)
            {
                ClearDataRetrieverCache();
                PagingViewModel.SelectPage(PagingViewModel.CurrentPageIndex);
            }
        }

        #endregion
        #endregion
        #region Private methods


        /// <summary>
        /// Only TotalPageCount changes are relayed, because ShowPaging depends on nothing else in
        /// the paging model.
        /// </summary>
        private void OnPagingViewModelPropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "TotalPageCount"))
            {
                RaisePropertyChanged("ShowPaging");
            }
        }

        #endregion
        #region Data banks

        /// <summary>
        /// This replaces the base notification, so CanRefresh is not raised from here. The paging
        /// model must be attached before the frozen state changes.
        /// </summary>
        protected override void NotifyChangeForNewFrozenState()
        {
            m_pagingViewModel.NotifyChangeForNewFrozenState();
        }

        #endregion
        #region Fields

        private IPagingViewModel m_pagingViewModel;

        #endregion
    }
    #endregion



    #region Generic list with paging and sorting


    /// <summary>
    /// Provides a generic class for the view models of NetView organizer sections that display list of pages 
    /// </summary>
    public abstract class ContentListerWithPagingAndSortingViewModel : ContentListerViewModel,
        IContentListerWithSortingViewModel, IContentListerWithPagingViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected ContentListerWithPagingAndSortingViewModel()
        {

        }

        #endregion



        #region IContentListerWithPagingViewModel implementation

        #region Page things

        /// <summary>
        /// This uses the same detach-then-attach pattern as the paging-only lister, so a replaced
        /// model stops notifying this instance.
        /// </summary>
        public  IPagingViewModel PagingViewModel
        {
            get
            {
                return m_pagingViewModel;
            }

            set
            {
                if (m_pagingViewModel != null)
                {
                    m_pagingViewModel.PropertyChanged -= PagingViewModel_PropertyChanged;
                }

                m_pagingViewModel = value;

                if (m_pagingViewModel != null)
                {
                    m_pagingViewModel.PropertyChanged += PagingViewModel_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The cache is cleared before the current page is reselected. This is a no-op while
        /// PagingViewModel is null.
        /// </summary>
        public virtual void RefreshCurrentPage()
        {
            if (PagingViewModel != null)
            {
                ClearDataRetrieverCache();
                PagingViewModel.SelectPage(PagingViewModel.CurrentPageIndex);
            }
        }

        #endregion
        #endregion



        #region IContentListerWithSortingViewModel implementation

        /// <summary>
        /// Unlike PagingViewModel, this setter attaches no handler, because nothing here depends on
        /// the sorting model's property changes.
        /// </summary>
        public ISortingViewModel SortingViewModel
        {
            get
            {
                return m_sortingViewModel;
            }

            set
            {
                m_sortingViewModel = value;
            }
        }

        public virtual bool ShowSorting
        {
            get
            {
                return true;
            }
        }

        public virtual bool ShowPaging
        {
            get
            {
                // Do not show paging if there is only 1 page
                return (m_pagingViewModel.TotalPageCount > 1);
            }
        }

        /// <summary>
        /// ShowSorting is true unless overridden, so this is normally true. The || short-circuits,
        /// so ShowPaging is read only when ShowSorting is false.
        /// </summary>
        public virtual bool ShowSortingOrPaging
        {
            get
            {
                return ShowSorting || ShowPaging;
            }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// ShowSortingOrPaging is raised as well, because it is derived from ShowPaging and would
        /// otherwise go stale when the page count crosses 1.
        /// </summary>
        protected virtual void PagingViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "TotalPageCount"))
            {
                RaisePropertyChanged("ShowPaging");
                RaisePropertyChanged("ShowSortingOrPaging");
            }
        }

        #endregion
        #region Data banks

        /// <summary>
        /// Only sorting models that implement ISortingViewModelExtended receive the notification. A
        /// plain ISortingViewModel, or null, is skipped by the as cast. The paging model is always
        /// notified and must therefore be attached.
        /// </summary>
        protected override void NotifyChangeForNewFrozenState()
        {
            ISortingViewModelExtended sortingViewModelExtended = m_sortingViewModel as ISortingViewModelExtended;
            if (sortingViewModelExtended != null)
            {
                sortingViewModelExtended.NotifyChangeForNewFrozenState();
            }

            // ---
            m_pagingViewModel.NotifyChangeForNewFrozenState();
        }

        #endregion
        #region Fields

        private IPagingViewModel m_pagingViewModel;
        private ISortingViewModel m_sortingViewModel;

        #endregion
    }

    #endregion



    #region Generic list with sorting


    /// <summary>
    /// Provides a generic class for the view models of NetView organizer sections that display list of items and can be sorted 
    /// </summary>
    public abstract class ContentListerWithSortingViewModel : ContentListerViewModel, IContentListerWithSortingViewModel
	{



		#region Constructors

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		/// <param name="itemPerPage">The cover item per page.</param>
		protected ContentListerWithSortingViewModel(long itemPerPage)
		{
        }

        #endregion

        #region IContentListerWithSortingViewModel implementation

        public ISortingViewModel SortingViewModel
        {
            get
            {
                return m_sortingViewModel;
            }

            set
            {
                m_sortingViewModel = value;
            }
        }

        public virtual bool ShowSorting
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region Data banks

        /// <summary>
        /// This forwards only to an extended sorting model, does nothing when the model is absent
        /// or plain, and does not raise CanRefresh as the base version does.
        /// </summary>
        protected override void NotifyChangeForNewFrozenState()
        {
            ISortingViewModelExtended sortingViewModelExtended = m_sortingViewModel as ISortingViewModelExtended;
            if (sortingViewModelExtended != null)
            {
                sortingViewModelExtended.NotifyChangeForNewFrozenState();
            }
        }

        #endregion
        #region Fields

        private ISortingViewModel m_sortingViewModel;

        #endregion
    }
    #endregion
}

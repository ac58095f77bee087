/*
 * Front for a swappable paging strategy: it forwards page properties, navigation and page-size
 * changes to the current IPagingStrategy and relays that strategy's change notifications as its
 * own. It also exposes the navigation actions as shared routed commands, each gated on the content
 * lister not being frozen. It computes a window of page indexes around the current page for
 * display, and keeps an optional list of allowed page sizes. The constructor installs a Replace
 * strategy, binds the commands, then listens for frozen-state changes on the content lister.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Renmevik.Common;

namespace Renmevik.ViewModel.Session
{
    public class PagingViewModel : ViewModelBase, IPagingViewModel
    {
        #region Constructor
        /// <summary>
        /// The content lister is shared with every strategy this object creates, and the initial
        /// strategy takes the given itemPerPage as its page size.
        /// </summary>
        public PagingViewModel(IContentListerViewModel contentListerViewModel, long itemPerPage)
            : base()
        {
            Guard.ArgumentNull("contentListerViewModel", contentListerViewModel);

            m_contentListerViewModel = contentListerViewModel;

            m_supportedItemPerPageList = null;
			// The window of page numbers shown defaults to 10 entries until PageIndexListMaxSize
			// is set.
			m_pageIndexListMaxSize = PAGE_INDEX_LIST_MAX_SIZE;

			// Setup default strategy
			ApplyStrategy(new ReplacePagingStrategy(contentListerViewModel, itemPerPage));

            // Setup command engine
            InitCommandBindings();
                		
            // Be notified of content lister frozen state changes
            m_contentListerViewModel.PropertyChanged += new PropertyChangedEventHandler(ContentListerViewModel_PropertyChanged);
        }

        #endregion

        #region Public methods and properties

        /// <summary>
        /// Apply the app result page strategy to this paginViewModel.
        /// </summary>
        /// <param name="pagingStrategy"></param>
        public void ApplyStrategy(IPagingStrategy pagingStrategy)
        {
            Guard.ArgumentNull("pagingStrategy", pagingStrategy);

            // Only the runtime type is compared, so passing a fresh instance of the class already
            // in use is ignored: the existing instance stays, along with its page size, counts and
            // indexes.
            if ((m_strategy != null) && (m_strategy.GetType() == pagingStrategy.GetType()))
            {
                // Strategy already applied
                return;
            }

            // unregister change event if we already had a strategy
            if (m_strategy != null)
            {
                // Removing a newly built delegate works because delegates compare equal when they
                // share target and method.
                m_strategy.PropertyChanged -= new PropertyChangedEventHandler(Strategy_PropertyChanged);
            }

            // install new strategy
            m_strategy = pagingStrategy;
            m_strategy.PropertyChanged += new PropertyChangedEventHandler(Strategy_PropertyChanged);
        }


#region commands

        public ICommand SelectPageCommand
        {
            get { return OrganizerCommands.SelectPageCommand; }
        }

        /// <summary>
        /// A long parameter goes straight to the strategy; with AddPagingStrategy, 1 means next and
        /// any other value only refreshes the display. A boxed int is not a long, so an int
        /// parameter falls into the branch that reselects the current page.
        /// </summary>
        private void SelectPage_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Cast parameter
            if (e.Parameter is long)
            {
               
                // select page based one parameter
                if (m_strategy != null)
                {
                    m_strategy.SelectPage((long)e.Parameter);
                }
            }
            else
            {
                // Selected current page, may be used only when ItemPerPage is changed
                if (m_strategy != null)
                {
                    m_strategy.SelectPage(m_strategy.CurrentPageIndex);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// When the parameter is not a long, CanExecute is left at its WPF default of false, so
        /// command sources with such a parameter stay disabled.
        /// </summary>
        private void SelectPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is long)
            {
                e.CanExecute = CanSelectPage((long)e.Parameter);
            }
        }

        /// <summary>
        /// All three conditions must hold: a strategy exists, the content lister is not frozen, and
        /// the strategy accepts the index.
        /// </summary>
        public bool CanSelectPage(long pageIndex)
        {
            return (m_strategy != null)
                && !m_contentListerViewModel.IsFrozen
                && (m_strategy.CanSelectPage(pageIndex));
        }
        
        public ICommand IncrementPageIndexCommand
        {
            get { return OrganizerCommands.IncrementPageIndexCommand; }
        }

        private void IncrementPageIndex_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            IncrementPageIndex();
            e.Handled = true;
        }

        private void IncrementPageIndex_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanIncrementPageIndex;
        }

        
        
        /// <summary>
        /// Unlike the command path, this public method does not check CanIncrementPageIndex or the
        /// frozen state.
        /// </summary>
        public void IncrementPageIndex()
        {
            if (m_strategy != null)
            {
                m_strategy.IncrementPageIndex();
            }
        }

        public bool CanIncrementPageIndex
        {
            get
            {
                return (m_strategy != null)
                    && !m_contentListerViewModel.IsFrozen
                    && (m_strategy.CanIncrementPageIndex());
            }
        }

        public ICommand DecrementPageIndexCommand
        {
            get { return OrganizerCommands.DecrementPageIndexCommand; }
        }

        private void DecrementPageIndex_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DecrementPageIndex();
            e.Handled = true;
        }

        private void DecrementPageIndex_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanDecrementPageIndex;
        }

       
        /// <summary>
        /// Called directly, this bypasses CanDecrementPageIndex; with AddPagingStrategy the
        /// strategy throws NotSupportedException, so callers must check first.
        /// </summary>
        public void DecrementPageIndex()
        {
            if (m_strategy != null)
            {
                m_strategy.DecrementPageIndex();
            }
        }

        public bool CanDecrementPageIndex
        {
            get
            {
                return (m_strategy != null)
                    && !m_contentListerViewModel.IsFrozen
                    && (m_strategy.CanDecrementPageIndex());
            }
        }

        public ICommand GoToFirstPageCommand
        {
            get { return OrganizerCommands.GoToFirstPageCommand; }
        }

        private void GoToFirstPageCommand_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            GoToFirstPage();
            e.Handled = true;
        }

        private void GoToFirstPageCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGoToFirstPage;
        }

        /// <summary>
        /// With AddPagingStrategy this becomes SelectPage(0), which redisplays the content without
        /// advancing the next-item indexes.
        /// </summary>
        public void GoToFirstPage()
        {
            if (m_strategy != null)
            {
                m_strategy.GoToFirstPage();
            }
        }

        public bool CanGoToFirstPage
        {
            get
            {
                return (m_strategy != null)
                    && !m_contentListerViewModel.IsFrozen
                    && (m_strategy.CanGoToFirstPage());
            }
        }

        public ICommand GoToLastPageCommand
        {
            get { return OrganizerCommands.GoToLastPageCommand ; }
        }

        private void GoToLastPage_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            GoToLastPage();
            e.Handled = true;
        }

        private void GoToLastPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGoToLastPage;
        }

        /// <summary>
        /// As with DecrementPageIndex, AddPagingStrategy throws NotSupportedException here, so
        /// callers must check CanGoToLastPage first.
        /// </summary>
        public void GoToLastPage()
        {
            if (m_strategy != null)
            {
                m_strategy.GoToLastPage();
            }
        }

        public bool CanGoToLastPage
        {
            get
            {
                return (m_strategy != null)
                    && !m_contentListerViewModel.IsFrozen
                    && (m_strategy.CanGoToLastPage());
            }
        }

        public ICommand ChangeItemPerPageCommand
        {
            get { return OrganizerCommands.ChangeItemPerPageCommand; }
        }

        /// <summary>
        /// A parameter of any type other than long is treated as a programming error and throws
        /// before e.Handled is set.
        /// </summary>
        private void ChangeItemPerPage_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // Cast parameter
            if (e.Parameter is long)
            {
                ChangeItemPerPage(((long)e.Parameter));
            }
            else
            {
                // shouldn't happen!
                throw new ArgumentException("Invalid command parameter for " +
                    "ChangeItemPerPage_Execute in PagingViewModel");
            }
            e.Handled = true;
        }

        private void ChangeItemPerPage_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is long)
            {
                e.CanExecute = CanChangeItemPerPage((long)e.Parameter);
            }
        }

        
        /// <summary>
        /// No frozen or CanChangeItemPerPage check happens here; AddPagingStrategy checks the value
        /// against a lower bound of 1 and then raises ItemPerPage, which comes back through
        /// Strategy_PropertyChanged.
        /// </summary>
        public void ChangeItemPerPage(long itemPerPage)
        {
            if (m_strategy != null)
            {
                m_strategy.ChangeItemPerPage(itemPerPage);
            }
        }

        public bool CanChangeItemPerPage(long itemPerPage)
        {
            return (m_strategy != null)
                    && !m_contentListerViewModel.IsFrozen
                    && (m_strategy.CanChangeItemPerPage(itemPerPage));
        }




#endregion command

        public long[] SupportedItemPerPageList
        {
            // With no explicit list, the current page size is offered as the only choice; e.g.
            // ItemPerPage 25 yields a new array {25} on each read.
            get 
            {
                // Trivial case = when no supported page size are provided
                if ((m_supportedItemPerPageList == null) 
                    || (m_supportedItemPerPageList.Length == 0))
                {
                    return new long[] { ItemPerPage };
                }

                return m_supportedItemPerPageList; 
            }
            private set
            {
                // SelectedSupportedItemPerPage is also raised because the selected value is
                // validated against this list.
                m_supportedItemPerPageList = value;
                RaisePropertyChanged("SupportedItemPerPageList");
                RaisePropertyChanged("SelectedSupportedItemPerPage");
            }
        }

        /// <summary>
        /// Linear scan; a null array returns false instead of throwing.
        /// </summary>
        private bool SupportedItemPerPageListContainsValue(long[] supportedItemPerPageList, long itemPerPage)
        {
            if (supportedItemPerPageList != null)
            {
                for (int i=0; i<supportedItemPerPageList.Length; i++)
                {
                    if (supportedItemPerPageList[i] == itemPerPage)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the field, not the property, because the property getter never returns an empty
        /// list.
        /// </summary>
        private bool HasSupportedItemPerPageList
        {
            get
            {
                return (m_supportedItemPerPageList != null)
                    && (m_supportedItemPerPageList.Length != 0);
            }
        }

        /// <summary>
        /// Validation runs before anything is stored, so e.g. list {10,25,50} with selected 30
        /// throws and leaves both the list and the page size unchanged. A null or empty list is
        /// accepted with any selected value, and the derived single-value list then applies.
        /// </summary>
        public void UpdateSupportedItemPerPageList(long[] supportedItemPerPageList, long selectedItemPerPage)
        {
            if ((supportedItemPerPageList != null) &&
                (supportedItemPerPageList.Length != 0) &&
                !SupportedItemPerPageListContainsValue(supportedItemPerPageList, selectedItemPerPage))
            {
                throw new ArgumentException("Unsupported selectedItemPerPage value in PaginViewModel.UpdateSupportedItemPerPageList");
            }

            // The list is stored before the page size changes, so listeners that re-read
            // SelectedSupportedItemPerPage see the new list.
            SupportedItemPerPageList = supportedItemPerPageList;
            ChangeItemPerPage(selectedItemPerPage);
        }

        public long? SelectedSupportedItemPerPage 
        {
            get
            {
                // Always reports the current page size, whether or not an explicit list exists.
                return ItemPerPage;
            }
            set
            {
                // Null is ignored. Any other value throws unless an explicit list contains it, so
                // without such a list every non-null assignment throws.
                if (value != null)
                {
                    if (!HasSupportedItemPerPageList ||
                        !SupportedItemPerPageListContainsValue(SupportedItemPerPageList, value.Value))
                    {
                        throw new ArgumentException("Unsupported value set in PaginViewModel.SelectedSupportedItemPerPage");
                    }

                    // A valid value is dropped without an error while CanChangeItemPerPage is
                    // false, e.g. while the content lister is frozen.
                    if (CanChangeItemPerPage(value.Value))
                    {
                        ChangeItemPerPage(value.Value);
                    }
                }
            }
        }

        public bool CanSelectSupportedItemPerPage
        {
            get 
            { 
                // Depends only on the frozen state; NotifyChangeForNewFrozenState raises it.
                return !m_contentListerViewModel.IsFrozen;
            }
        }


        public PagingMode PagingMode
        {
            get
            {
                // Replace is reported when no strategy is installed.
                return (m_strategy != null)
                    ? m_strategy.PagingMode
                    : PagingMode.Replace;
            }
            set
            {
                if (m_strategy != null)
                {
                    if (m_strategy.PagingMode == value)
                    {
                        return;
                    }

                    // The new strategy takes over the current page size but starts with its own
                    // fresh counts and indexes; for AddPagingStrategy that means a total of 0 and
                    // a last item index of -1. Modes other than Replace and Add are ignored.
                    switch (value)
                    {
                        case PagingMode.Replace:
                            ApplyStrategy(new ReplacePagingStrategy(m_contentListerViewModel, this.ItemPerPage));
                            break;
                        case PagingMode.Add:
                             ApplyStrategy(new AddPagingStrategy(m_contentListerViewModel, this.ItemPerPage)); 
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This and the following read-only properties forward to the strategy and return -1, or
        /// false for the booleans, when none is installed.
        /// </summary>
        public long ItemPerPage
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.ItemPerPage
                    : -1;
            }
        }

        public long CurrentPageIndex
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.CurrentPageIndex
                    : -1;
            }
        }

        public long TotalItemCount
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.TotalItemCount
                    : -1;
            }
        }

        public long TotalPageCount
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.TotalPageCount
                    : -1;
            }
        }

        public bool IsFirstPage
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.IsFirstPage
                    : false;
            }
        }


        public bool IsLastPage
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.IsLastPage
                    : false;
            }
        }

        public long FirstItemIndex
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.FirstItemIndex
                    : -1;
            }
        }

        public long LastItemIndex
        {
            get
            {
                return (m_strategy != null)
                    ? m_strategy.LastItemIndex
                    : -1;
            }
        }

        public long MaxLastItemIndex
        {
            get
            {
                // Example: FirstItemIndex 20 with ItemPerPage 10 gives 29. With AddPagingStrategy,
                // FirstItemIndex is always 0, so the result is ItemPerPage - 1.
                return FirstItemIndex + ItemPerPage - 1;
            }
        }

        #region Methods for PagingStrategy Methods

        /// <summary>
        /// Actual strategy test method.
        /// Test has been moved to strategy classes but kipt here for reference compatibility.
        /// </summary>
        public bool ShouldAddItems()
        {
            return (m_strategy != null)
                ? m_strategy.ShouldAddItems()
                : false;
        }

        public void ResetPageIndexAndTotalItemCount()
        {
            if (m_strategy != null)
            {
                m_strategy.ResetPageIndexAndTotalItemCount();
            }
        }

        /// <summary>
        /// This path skips the frozen check that CanSelectPage applies to the command.
        /// </summary>
        public void SelectPage(long pageIndex)
        {
            if (m_strategy != null)
            {
                m_strategy.SelectPage(pageIndex);
            }
        }

        public void SelectPageForItem(long itemIndex)
        {
            if (m_strategy != null)
            {
                m_strategy.SelectPageForItem(itemIndex);
            }
        }

        /// <summary>
        /// The window is centered on the current page when it fits and is pinned to either end
        /// otherwise. With pagesCount 10 (shift 5) and TotalPageCount 20: current 8 gives 3..13;
        /// current 2 gives 0..9; current 18 gives 10..19. A result with a single index comes back
        /// empty, so a lone page shows no number.
        /// </summary>
        private long[] GetPageIndexList(long pagesCount)
        {
            // Don't list any page is nr pages to display is <= 0
            if (pagesCount <= 0)
            {
                return new long[] {};
            }
            
            // Example: one slot and TotalPageCount 1 returns {}; one slot and TotalPageCount 4
            // with current page 2 returns {2}.
            if (pagesCount == 1)
            { 
                // if only one page to display, return additional pages only if is not already active
                if (TotalPageCount == 1)
                {
                    // there is only one page -> empty list
                    return new long[] {}; 

                }
                else
                {
                    // Return index of current page
                    return new long[] { CurrentPageIndex };
                }

            }

            // compute new list, assert current page is in the given list
            long pageShift = pagesCount / 2;

            // Init first and last page indexes as valid limits for any case
            long first  = 0 ;
            // When TotalPageCount is 0, last becomes -1, so the count below is 0 and an empty list
            // is returned.
            long last = TotalPageCount - 1;

            // if we can center around current page
            if ((CurrentPageIndex - pageShift >= 0)
                && (CurrentPageIndex + pageShift <= TotalPageCount - 1))
            {
                first = CurrentPageIndex - pageShift;
                last = CurrentPageIndex + pageShift;
            }
            else
            {
                // The centering test failed, so one of these two branches always applies. Example:
                // current 1 of 3 pages gives last = Min(2, 9) = 2, i.e. 0..2.
                if (CurrentPageIndex - pageShift < 0)
                {
                    // OK just go from 0
                    last = System.Math.Min(TotalPageCount - 1, first + pagesCount - 1);
                    
                }
                else if (CurrentPageIndex + pageShift >= TotalPageCount)
                {
                    // OK just finish with last
                    first = System.Math.Max(0, last - pagesCount + 1);
                }
            }

            long indexesCount = last - first + 1;

            // AddPagingStrategy reports TotalPageCount 1, so its range is 0..0 with one index and
            // lands in the empty branch.
            if (indexesCount > 1)
            {
                long[] pageRange = new long[indexesCount];

                for (long i = 0; i < pageRange.Length; i++)
                {
                    pageRange[i] = first + i;
                }

                return pageRange;
            }
            else
            {
                return new long[] {};
            }
        }


#endregion

		#region Properties

		private int m_pageIndexListMaxSize;
		/// <summary>
		/// PageIndexList is also raised because it is computed from this size; PageIndexerViewModel
		/// rebuilds its entries on either notification.
		/// </summary>
		public int PageIndexListMaxSize
		{
			set
			{
				m_pageIndexListMaxSize = value;
				RaisePropertyChanged("PageIndexListMaxSize");
				RaisePropertyChanged("PageIndexList");
			}

			get
			{
				return m_pageIndexListMaxSize;
			}
		}

		#endregion

		#region IPageIndexList Properties

		public long[] PageIndexList
        {
            get
            {
                // Recomputed as a new array on every read, with nothing cached.
                return GetPageIndexList(PageIndexListMaxSize);
            }
        }

		#endregion

		#region Methods managing total item count

		/// <summary>
		/// Total number of items in a result set
		/// </summary>
		/// <param name="totalItemCount"></param>
		/// <param name="goToFirstPage"></param>
		public void ChangeTotalItemCount(long totalItemCount, bool goToFirstPage)
        {
            // The strategy raises TotalItemCount, which Strategy_PropertyChanged relays together
            // with TotalPageCount and IsLastPage. Then either the first page is selected, which
            // also redisplays the content through the strategy, or only the page-dependent
            // properties and commands are re-notified.
            if (m_strategy != null)
            {
                m_strategy.ChangeTotalItemCount(totalItemCount);
            }

			if (goToFirstPage)
			{
				GoToFirstPage();
			}
			else
			{
				NotifyPropertiesChangeForPageIndex();
			}
		}

		#endregion

		#region Page Indexing

		/// <summary>
        /// Notify the commands and properties depending on the frozen state
        /// </summary>
        public void NotifyChangeForNewFrozenState()
        {
            // All six commands are requeried because each CanExecute test includes the lister's
            // frozen state; ChangeItemPerPageCommand is requeried only here, not in
            // NotifyPropertiesChangeForPageIndex.
            RaiseCanExecuteChanged(SelectPageCommand);
            RaiseCanExecuteChanged(DecrementPageIndexCommand);
            RaiseCanExecuteChanged(IncrementPageIndexCommand);
            RaiseCanExecuteChanged(GoToFirstPageCommand);
            RaiseCanExecuteChanged(GoToLastPageCommand);
            RaiseCanExecuteChanged(ChangeItemPerPageCommand);
            RaisePropertyChanged("CanSelectSupportedItemPerPage");
        }

		#region ContentFilter Related Methods

		/// <summary>
		/// Returns 0 without a strategy. AddPagingStrategy recomputes on every call: with
		/// ItemPerPage 20 and last item index -1 it gives 0..19; with last item index 19 and total
		/// 50 it gives 20..39; with last item index 39 the end is clamped to 49.
		/// </summary>
		public long GetNextStartItemIndex()
        {
            if (m_strategy != null)
            {
                return m_strategy.GetNextStartItemIndex();
            }

            return 0;
        }

        public long GetNextEndItemIndex()
        {
            if (m_strategy != null)
            {
                return m_strategy.GetNextEndItemIndex();
            }

            return 0;
        }
    #endregion

        #endregion

#endregion Paging Strategy Methods        

        #region Init

        /// <summary>
        /// Connects the shared OrganizerCommands to this instance's Execute and CanExecute
        /// handlers; the command properties only return the shared command objects.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(SelectPageCommand, SelectPage_Execute, SelectPage_CanExecute);
            AddLocalCommandBinding(IncrementPageIndexCommand, IncrementPageIndex_Execute, IncrementPageIndex_CanExecute);
            AddLocalCommandBinding(DecrementPageIndexCommand, DecrementPageIndex_Execute, DecrementPageIndex_CanExecute);
            AddLocalCommandBinding(GoToFirstPageCommand, GoToFirstPageCommand_Execute, GoToFirstPageCommand_CanExecute);
            AddLocalCommandBinding(GoToLastPageCommand, GoToLastPage_Execute, GoToLastPage_CanExecute);
            AddLocalCommandBinding(ChangeItemPerPageCommand, ChangeItemPerPage_Execute, ChangeItemPerPage_CanExecute);
        }

        #endregion

        #region implementation

        private void Strategy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "ItemPerPage"))
            {
                // TotalPageCount depends on the page size, so it is raised together with it.
                RaisePropertyChanged("ItemPerPage");
                RaisePropertyChanged("SelectedSupportedItemPerPage");
                RaisePropertyChanged("TotalPageCount");

                // Without an explicit list, SupportedItemPerPageList is derived from ItemPerPage,
                // so it changes too.
                if (!HasSupportedItemPerPageList)
                {
                    RaisePropertyChanged("SupportedItemPerPageList");
                }
            }
            else if (IsProperty(sender, e, "TotalItemCount"))
            {
                RaisePropertyChanged("TotalItemCount");
                RaisePropertyChanged("TotalPageCount");
                // IsLastPage is raised because the strategies' last-page test uses the total
                // count.
                RaisePropertyChanged("IsLastPage");
            }
            else if (IsProperty(sender, e, "CurrentPageIndex"))
            {
                // This also raises PageIndexList, which makes PageIndexerViewModel rebuild its
                // entries.
                NotifyPropertiesChangeForPageIndex();
            }
        }

        private void ContentListerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsFrozen"))
            {
                // Copies the lister's state into this view model's own IsFrozen, which the command
                // gates read from m_contentListerViewModel directly.
                IsFrozen = m_contentListerViewModel.IsFrozen;
            }
        }

        private void DisplayCurrentPage()
        {
            if (m_contentListerViewModel != null)
            {
                m_contentListerViewModel.DisplayContent();
            }
        }

        /// <summary>
        /// Raised after anything that moves the current page, so bound views and command sources
        /// refresh together.
        /// </summary>
        private void NotifyPropertiesChangeForPageIndex()
        {
            RaisePropertyChanged("CurrentPageIndex");
            RaisePropertyChanged("IsFirstPage");
            RaisePropertyChanged("IsLastPage");
            RaisePropertyChanged("FirstItemIndex");
            RaisePropertyChanged("LastItemIndex");
            RaisePropertyChanged("PageIndexList");

            RaiseCanExecuteChanged(IncrementPageIndexCommand);
            RaiseCanExecuteChanged(DecrementPageIndexCommand);
            RaiseCanExecuteChanged(SelectPageCommand);
            RaiseCanExecuteChanged(GoToFirstPageCommand);
            RaiseCanExecuteChanged(GoToLastPageCommand);
        }

        #endregion

        #region Fields

        private const int PAGE_INDEX_LIST_MAX_SIZE = 10;
        #region paging indexes
        /// <summary>
        /// List of items per page you can select between for paged paging :)
        /// </summary>
        private long[] m_supportedItemPerPageList;
        
        #endregion

        private IContentListerViewModel m_contentListerViewModel;
        /// <summary>
        /// Only ApplyStrategy replaces this field, and it moves the PropertyChanged handler to the
        /// new instance at the same time.
        /// </summary>
        private IPagingStrategy m_strategy;

        #endregion
    }
}

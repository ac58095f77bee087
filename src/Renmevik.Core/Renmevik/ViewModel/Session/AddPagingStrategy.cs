using System;
using System.ComponentModel;

using Renmevik.Common;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Paging strategy that grows the shown list instead of replacing it. Items are always shown
    /// from index 0 up to the last item added, and "next" fetches the following block of
    /// ItemPerPage items.
    /// </summary>
    public class AddPagingStrategy : BindableObject, IPagingStrategy
    {
        /// <summary>
        /// Subscribes to the lister's PropertyChanged, so the lister keeps a reference to this
        /// strategy for as long as the handler stays attached.
        /// </summary>
        public AddPagingStrategy(IContentListerViewModel contentListerViewModel, long itemPerPage)
        {
            m_contentListerViewModel = Guard.ArgumentNull("contentListerViewModel", contentListerViewModel);
            m_contentListerViewModel.PropertyChanged += new PropertyChangedEventHandler(ContentLister_PropertyChanged);

            // Page size must be at least 1. It is later used as a divisor in CurrentPageIndex and
            // IsLastPage.
            m_itemPerPage = Guard.ArgumentBelowLowerBound("itemPerPage", itemPerPage, 1);
        }

        /// <devdoc>handler for ContentLister PropertyChange</devdoc>
        private void ContentLister_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The lister's ContentCount is the only source for the last shown index. With 25 items
            // loaded, m_lastItemIndex becomes 24.
            if (IsProperty(sender, e, "ContentCount"))
            {
                // Update last item
                m_lastItemIndex = m_contentListerViewModel.ContentCount - 1;
            }
        }

        #region IPagingStrategy Members

        public PagingMode PagingMode
        {
            get { return PagingMode.Add; }
        }

        public long TotalItemCount
        {
            get { return m_totalItemCount; }
            private set
            {
                m_totalItemCount = value;
                RaisePropertyChanged("TotalItemCount");
            }
        }

        public long ItemPerPage
        {
            get { return m_itemPerPage; }
            private set
            {
                m_itemPerPage = value;
                RaisePropertyChanged("ItemPerPage");
            }
        }

        /// This property gets the index of the current result page.<br/>
        /// For the ADD strategy, the current page index is a simple convention, because there is no actual notion of pages.
        /// This property is used by the PagingViewModel for page indexes display.
        public long CurrentPageIndex
        {
            // Integer division truncates toward zero. With last index 24 and 10 per page this
            // gives 23 / 10 = 2. With no items (-1) it gives -2 / 10 = 0.
            get { return (m_lastItemIndex - 1) / m_itemPerPage; }
        }

        /* The IsFirstPage indicates if the current page is the first one (the indexes of Pages start at 0).
          This property is used by the PagingViewModel for page indexes display. */
        public bool IsFirstPage
        {
            get { return CurrentPageIndex == 0; }
        }

        /* The IsLastPage property indicates if the current page is the last one (the indexes of Pages start at 0).
         * This property is used by the PagingViewModel for page indexes display.
         */
        public bool IsLastPage
        {
            // True once the last loaded index reaches the last available item. With 25 items in
            // total, that is index 24. It is also true when the page index equals TotalItemCount /
            // ItemPerPage, so 25 / 10 = 2.
            get { return ((m_lastItemIndex >= (m_totalItemCount - 1)) || (CurrentPageIndex == (m_totalItemCount / m_itemPerPage))); }
        }


        /* The ToatalPageCount property represents the total number of pages.<br/>
       For the ADD strategy, the Total page count is a simple conventional value = 1.
       This property is used by the PagingViewModel for page indexes display. */
        public long TotalPageCount
        {
            // Constant, so PagingViewModel.GetPageIndexList with one slot returns an empty list
            // for this strategy.
            get { return 1; }
        }


        /* FirstItemIndex is the item index (0-based) of the first item displayed at this time. <br/> 
         * This is used only for display purpose. */
        public long FirstItemIndex
        {
            get { return 0; }
        }

        /* LastItemIndex is the item index (0-based) of the last item displayed at this time.<br/>
         * This is used only for display purpose. */
        public long LastItemIndex
        {
            get { return m_lastItemIndex; }
        }

        /// <summary>
        /// Always true with an ADD paging strategy
        /// </summary>
        public bool ShouldAddItems()
        {
            // PagingViewModel.ShouldAddItems forwards here, so callers treat results as additions
            // to the existing list.
            return true;
        }

        /// <summary>
        /// Initialize totalItemCount and lastItemIndex Proeprties
        /// </summary>
        public void ResetPageIndexAndTotalItemCount()
        {
            // -1 means nothing has been added yet, so the next computation starts at index 0.
            TotalItemCount = 0;
            // Set through the field, so no change notification is raised for the last index here.
            m_lastItemIndex = -1;
        }

        /// <summary>
        /// Set the totalItemCount with the given value
        /// </summary>
        /// <param name="totalItemCount"> the total number of item</param>
        public void ChangeTotalItemCount(long totalItemCount)
        {
            TotalItemCount = totalItemCount;
        }

        /// <summary>
        /// Set the itemCount per page with the given value and call RaisePropertyChanged("ItemPerPage").
        /// This property must not be set if CanChangeItemPerPage(itemPerPage) is False.
        /// </summary>
        /// <param name="itemPerPage">new item count per page</param>
        public void ChangeItemPerPage(long itemPerPage)
        {
            // Set itemPerPage Property
            m_itemPerPage = Guard.ArgumentBelowLowerBound("itemPerPage", itemPerPage, 1);

            // notify change
            RaisePropertyChanged("ItemPerPage");
        }


        /// <summary>
        /// No restriction on page size in this mode. The value is still checked to be at least 1 in
        /// ChangeItemPerPage.
        /// </summary>
        public bool CanChangeItemPerPage(long itemPerPage)
        {
            return true;
        }

        /// <summary>
        /// Compute the next item indexes only if pageIndex == 1, then refresh the displayed content
        /// </summary>
        /// <param name="pageIndex">The index of the page to select : <br/> -1: <b>Previous button</b>, 1: <b>Next button</b> , 0 any other index (not used)</param>
        public void SelectPage(long pageIndex)
        {
            // Only 1 advances the indexes. Any other value just redisplays what is already loaded.
            if (pageIndex == 1)
            {
                // Next click : Compute Item index for next page
                ComputeNextItemIndexes();
            }

            // Refresh displayed page on content list
            m_contentListerViewModel.DisplayContent();

        }

        /// <summary>
        /// Only 0 (redisplay) and 1 (next) are accepted. Page-number entries other than 0 are
        /// disabled.
        /// </summary>
        public bool CanSelectPage(long pageIndex)
        {
            // Can select previous or next page
            return ((pageIndex == 0) || (pageIndex == 1));
        }

        public void IncrementPageIndex()
        {
            // 1 always means "next" for this strategy, whatever the current page index is.
            SelectPage(1);
        }

        public bool CanIncrementPageIndex()
        {
            // Next stays enabled until every available item has been loaded.
            return !IsLastPage;
        }

        public void DecrementPageIndex()
        {
            // Disable since it has no sense for ADD strategy
            throw new NotSupportedException();
        }

        public bool CanDecrementPageIndex()
        {
            // Disable since it has no sense for Add strategy
            return false;
        }

        public void GoToFirstPage()
        {
            // 0 does not clear loaded items; it only refreshes the display.
            SelectPage(0);
        }

        public bool CanGoToFirstPage()
        {
            return true;
        }

        public void GoToLastPage()
        {
            // Disable since it has no sense for ADD strategy
            throw new NotSupportedException();
        }

        public bool CanGoToLastPage()
        {
            // Disable since it has no sense for ADD strategy
            return false;
        }

        public long GetNextStartItemIndex()
        {
            // Recomputed on every call from the current state. Both getters therefore agree as
            // long as nothing changes in between.
            ComputeNextItemIndexes();
            return m_nextStartItemIndex;
        }

        public long GetNextEndItemIndex()
        {
            ComputeNextItemIndexes();
            return m_nextEndItemIndex;
        }

        public long[] GetPageIndexList(long pagesCount)
        {
             // With the ADD strategy, the result are displayed as if there was only one page
            return new long[] { 0 };
        }

        /// <summary>
        /// The item index is ignored, because all loaded items are on the single conventional page.
        /// </summary>
        public void SelectPageForItem(long itemIndex)
        {
            // With the ADD strategy, the result are displayed as if there was only one page
            SelectPage(0);
        }

        #endregion

        #region implementation


        /// <summary>
        /// Computes the inclusive range for the next fetch. For example, last = -1 with 10 per page
        /// gives 0..9. Last = 19 with 25 in total gives 20..24, capped at the final item.
        /// </summary>
        private void ComputeNextItemIndexes()
        {
            // First Compute Next Item indexes to search            
            m_nextStartItemIndex = m_lastItemIndex + 1;

            // check if this is the first page
            if (m_lastItemIndex == -1)
            {
                // On the first fetch the total may still be unknown, so no cap against the total
                // is applied.
                m_nextEndItemIndex = m_itemPerPage - 1;
            }
            else
            {
                // general case: Compute the end index
               // check that it is not greater than the biggest item index
               if (m_lastItemIndex + m_itemPerPage < m_totalItemCount - 1)
                {
                    m_nextEndItemIndex = m_lastItemIndex + m_itemPerPage;
                }
                else
                {
                    m_nextEndItemIndex = m_totalItemCount - 1;
                }
            }
        }


        #endregion


        #region fields

        private IContentListerViewModel m_contentListerViewModel;

        #region Index, page and item count

        /// <summary>
        /// Index of last item which was actually added to the ContentLister  
        /// By convention, sets to -1 when no item has been added
        /// </summary>
        private long m_lastItemIndex = -1;


        /// <summary>
        /// Strategies holds few temparary item count / index values in order to prepare
        /// next page results queries. These values persist within strategy instances and
        /// may be used by paging view model.
        /// </summary>
        private long m_itemPerPage;
        /// <summary>
        /// Kept only through ChangeTotalItemCount and the reset. This strategy never derives it
        /// itself.
        /// </summary>
        private long m_totalItemCount;

        private long m_nextStartItemIndex;
        private long m_nextEndItemIndex;

        #endregion

        #endregion


    }
}

/*
 * Pages a content list by replacing what is shown: each page change clears the lister view model,
 * moves the zero-based current page index, then asks the lister to display again. From the total
 * item count, items per page and current page it derives page count, first and last item index and
 * the range of the next fetch. The three stored values raise change notifications; derived
 * properties such as IsLastPage do not.
 */
namespace Renmevik.ViewModel.Session
{
    using Renmevik.Common;
    using Renmevik.ViewModel.Session;
    using System;
    using System.Linq;

    public class ReplacePagingStrategy : BindableObject, IPagingStrategy
    {
        private IContentListerViewModel m_contentListerViewModel;
        private long m_itemPerPage;

        private long m_totalItemCount;
        private long m_currentPageIndex;

        /// <summary>
        /// A null lister or an items-per-page value below 1 is caught by Guard here; current page
        /// and total count start at 0.
        /// </summary>
        public ReplacePagingStrategy(IContentListerViewModel contentListerViewModel, long itemPerPage)
        {
            m_contentListerViewModel = Guard.ArgumentNull("contentListerViewModel", contentListerViewModel);
            m_itemPerPage = Guard.ArgumentBelowLowerBound("itemPerPage", itemPerPage, 1);
        }

        public PagingMode PagingMode { get { return PagingMode.Replace; } }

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

        public long CurrentPageIndex
        {
            get { return m_currentPageIndex; }
            private set
            {
                m_currentPageIndex = value;
                RaisePropertyChanged("CurrentPageIndex");
            }
        }

        public bool IsFirstPage
        {
            get { return m_currentPageIndex <= 0; }
        }

        public bool IsLastPage
        {
            get { return CurrentPageIndex >= TotalPageCount - 1; }
        }

        public long TotalPageCount
        {
            get
            {
                // With no items there is still one page, so page 0 stays valid; otherwise 25 items
                // at 10 per page gives ceiling(2.5) = 3 pages.
                if (TotalItemCount == 0)
                {
                    return 1;
                }
                else
                {
                    return (long)Math.Ceiling(TotalItemCount / (double)ItemPerPage);
                }
            }
        }

        public long FirstItemIndex
        {
            get { return CurrentPageIndex * ItemPerPage; }
        }

        public long LastItemIndex
        {
            get
            {
                if (TotalItemCount > 0)
                {
                    // Capped at the final item: page 2 of 25 items at 10 per page gives min(20 +
                    // 9, 24) = 24; with no items the result is -1.
                    return Math.Min(FirstItemIndex + ItemPerPage - 1, TotalItemCount - 1);
                }
                else
                {
                    return -1;
                }
            }
        }

        public bool ShouldAddItems()
        {
            return false;
        }

        public void ResetPageIndexAndTotalItemCount()
        {
            CurrentPageIndex = 0;
            TotalItemCount = 0;
        }

        public void ChangeTotalItemCount(long totalItemCount)
        {
            // The current page is not re-clamped here, so after the count shrinks it keeps its
            // value until the next SelectPage.
            TotalItemCount = totalItemCount;
        }

        public void ChangeItemPerPage(long itemPerPage)
        {
            Guard.ArgumentBelowLowerBound("itemPerPage", itemPerPage, 1);
            if (m_itemPerPage != itemPerPage)
            {
                var oldItemPerPage = m_itemPerPage;

                ItemPerPage = itemPerPage;

                UpdatePageIndex(oldItemPerPage, m_itemPerPage);
            }
        }

        public bool CanChangeItemPerPage(long itemPerPage)
        {
            return true;
        }

        /// <summary>
        /// Clears and redisplays even when the index equals the current one; CanSelectPage is what
        /// rejects same-index or out-of-range moves. The index is set between the two lister calls,
        /// so DisplayContent sees the new page.
        /// </summary>
        public void SelectPage(long pageIndex)
        {
            m_contentListerViewModel.ClearContent();

            CurrentPageIndex = GetValidPageIndex(pageIndex);

            m_contentListerViewModel.DisplayContent();
        }

        public bool CanSelectPage(long pageIndex)
        {
            bool isDifferentIndex = CurrentPageIndex != pageIndex;
            // An index is valid only if clamping leaves it unchanged: with 3 pages, 2 passes,
            // while 3 (clamped to 2) and -1 (clamped to 0) fail.
            bool isValidIndex = (GetValidPageIndex(pageIndex) == pageIndex);
            return isDifferentIndex && isValidIndex;
        }

        public void IncrementPageIndex()
        {
            SelectPage(CurrentPageIndex + 1);
        }

        public bool CanIncrementPageIndex()
        {
            return !IsLastPage;
        }

        public void DecrementPageIndex()
        {
            SelectPage(CurrentPageIndex - 1);
        }

        public bool CanDecrementPageIndex()
        {
            return !IsFirstPage;
        }

        public void GoToFirstPage()
        {
            m_contentListerViewModel.ClearContent();
            SelectPage(0);
        }

        public bool CanGoToFirstPage()
        {
            return !IsFirstPage;
        }

        public void GoToLastPage()
        {
            SelectPage(TotalPageCount - 1);
        }

        public bool CanGoToLastPage()
        {
            return !IsLastPage;
        }

        public long GetNextStartItemIndex()
        {
            return FirstItemIndex;
        }

        public long GetNextEndItemIndex()
        {
            // Before any content data exists the end is a full page past the start, e.g. 0 to 9 at
            // 10 per page, with no cap from TotalItemCount.
            if (!m_contentListerViewModel.HasContentData)
            {
                return FirstItemIndex + (ItemPerPage - 1);
            }
            return LastItemIndex;
        }

        /// <summary>
        /// Returns a window of page indexes around the current page for a pager. For 10 pages and
        /// pagesCount 5, page 5 gives 3..7, page 1 gives 0..4 and page 9 gives 5..9; a single
        /// requested entry is returned only when there is more than one page.
        /// </summary>
        public long[] GetPageIndexList(long pagesCount)
        {
            if (pagesCount <= 0)
            {
                return new long[0];
            }

            if (pagesCount == 1)
            {
                return TotalPageCount == 1 ? new long[] { } : new[] { CurrentPageIndex };
            }

            var pageOffset = pagesCount / 2;
            var firstPageIndex = 0L;
            var lastPageIndex = TotalPageCount - 1;

            // The centred window spans 2 * pageOffset + 1 indexes, e.g. 5 for pagesCount 4 or 5.
            if (CurrentPageIndex - pageOffset >= 0 &&
                CurrentPageIndex + pageOffset <= TotalPageCount - 1)
            {
                firstPageIndex = CurrentPageIndex - pageOffset;
                lastPageIndex = CurrentPageIndex + pageOffset;
            }
            else if (CurrentPageIndex - pageOffset < 0)
            {
                lastPageIndex = Math.Min(TotalPageCount - 1, firstPageIndex + pagesCount - 1);
            }
            else if (CurrentPageIndex + pageOffset >= TotalPageCount)
            {
                firstPageIndex = Math.Max(0, lastPageIndex - pagesCount + 1);
            }

            var count = lastPageIndex - firstPageIndex + 1;
            // A window of one page, as when TotalPageCount is 1, yields an empty array rather than
            // a single entry.
            if (count > 1)
            {
                var pageIndexList = new long[count];
                for (int i = 0; i < pageIndexList.Length; i++)
                {
                    pageIndexList[i] = firstPageIndex + i;
                }
                return pageIndexList;
            }
            return Enumerable.Empty<long>().ToArray();
        }

        public void SelectPageForItem(long itemIndex)
        {
            if (ItemPerPage > 0)
            {
                // Maps an item to its page by dividing by the page size, e.g. item 25 at 10 per
                // page is page 2; nothing happens if that page is already current.
                var selectedPageIndex = (long)Math.Floor(itemIndex * 1.0 / ItemPerPage);
                if (CurrentPageIndex != selectedPageIndex)
                {
                    SelectPage(selectedPageIndex);
                }
            }
        }

        #region Private

        private long GetValidPageIndex(long pageIndex)
        {
            // Negative indexes become 0 and large ones become the last page, e.g. 7 with 3 pages
            // becomes 2.
            long validPageIndex = 0;
            if (pageIndex >= 0)
            {
                validPageIndex = Math.Min(pageIndex, TotalPageCount - 1);
            }
            return validPageIndex;
        }

        private void UpdatePageIndex(long oldItemPerPage, long newItemPerPage)
        {
            // Scales the page so the items shown stay close: page 3 at 10 per page starts at item
            // 30; at 25 per page the ratio is 0.4, floor(1.2) = 1, and page 1 covers items 25 to
            // 49. Without content data the index is left as it was.
            double ratio = (oldItemPerPage != 0) ? oldItemPerPage / (double)newItemPerPage : 1;
            long newPageIndex = (long)Math.Floor(CurrentPageIndex * ratio);

            if ((m_contentListerViewModel != null) && m_contentListerViewModel.HasContentData)
            {
                SelectPage(newPageIndex);
            }
        }

        #endregion
    }
}

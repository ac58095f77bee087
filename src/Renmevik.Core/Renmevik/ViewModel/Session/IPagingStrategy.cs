/*
 * Paging contract: page state is read-only and changes through mutators, most paired with a bool
 * Can* check taking the same argument.
 */
using System.ComponentModel;

namespace Renmevik.ViewModel.Session
{
	public interface IPagingStrategy : INotifyPropertyChanged
	{
		PagingMode PagingMode { get; }

		/// <summary>
		/// Counts and indices throughout are long, so item totals beyond int range fit.
		/// </summary>
		long TotalItemCount { get; }

		long ItemPerPage { get; }
		long CurrentPageIndex { get; }
		
		bool IsFirstPage { get; }
		bool IsLastPage { get; }

		long TotalPageCount { get; }
		
		long FirstItemIndex { get; }
		long LastItemIndex { get; }
		
		bool ShouldAddItems();

		void ResetPageIndexAndTotalItemCount();
		void ChangeTotalItemCount(long totalItemCount);
		
		void ChangeItemPerPage(long itemPerPage);
		bool CanChangeItemPerPage(long itemPerPage);

		void SelectPage(long pageIndex);
		bool CanSelectPage(long pageIndex);
		
		void IncrementPageIndex();
		bool CanIncrementPageIndex();

		void DecrementPageIndex();
		bool CanDecrementPageIndex();

		void GoToFirstPage();
		bool CanGoToFirstPage();
		
		void GoToLastPage();
		bool CanGoToLastPage();

		long GetNextStartItemIndex();
		long GetNextEndItemIndex();
		
		long[] GetPageIndexList(long pagesCount);
		/// <summary>
		/// SelectPageForItem takes an item index rather than a page index.
		/// </summary>
		void SelectPageForItem(long itemIndex);
	}
}

using System.ComponentModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides mode when navigating between pages eg. <see cref="PagingMode.Replace"/> or <see cref="PagingMode.Add"/>
    /// </summary>
    public enum PagingMode
    {
        /// <summary>
        /// Each value is a separate bit: Replace is 1 and Add is 1 &lt;&lt; 1, which is 2.
        /// </summary>
        Replace = 1,
        Add = Replace << 1
    }

    /// <summary>
    /// Provides a generic interface for paging in the view models of NetView organizer sections that display items 
    /// </summary>
    public interface IPagingViewModel : INotifyPropertyChanged
	{

        #region Commands

        /// <summary>
		/// Gets the value of the <see cref="SelectPage(long)"/> command
		/// </summary>
		/// <value></value>
		ICommand SelectPageCommand { get; }
		
		/// <summary>
		/// Gets the value of the <see cref="IncrementPageIndex"/> command
		/// </summary>
		/// <value></value>
		ICommand IncrementPageIndexCommand { get; }
		
		/// <summary>
		/// Gets the value of the <see cref="DecrementPageIndex"/> command
		/// </summary>
		/// <value></value>
		ICommand DecrementPageIndexCommand { get; }
		
		/// <summary>
		/// Gets the value of the <see cref="GoToFirstPage"/> command
		/// </summary>
		/// <value></value>
		ICommand GoToFirstPageCommand { get; }
		
		/// <summary>
		/// Gets the value of the <see cref="GoToLastPage"/> command
		/// </summary>
		/// <value></value>
		ICommand GoToLastPageCommand { get; }
		
		/// <summary>
		/// Gets the value of the <see cref="ChangeItemPerPage"/> command
		/// </summary>
		/// <value></value>
		ICommand ChangeItemPerPageCommand { get; }
        
        #endregion
        #region Page things

        /// <summary>
        /// Gets or sets the value indicating the behaviour of a new page
        /// </summary>
        PagingMode PagingMode { get; set; }
        
        /// <summary>
		/// Gets the number of items per page.
		/// </summary>
		/// <value></value>
		long ItemPerPage { get; }
		
		/// <summary>
		/// Gets the current page index.
		/// </summary>
		/// <value></value>
		long CurrentPageIndex { get; }
		
		/// <summary>
		/// Gets the total number of items available.
		/// </summary>
		/// <value></value>
		long TotalItemCount { get; }
		
		/// <summary>
		/// Gets the total number of pages available.
		/// </summary>
		/// <value></value>
		long TotalPageCount { get; }
		
		/// <summary>
		/// Gets a value indicating whether the current page index is the first one.
		/// </summary>
		/// <value></value>
		bool IsFirstPage { get; }
		
		/// <summary>
		/// Gets a value indicating whether the current page index is the last one.
		/// </summary>
		/// <value></value>
		bool IsLastPage { get; }
		
		/// <summary>
		/// Gets the index of the first page item within tha global item count.
		/// </summary>
		/// <value></value>
		long FirstItemIndex { get; }
		
		/// <summary>
		/// Gets the index of the last available page item within tha global item count.
		/// </summary>
		/// <value></value>
		long LastItemIndex { get; }
		
		/// <summary>
		/// Gets the maximum index of the last page item within tha global item count.
		/// </summary>
		/// <value></value>
		long MaxLastItemIndex { get; }

        /// <summary>
        /// Gets a value indicating whether we can increment the current page index.
        /// </summary>
        /// <value></value>
        bool CanIncrementPageIndex { get; }
        
        /// <summary>
		/// Gets a value indicating whether we can decrement the current page index.
		/// </summary>
		/// <value></value>
		bool CanDecrementPageIndex { get; }
		
		/// <summary>
		/// Gets a value indicating whether we can go to the first page.
		/// </summary>
		/// <value></value>
		bool CanGoToFirstPage { get; }
		
		/// <summary>
		/// Gets a value indicating whether we can go to the last page.
		/// </summary>
		/// <value></value>
		bool CanGoToLastPage { get; }
        
        #endregion
		#region Tabbed navigation

		/// <summary>
		/// Gets or sets the size of the paging control display page index list.
		/// </summary>
		/// <value></value>
		int PageIndexListMaxSize { get; set; }
		
		/// <summary>
		/// Gets the page index list.
		/// </summary>
		/// <value></value>
		long[] PageIndexList { get; }
		
		#endregion
        #region ItemPerPage things

        /// <summary>
		/// Gets the supported list of items per page.
		/// </summary>
		/// <value></value>
		long[] SupportedItemPerPageList { get; }
		
		
		/// <summary>
		/// Gets or sets the selected supported item per page index.
		/// </summary>
		/// <value></value>
		long? SelectedSupportedItemPerPage { get; set; }
		
		/// <summary>
		/// Gets a value indicating whether we can select supported item per page at display.
		/// </summary>
		bool CanSelectSupportedItemPerPage { get; }

        #endregion
        #region Methods

        /// <summary>
        /// Specifies whether new items obtained by clicking on next page should be added or replaced
        /// </summary>
        /// <returns>True to add, false to replace</returns>
        bool ShouldAddItems();

        /// <summary>
		/// Increments the current page index.
		/// </summary>
		void IncrementPageIndex();
		
		/// <summary>
		/// Decrements the current page index.
		/// </summary>
		void DecrementPageIndex();
		
		/// <summary>
		/// Goes to the first page.
		/// </summary>
		void GoToFirstPage();
		
		/// <summary>
		/// Goes to the last page.
		/// </summary>
		void GoToLastPage();
		
		/// <summary>
		/// Gets a value indicating whether we can select the specified page.
		/// </summary>
		/// <param name="pageIndex">Page index</param>
		/// <returns>True if the page can be selected; false otherwise</returns>
		bool CanSelectPage(long pageIndex);

        /// <summary>
		/// Selects the specified page.
		/// </summary>
		/// <param name="pageIndex"></param>
		void SelectPage(long pageIndex);

        /// <summary>
        /// Finds the page containing the specified item and select it
        /// </summary>
        /// <param name="itemIndex">The index of the item to find</param>
        void SelectPageForItem(long itemIndex);

        /// <summary>
		/// Changes the number of items per page.
		/// </summary>
		/// <param name="itemPerPage"></param>
		void ChangeItemPerPage(long itemPerPage);
        
        /// <summary>
		/// Gets a value indicating whether we can change items per page.
		/// </summary>
		/// <param name="itemPerPage"></param>
		/// <returns>True if the items per page can be changed; false otherwise</returns>
		bool CanChangeItemPerPage(long itemPerPage);

        /// <summary>
		/// Updates supported item per page.
		/// </summary>
		/// <param name="supportedItemPerPageList"></param>
		/// <param name="selectedItemPerPage"></param>
		void UpdateSupportedItemPerPageList(long[] supportedItemPerPageList, long selectedItemPerPage);

        /// <summary>
		/// Resets the current page index and the total item count.
		/// </summary>
		void ResetPageIndexAndTotalItemCount();
        
        /// <summary>
        /// Indicates that the frozen state has changed and the UI should be updated to take it into account
        /// </summary>
        void NotifyChangeForNewFrozenState();

        /// <summary>
        /// Gets the starting index when the next page is displayed
        /// </summary>
        /// <returns>Default value 0</returns>
        long GetNextStartItemIndex();

        /// <summary>
        /// Gets the end index when the next page is displayed
        /// </summary>
        /// <returns>Default value 0</returns>
        long GetNextEndItemIndex();

        #endregion
        #region Data banks

        /// <summary>
        /// Gets or sets the value indicating whether the whole is in a state where nothing can be displayed
        /// </summary>
        bool IsFrozen { get; set; }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that allow sorting 
    /// </summary>
	public interface ISortingViewModel : INotifyPropertyChanged
	{
        /// <summary>
		/// Gets the value of the <see cref="Sort"/> command
		/// </summary>
		/// <value></value>
		ICommand SortCommand { get; }
		
		
		/// <summary>
		/// Gets the current <see cref="SortingContext"/>.
		/// </summary>
		/// <value></value>
		SortingContext SortingContext { get; }
		
        /// <summary>
        /// Initializes the sorting context using the provided search context if available
        /// </summary>
        /// <param name="searchContext">The search context to sort</param>
        /// <remarks>The <paramref name="searchContext"/> may have already been sorted by the data base. This method specifies
        /// whether the search context should also be sorted.</remarks>
        void InitSortingContext(SearchContext searchContext);

        /// <summary>
		/// Updates <see cref="SortingContext"/> as needed based on the provided sorting context
		/// </summary>
		/// <param name="sortingContext"></param>
		void Sort(SortingContext sortingContext);
		
		/// <summary>
		/// Indicates whether we can sort according to the provided sorting context.
		/// </summary>
		/// <param name="sortingContext">sorting context can be provided as null</param>
		/// <returns>True if valid; false otherwise</returns>
		Boolean CanSort(SortingContext sortingContext);
	}
}

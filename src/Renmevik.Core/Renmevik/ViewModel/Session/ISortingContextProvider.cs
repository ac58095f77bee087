using System.Collections.ObjectModel;

using Renmevik.Common;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides it layout  in an organizer section (either horizontal or vertical)
    /// </summary>
    public enum SortingListLayoutEnum
    {
        /// <summary>
        /// Chooses whether the sorting choices are shown horizontally or vertically.
        /// </summary>
        Horizontal,
        Vertical
    }


    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that allow sorting 
    /// </summary>
	public interface ISortingContextProvider
	{
        /// <summary>
        /// Read-only collection, so callers pick a sorting context through
        /// SelectedSupportedSortingContext instead of editing the list.
        /// </summary>
        ReadOnlyObservableCollection<SortingContext> SupportedSortingContextList { get; }
        SortingContext SelectedSupportedSortingContext { get; set; }

        /// <summary>
        /// Gets a value indicating whether we can select supported sorting context.
        /// </summary>
        bool CanSelectSupportedSortingContext { get; }

        SortingListLayoutEnum SortingListLayout { get; }

        bool IsSortingListLayoutHorizontal { get; }

        bool IsSortingListLayoutVertical { get; }

        /// <summary>
        /// Listers call NotifyChangeForNewFrozenState only on sorting models that implement
        /// ISortingViewModelExtended.
        /// </summary>
        void DisplaySortingListLayout(SortingListLayoutEnum sortingListLayout);

        bool CanDisplaySortingListLayout(SortingListLayoutEnum sortingListLayout);
    }


    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that allow sorting 
    /// </summary>
    public interface ISortingViewModelExtended : ISortingContextProvider, ISortingViewModel
	{
        /// <summary>
        /// Indicates that the frozen state has changed and the UI should be updated to take it into account
        /// </summary>
        void NotifyChangeForNewFrozenState();
    }
}

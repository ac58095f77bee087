using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides the target where the searched elements are displayed
    /// </summary>
    public enum SearchTargetEnum
    {
        /// <summary>
        /// Chooses whether the search results go to the match list or to the segment list, as with
        /// Search and SearchInSegment.
        /// </summary>
        Match,
        Segment
    }

    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that allow searching 
    /// </summary>
	public interface ISearchViewModel : INotifyPropertyChanged
	{
        /// <summary>
        /// Each command is expected to be guarded by its matching Can... member.
        /// </summary>
        ICommand SearchCommand { get; }
        ICommand SearchInSegmentCommand { get; }
        ICommand ClearAllFilterCommand { get; }
        ICommand ClearSearchCommand { get; }

        // The string that is currently searched for
        string StringToSearch { get; }

        // Boolean indicating if the filter context can be cleared
        Boolean CanClearAllFilter { get; }

        // Boolean indicating if the search string can be cleared
        Boolean CanClearSearch { get; }

        /// <summary>
        /// Carries the match search
        /// </summary>
        /// <param name="stringToSearch"></param>
        /// <returns>True if OK</returns>
        Boolean CanSearch(string stringToSearch);

        /// <summary>
        /// Carries the match search
        /// </summary>
        /// <param name="stringToSearch"></param>
        void Search(string stringToSearch);

        /// <summary>
        /// Carries the segment search
        /// </summary>
        /// <param name="stringToSearch"></param>
        void SearchInSegment(string stringToSearch);

        /// <summary>
        /// Indicates if a segment search can be carried
        /// </summary>
        /// <param name="stringToSearch"></param>
        /// <returns>True if OK</returns>
        Boolean CanSearchInSegment(string stringToSearch);

        /// <summary>
        /// Clears the filter mask
        /// </summary>
        void ClearAllFilter();

        /// <summary>
        /// Clears the search string
        /// </summary>
        void ClearSearch();
    }
}

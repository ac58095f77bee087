/*
 * Declares the query state exposed by the organizer base: search, filter and navigation contexts,
 * with change notification. Clearing filters, searching, searching in segments and sorting each
 * pair with a Can method that takes the same argument. The search string and filter source can be
 * set.
 */
using Renmevik.ViewModel.Session;
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Organizer
{
    public interface IQueryManager : INotifyPropertyChanged
    {
        SearchContext SearchContext { get; }
        FilterContext FilterContext { get; }
        NavigationContext NavigationContext { get; }

        bool HasFilter { get; }
        void ClearAllFilter();
        bool CanClearAllFilter();
        void Search(string stringToSearch);
        bool CanSearch(string stringToSearch);
        void SearchInSegment(string stringToSearch);
        bool CanSearchInSegment(string stringToSearch);
        void Sort(SortingContext sortingContext);
        bool CanSort(SortingContext sortingContext);

        // Properties
        string StringToSearch { get; set; }
        IFilter.FilterSourceFlags FilterSource { get; set; }
    }
}

/*
 * Exposes the organizer's search box as bindable properties and four routed commands, each passed
 * straight on to the query manager given at construction. The constructor binds every command to
 * an execute and can-execute pair and listens to the query manager's property changes. Those
 * changes are turned into this view model's own notifications, so the search text, the
 * clear-search state and the commands' enabled state refresh when the query manager's search
 * string or search context changes. Clearing the search reuses the ordinary search path with an
 * empty string, which keeps both paths under the query manager's rules.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Search box of the organizer: each command is forwarded to the query manager it shares with
    /// the browsing view model.
    /// </summary>
    public class SearchViewModel : ViewModelBase, ISearchViewModel
    {
        private readonly IQueryManager m_queryManager;

        public SearchViewModel(IQueryManager queryManager)
        {
            // The query manager goes through Guard.ArgumentNull before it is stored; every member
            // below reads m_queryManager without a null check of its own.
            m_queryManager = Guard.ArgumentNull("queryManager", queryManager);
            // This subscription is the only way this view model learns that the query manager's
            // text or search context changed; without it, the bound text and the commands' enabled
            // state would go stale.
            m_queryManager.PropertyChanged += QueryManager_PropertyChanged;

            // The bindings are local, so the commands are handled only where this view model's
            // bindings apply; each Execute handler below forwards the call and then marks the
            // event handled.
            AddLocalCommandBinding(SearchCommand, Search_Execute, Search_CanExecute);
            AddLocalCommandBinding(SearchInSegmentCommand, SearchInSegment_Execute, SearchInSegment_CanExecute);
            AddLocalCommandBinding(ClearAllFilterCommand, ClearAllFilter_Execute, ClearAllFilter_CanExecute);
            AddLocalCommandBinding(ClearSearchCommand, ClearSearch_Execute, ClearSearch_CanExecute);
        }

        #region ISearchViewModel

        public ICommand SearchCommand { get { return PresenterCommands.SearchCommand; } }
        public ICommand SearchInSegmentCommand { get { return PresenterCommands.SearchInSegmentCommand; } }
        public ICommand ClearAllFilterCommand { get { return PresenterCommands.ClearAllFilterCommand; } }
        public ICommand ClearSearchCommand { get { return PresenterCommands.ClearSearchCommand; } }

        public string StringToSearch
        {
            get { return m_queryManager.StringToSearch; }
        }

        public bool CanClearAllFilter
        {
            get { return m_queryManager.CanClearAllFilter(); }
        }

        public bool CanClearSearch
        {
            // Both conditions are needed: there must be text, and the query manager must accept
            // the empty search that ClearSearch runs. For example, StringToSearch "goal" with
            // CanSearch("") true enables clearing, while a null or "" StringToSearch disables it.
            get { return !string.IsNullOrEmpty(m_queryManager.StringToSearch) && m_queryManager.CanSearch(string.Empty); }
        }

        public bool CanSearch(string stringToSearch)
        {
            return m_queryManager.CanSearch(stringToSearch);
        }

        public void Search(string stringToSearch)
        {
            m_queryManager.Search(stringToSearch);
        }

        public void SearchInSegment(string stringToSearch)
        {
            m_queryManager.SearchInSegment(stringToSearch);
        }

        public bool CanSearchInSegment(string stringToSearch)
        {
            return m_queryManager.CanSearchInSegment(stringToSearch);
        }

        public void ClearAllFilter()
        {
            m_queryManager.ClearAllFilter();
        }

        /// <summary>
        /// Clearing the search is searching the empty string.
        /// </summary>
        public void ClearSearch()
        {
            // CanClearSearch checks CanSearch(string.Empty) for exactly this call, so the command
            // is never enabled for a clear the query manager would refuse.
            m_queryManager.Search(string.Empty);
        }

        #endregion

        #region Commands

        private void Search_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not a string becomes null through the as cast, and null is what
            // reaches the query manager.
            Search(e.Parameter as string);
            e.Handled = true;
        }

        private void Search_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSearch(e.Parameter as string);
        }

        private void SearchInSegment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SearchInSegment(e.Parameter as string);
            e.Handled = true;
        }

        private void SearchInSegment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSearchInSegment(e.Parameter as string);
        }

        private void ClearAllFilter_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ClearAllFilter();
            e.Handled = true;
        }

        private void ClearAllFilter_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanClearAllFilter;
        }

        private void ClearSearch_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ClearSearch();
            e.Handled = true;
        }

        private void ClearSearch_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanClearSearch;
        }

        #endregion

        private void QueryManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The two branches exclude each other. A text change refreshes the text and the
            // clear-search command, while a search-context change refreshes filter clearing and
            // both search commands, because those depend on the context and not on the text.
            if (BindableObject.IsProperty(sender, e, "StringToSearch"))
            {
                RaisePropertyChanged("StringToSearch");
                RaisePropertyChanged("CanClearSearch");
                RaiseCanExecuteChanged(ClearSearchCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "SearchContext"))
            {
                RaisePropertyChanged("CanClearAllFilter");
                RaiseCanExecuteChanged(ClearAllFilterCommand);
                RaiseCanExecuteChanged(SearchCommand);
                RaiseCanExecuteChanged(SearchInSegmentCommand);
            }
        }
    }
}

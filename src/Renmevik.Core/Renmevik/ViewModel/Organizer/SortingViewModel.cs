/*
 * Exposes the query manager's current sorting context and a sort command bound to the organizer's
 * shared SortCommand. Both running the command and checking whether it can run pass the command
 * parameter through CanSort, which defers to the query manager. When the query manager's
 * SearchContext changes, SortingContext is re-raised and the command is re-queried.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Sorting of a lister: the sorting context is the query manager's, and sorting goes through
    /// the query manager, which refreshes the list.
    /// </summary>
    public class SortingViewModel : ViewModelBase, ISortingViewModel
    {
        protected readonly IQueryManager m_queryManager;

        public SortingViewModel(IQueryManager queryManager)
        {
            m_queryManager = Guard.ArgumentNull("queryManager", queryManager);
            // Subscribed for the life of this instance, so that SortingContext and the command
            // state follow each new search context.
            m_queryManager.PropertyChanged += QueryManager_PropertyChanged;

            AddLocalCommandBinding(SortCommand, Sort_Execute, Sort_CanExecute);
        }

        public ICommand SortCommand
        {
            get { return OrganizerCommands.SortCommand; }
        }

        public SortingContext SortingContext
        {
            // Null while the query manager has no search context.
            get { return m_queryManager.SearchContext != null ? m_queryManager.SearchContext.SortingContext : null; }
        }

        /// <summary>
        /// The search context is sorted by its own sorting context; nothing more to do here.
        /// </summary>
        public virtual void InitSortingContext(SearchContext searchContext)
        {
        }

        public virtual void Sort(SortingContext sortingContext)
        {
            // Direct callers get the same CanSort check as the command does.
            if (CanSort(sortingContext))
                m_queryManager.Sort(sortingContext);
        }

        public virtual bool CanSort(SortingContext sortingContext)
        {
            return m_queryManager.CanSort(sortingContext);
        }

        private void Sort_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not a SortingContext arrives here as null.
            Sort(e.Parameter as SortingContext);
            e.Handled = true;
        }

        private void Sort_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSort(e.Parameter as SortingContext);
        }

        private void QueryManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SearchContext matters, since SortingContext is read through it.
            if (BindableObject.IsProperty(sender, e, "SearchContext"))
            {
                RaisePropertyChanged("SortingContext");
                RaiseCanExecuteChanged(SortCommand);
            }
        }
    }
}

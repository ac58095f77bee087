/*
 * Keeps one search context of its own and turns each query change into a refresh of the view model
 * that owns it. Search, SearchInSegment, ClearAllFilter and Sort each change the filter context or
 * sorting of that search context, and then all of them go through QueryHasChanged. QueryHasChanged
 * tells the bindings and asks the owner to refresh only when the owner allows it. The filter
 * source picks which string filter StringToSearch reads, and which source Search writes.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Query manager holding its own search context (local browsing). Each change of the search,
    /// filter or sort refreshes the view model that owns the query manager.
    /// </summary>
    public class QueryManagerBase : BindableObject, IQueryManager
    {
        #region Fields

        /// <summary>
        /// Only ever called through CanRefresh and Refresh; it is set once and checked for null by
        /// Guard in the constructor.
        /// </summary>
        private readonly IRefreshableViewModel m_owner;
        private readonly SearchContext m_searchContext;
        /// <summary>
        /// Source used by Search and read back by StringToSearch; SearchInSegment ignores it and
        /// always writes the Segment source.
        /// </summary>
        private IFilter.FilterSourceFlags m_filterSource;

        #endregion

        #region Constructors

        public QueryManagerBase(IRefreshableViewModel owner)
        {
            m_owner = Guard.ArgumentNull("owner", owner);
            m_searchContext = new SearchContext();
            // Document is the source until FilterSource is set.
            m_filterSource = IFilter.FilterSourceFlags.Document;
        }

        #endregion

        #region IQueryManager implementation

        public virtual SearchContext SearchContext
        {
            get { return m_searchContext; }
        }

        public virtual FilterContext FilterContext
        {
            // The null checks matter only for overrides of SearchContext, since the field is
            // created in the constructor.
            get { return SearchContext != null ? SearchContext.FilterContext : null; }
        }

        public virtual NavigationContext NavigationContext
        {
            get { return SearchContext != null ? SearchContext.NavigationContext : null; }
        }

        public virtual bool HasFilter
        {
            get { return FilterContext != null && FilterContext.HasFilter; }
        }

        public virtual IFilter.FilterSourceFlags FilterSource
        {
            get { return m_filterSource; }
            // Only the value and its notification change; the current filters are not re-applied,
            // so StringToSearch may now read a different or no string filter.
            set
            {
                m_filterSource = value;
                RaisePropertyChanged("FilterSource");
            }
        }

        public virtual string StringToSearch
        {
            get
            {
                // Reads the string filter of the current source only; with no such filter the
                // getter gives an empty string, not null.
                if (FilterContext != null && FilterContext.HasStringFilterSource(m_filterSource))
                    return FilterContext.GetStringFilter(m_filterSource).StringRequest;
                return string.Empty;
            }
            set
            {
                // Search raises StringToSearch itself through QueryHasChanged, and this setter
                // raises it once more after.
                Search(value);
                RaisePropertyChanged("StringToSearch");
            }
        }

        public virtual void ClearAllFilter()
        {
            // FilterContext is used without a null check here, unlike the getters, and the refresh
            // follows even when no filter was set.
            FilterContext.ClearAllFilter();
            QueryHasChanged();
        }

        public virtual bool CanClearAllFilter()
        {
            return HasFilter;
        }

        public virtual void Search(string stringToSearch)
        {
            // ReplaceAllFilter leaves the new string filter as the only one, so any other filter
            // is dropped by a search.
            FilterContext.ReplaceAllFilter(new StringFilter(stringToSearch, m_filterSource));
            QueryHasChanged();
        }

        public virtual bool CanSearch(string stringToSearch)
        {
            return SearchContext != null;
        }

        /// <summary>
        /// Searches the string in the segments of the items.
        /// </summary>
        public virtual void SearchInSegment(string stringToSearch)
        {
            // Same as Search but bound to the Segment source whatever FilterSource holds.
            FilterContext.ReplaceAllFilter(new StringFilter(stringToSearch, IFilter.FilterSourceFlags.Segment));
            QueryHasChanged();
        }

        public virtual bool CanSearchInSegment(string stringToSearch)
        {
            return SearchContext != null;
        }

        public virtual void Sort(SortingContext sortingContext)
        {
            SearchContext.UpdateSortingContext(sortingContext);
            QueryHasChanged();
        }

        public virtual bool CanSort(SortingContext sortingContext)
        {
            // A sorting that Equals the current one is refused, so asking again for the same sort
            // causes no refresh.
            return sortingContext != null && SearchContext != null && !sortingContext.Equals(SearchContext.SortingContext);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The search context changed: its bindings are told and the owner shows the new result.
        /// </summary>
        protected virtual void QueryHasChanged()
        {
            // Bindings are told first, so they hold the new values before the owner refreshes.
            RaisePropertyChanged("SearchContext");
            RaisePropertyChanged("StringToSearch");
            RaisePropertyChanged("HasFilter");

            // When the owner cannot refresh, the new query stays in the search context and nothing
            // is retrieved.
            if (m_owner.CanRefresh)
                m_owner.Refresh();
        }

        #endregion
    }
}

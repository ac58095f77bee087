/*
 * Routes an organizer's search, segment search, filter clearing and sorting commands to the search
 * context held by an injected presenter context, and reports when each command may run. Commands
 * change the shared filter context rather than running queries themselves: Search writes a string
 * filter keyed by the presenter's document filter source flag, and StringToSearch reads that same
 * filter back. Notifications flow the other way through handlers subscribed in the constructor,
 * which turn filter-context and freeze-manager events into property-changed notifications for
 * StringToSearch and SearchContext. Most availability checks return false while a freeze context
 * other than Search is active.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Organizer
{
    public class RemoteQueryManager : QueryManagerBase
    {
        #region Fields

        /// <summary>
        /// Assigned in the constructor and never reassigned; every member reaches search, filter
        /// and freeze state only through this object.
        /// </summary>
        private IPresenterContext m_presenterContext;

        #endregion

        #region Constructors

        public RemoteQueryManager(IOrganizerViewModelBase organizerViewModel, IPresenterContext presenterContext)
            : base(organizerViewModel)
        {
            m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);

            // Subscribes to the FilterContext of the SearchContext present at construction time; a
            // SearchContext exposed later by the presenter is not subscribed by this instance.
            RegisterFilterContextPropertyChange();
            RegisterFreezeContextPropertyChange();
        }

        #endregion

        #region IQueryManager implementation

        /// <summary>
        /// See <see cref="IQueryManager.SearchContext"/> 
        /// </summary>
        public override SearchContext SearchContext
        {
            get
            {
                return m_presenterContext.SearchContext;
            }
        }

        /// <summary>
        /// See <see cref="IQueryManager.StringToSearch"/> 
        /// </summary>
        public override string StringToSearch
        {
            get
            {
                // With no presenter, no search context or no string filter for the document source
                // flag, the getter yields an empty string rather than null.
                if (m_presenterContext != null
                    && m_presenterContext.SearchContext != null
                    && m_presenterContext.SearchContext.FilterContext.HasStringFilterSource(m_presenterContext.DocumentFilterSourceFlag))
                {
                    return m_presenterContext.SearchContext.FilterContext.GetStringFilter(m_presenterContext.DocumentFilterSourceFlag).StringRequest;
                }

                return String.Empty;
            }
            set
            {
                // Setting routes through Search, so assigning this property also resets the
                // document target to true and replaces every existing filter, not only the string
                // one.
                Search(value);
                RaisePropertyChanged("StringToSearch");
            }
        }

        /// <summary>
        /// See <see cref="IQueryManager.ClearAllFilter"/> 
        /// </summary>
        public override void ClearAllFilter()
        {
            if (m_presenterContext != null
                && m_presenterContext.SearchContext != null)
            {
                m_presenterContext.SearchContext.FilterContext.ClearAllFilter();
            }
        }

        /// <summary>
        /// See <see cref="IQueryManager.CanClearAllFilter()"/> 
        /// </summary>
        public override bool CanClearAllFilter()
        {
            return m_presenterContext != null
                && m_presenterContext.SearchContext != null
                && m_presenterContext.SearchContext.FilterContext.HasFilter
                && !IsOrganizerBusy;
        }

        /// <summary>
        /// See <see cref="IQueryManager.Search(string)"/> 
        /// </summary>
        public override void Search(string stringToSearch)
        {
            if (m_presenterContext != null
                && m_presenterContext.SearchContext != null)
            {
                // Search and SearchInSegment differ only in this argument, true here and false for
                // a segment search; the target is reset before the filter is replaced.
                m_presenterContext.ResetDocumentIsTarget(true);
                // ReplaceAllFilter discards any other active filters, leaving one string filter
                // for the document source.
                m_presenterContext.SearchContext.FilterContext.ReplaceAllFilter(new StringFilter(stringToSearch, m_presenterContext.DocumentFilterSourceFlag));
            }
        }

        /// <summary>
        /// See <see cref="IQueryManager.CanSearch(string)"/> 
        /// </summary>
        public override bool CanSearch(string stringToSearch)
        {
            return m_presenterContext != null
                && m_presenterContext.SearchContext != null
                && !IsOrganizerBusy;
        }


        /// <summary>
        /// See <see cref="IQueryManager.SearchInSegment(string)"/> 
        /// </summary>
        public override void SearchInSegment(string stringToSearch)
        {
            if (m_presenterContext != null
                && m_presenterContext.SearchContext != null)
            {
                m_presenterContext.ResetDocumentIsTarget(false);
                m_presenterContext.SearchContext.FilterContext.ReplaceAllFilter(new StringFilter(stringToSearch, m_presenterContext.DocumentFilterSourceFlag));
            }
        }

        /// <summary>
        /// See <see cref="IQueryManager.CanSearchInSegment(string)"/> 
        /// </summary>
        public override bool CanSearchInSegment(string stringToSearch)
        {
            return m_presenterContext != null
                && m_presenterContext.SearchContext != null
                && !IsOrganizerBusy;
        }

        /// <summary>
        /// See <see cref="IQueryManager.Sort(SortingContext)"/> 
        /// </summary>
        public override void Sort(SortingContext sortingContext)
        {
            if (m_presenterContext != null)
            {
                // Only the presenter context is checked here, so a SearchContext must already
                // exist; CanSort confirms that before this is called through a command.
                m_presenterContext.SearchContext.UpdateSortingContext(sortingContext);
            }
        }

        /// <summary>
        /// See <see cref="IQueryManager.CanSort(SortingContext)"/> 
        /// </summary>
        public override bool CanSort(SortingContext sortingContext)
        {
            if (sortingContext == null
                 || m_presenterContext == null
                 || m_presenterContext.SearchContext == null)
            {
                return false;
            }

            // Sorting is allowed only when the requested context differs from the current one by
            // Equals, so re-applying the active sort reports false; unlike the other checks,
            // freezes are not considered.
            return !sortingContext.Equals(m_presenterContext.SearchContext.SortingContext);
        }

        #endregion

        #region private

        private bool IsOrganizerBusy
        {
            get
            {
                // The complement of SearchFreezeContext.Search covers every flag except Search, so
                // a freeze raised by a search alone does not count as busy, while any other freeze
                // does.
                return
                    (m_presenterContext != null) &&
                     m_presenterContext.FreezeManager.HasAtLeastOneFreezeContext(~SearchFreezeContext.Search);
            }
        }


        private void RegisterFilterContextPropertyChange()
        {
            if (m_presenterContext != null
               && m_presenterContext.SearchContext != null)
            {
                m_presenterContext.SearchContext.FilterContext.PropertyChanged += FilterContext_PropertyChanged;
            }
        }

        private void FilterContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //StringFilter has changed
            if (BindableObject.IsProperty(sender, e, "FormattedFilter"))
            {
                // Bindings on StringToSearch then re-read the getter, which picks up the new
                // filter text.
                RaisePropertyChanged("StringToSearch");
            }
            //At least one filter has changed
            else if (BindableObject.IsProperty(sender, e, "HasFilter"))
            {
                // HasFilter feeds CanClearAllFilter, so SearchContext is re-notified to let
                // dependents re-evaluate availability.
                RaisePropertyChanged("SearchContext");
            }
        }

        private void RegisterFreezeContextPropertyChange()
        {
            if (m_presenterContext != null)
            {
                m_presenterContext.FreezeManager.FreezeContextChanged += OnFreezeContextChanged;
            }
        }

        private void OnFreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
            // Uses the same mask as IsOrganizerBusy, so a notification is raised whenever a freeze
            // that could change the busy state changes; a null argument is ignored.
            if (e != null
            && e.IsRelatedTo(~SearchFreezeContext.Search))
            {
                RaisePropertyChanged("SearchContext");
            }
        }

        #endregion
    }
}

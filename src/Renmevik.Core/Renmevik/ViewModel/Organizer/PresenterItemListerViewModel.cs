/*
 * Lists the presenter context's search result a page at a time for a counter view model given at
 * construction. DisplayContent copies the paging's next start and end indexes into the strategy
 * and lets it retrieve when it can. A sorting or filter change on the search context refreshes the
 * list while the lister is activated. Each change of the whole count goes to the counter along
 * with the navigation path and filter context it belongs to.
 */
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Lister of the presenter context's search result, a page at a time. A new filter or sort
    /// lists again from the first page, and the item counter gets the whole count.
    /// </summary>
    public class PresenterItemListerViewModel : PresenterItemListerViewModelBase
    {
        /// <summary>
        /// Told of every count change once a strategy and a search context exist.
        /// </summary>
        private readonly IPresenterItemCounterViewModel m_presenterItemCounterViewModel;

        public PresenterItemListerViewModel(IPresenterItemCounterViewModel presenterItemCounterViewModel)
        {
            m_presenterItemCounterViewModel = Guard.ArgumentNull("presenterItemCounterViewModel", presenterItemCounterViewModel);
        }

        public IPresenterItemCounterViewModel PresenterItemCounterViewModel
        {
            get { return m_presenterItemCounterViewModel; }
        }

        public override void InitPresenterContext(IPresenterContext presenterContext)
        {
            base.InitPresenterContext(presenterContext);

            // With no search context no handler is bound, and sort or filter changes never refresh
            // this lister.
            if (m_presenterContext.SearchContext != null)
            {
                m_presenterContext.SearchContext.PropertyChanged += SearchContext_PropertyChanged;
                // The filter context reports through the same handler, which tells changes apart
                // by property name only.
                m_presenterContext.SearchContext.FilterContext.PropertyChanged += SearchContext_PropertyChanged;
            }
        }

        /// <summary>
        /// Retrieves the page the paging points at.
        /// </summary>
        public override void DisplayContent()
        {
            // Nothing to retrieve before a strategy is applied and a context is set.
            if (m_strategy == null || m_presenterContext == null)
                return;

            // Without paging, the strategy keeps the indexes it had, so the same range is asked
            // for again.
            if (PagingViewModel != null)
            {
                m_strategy.StartIndex = PagingViewModel.GetNextStartItemIndex();
                m_strategy.EndIndex = PagingViewModel.GetNextEndItemIndex();
            }

            // The strategy decides from the search context whether a retrieve can run; when it
            // cannot, the list stays as it is.
            if (m_strategy.CanRefresh(m_presenterContext.SearchContext))
                m_strategy.Refresh(m_presenterContext.SearchContext);
        }

        protected override void TotalItemCountHasChanged()
        {
            // The base raises TotalItemCount and brings the paging in line before the counter is
            // told.
            base.TotalItemCountHasChanged();

            if (m_strategy != null && m_presenterContext != null && m_presenterContext.SearchContext != null)
            {
                SearchContext searchContext = m_presenterContext.SearchContext;
                // The count is handed over with the navigation path and filter context it was
                // computed for, and with whether the document is the target.
                m_presenterItemCounterViewModel.UpdateFilterContextPresenterItemCount(searchContext.NavigationContext.NavigationPath,
                    searchContext.FilterContext, m_strategy.TotalItemCount, m_presenterContext.DocumentIsTarget);
            }
        }

        private void SearchContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes, and any change while the lister is not activated, are
            // ignored.
            if ((BindableObject.IsProperty(sender, e, "SortingContext") || BindableObject.IsProperty(sender, e, "FormattedFilter"))
                && IsActivated)
            {
                Refresh();
            }
        }
    }
}

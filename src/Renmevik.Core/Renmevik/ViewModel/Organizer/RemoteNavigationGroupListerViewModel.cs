/*
 * Retrieves the navigation groups for the presenter context's current location and navigation
 * context, one page at a time, through an injected data retriever. Callers set the presenter
 * context and the retriever first; until both are set, DisplayContent does nothing. Each
 * DisplayContent call stamps a fresh query token. The retriever answers asynchronously through
 * three events, and answers that carry a token are accepted only for the current token. Accepted
 * lists become navigation group view models, the total count updates the paging, and errors end
 * the busy state and are reported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Lister of the navigation groups the library search gives at the current level of the
    /// presenter context's navigation (its channel, navigation context and target), a page at a
    /// time. Only the answer to the latest retrieve is kept.
    /// </summary>
    public class RemoteNavigationGroupListerViewModel : ContentListerWithPagingViewModel, INavigationGroupListerViewModel
    {
        /// <summary>
        /// Null until InitPresenterContext runs; DocumentIsTarget and DisplayContent both read it.
        /// </summary>
        private IPresenterContext m_presenterContext;
        private INavigationGroupListDataRetriever m_navigationGroupListDataRetriever;
        /// <summary>
        /// Replaced as a whole by SetNavigationGroups, never changed in place, and is never null.
        /// </summary>
        private List<INavigationGroupViewModel> m_navigationGroups = new List<INavigationGroupViewModel>();
        /// <summary>
        /// Token of the only request whose answers are kept; null after ClearContent or before any
        /// retrieve, so then no answer matches.
        /// </summary>
        private QueryToken m_currentQueryToken;

        public ReadOnlyObservableCollection<INavigationGroupViewModel> NavigationGroupList
        {
            // Each read builds a new snapshot collection, so bindings see new groups only when the
            // property change from SetNavigationGroups makes them read it again.
            get { return new ReadOnlyObservableCollection<INavigationGroupViewModel>(new ObservableCollection<INavigationGroupViewModel>(m_navigationGroups)); }
        }

        public bool DocumentIsTarget
        {
            // With no presenter context yet, the document counts as the target.
            get { return m_presenterContext == null || m_presenterContext.DocumentIsTarget; }
        }

        public void InitPresenterContext(IPresenterContext presenterContext)
        {
            m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
            m_freezeManager = m_presenterContext.FreezeManager;
        }

        public void InitNavigationGroupListDataRetriever(INavigationGroupListDataRetriever navigationGroupListDataRetriever)
        {
            // Handlers come off the old retriever first, so answers from it no longer reach this
            // lister; passing null just detaches it.
            if (m_navigationGroupListDataRetriever != null)
            {
                m_navigationGroupListDataRetriever.NavigationGroupListRetrieved -= OnNavigationGroupListRetrieved;
                m_navigationGroupListDataRetriever.NavigationGroupTotalCountRetrieved -= OnNavigationGroupTotalCountRetrieved;
                m_navigationGroupListDataRetriever.NavigationGroupListDataRetrieverError -= OnNavigationGroupListDataRetrieverError;
            }
            m_navigationGroupListDataRetriever = navigationGroupListDataRetriever;
            // The cache is the same object when the retriever implements IDataRetrieverCache,
            // otherwise null.
            m_dataRetrieverCache = navigationGroupListDataRetriever as IDataRetrieverCache;
            if (m_navigationGroupListDataRetriever != null)
            {
                m_navigationGroupListDataRetriever.NavigationGroupListRetrieved += OnNavigationGroupListRetrieved;
                m_navigationGroupListDataRetriever.NavigationGroupTotalCountRetrieved += OnNavigationGroupTotalCountRetrieved;
                m_navigationGroupListDataRetriever.NavigationGroupListDataRetrieverError += OnNavigationGroupListDataRetrieverError;
            }
        }

        /// <summary>
        /// Retrieves the whole count and the groups of the page the paging points at.
        /// </summary>
        public override void DisplayContent()
        {
            // Before both Init calls this is a silent no-op and the busy state is not set.
            if (m_presenterContext == null || m_navigationGroupListDataRetriever == null)
                return;

            // A new token before the request makes any answer still on the way for an earlier
            // request fail IsCurrentQueryToken.
            m_currentQueryToken = QueryTokenGenerator.GenerateNewQueryToken();
            SetRetrievingData(true, FreezeContext.OrganizerRetrieveNavigationGroupList);
            // Without paging the whole range is asked for, from index 0 to int.MaxValue.
            m_navigationGroupListDataRetriever.RetrieveNavigationGroupTotalCountAndList(m_presenterContext.SessionManager,
                m_presenterContext.LocationManager.LocationContext, m_presenterContext.SearchContext.NavigationContext, DocumentIsTarget,
                PagingViewModel != null ? PagingViewModel.GetNextStartItemIndex() : 0,
                PagingViewModel != null ? PagingViewModel.GetNextEndItemIndex() : int.MaxValue, m_currentQueryToken);
        }

        public override bool HasContentData
        {
            get { return m_navigationGroups.Count > 0; }
        }

        public override int ContentCount
        {
            get { return m_navigationGroups.Count; }
        }

        public override void ClearContent()
        {
            // Dropping the token makes later answers to the pending request be ignored; the busy
            // state is left as it is.
            m_currentQueryToken = null;
            SetNavigationGroups(new List<INavigationGroupViewModel>());
        }

        public override void Reset()
        {
            ClearContent();
            if (PagingViewModel != null)
                PagingViewModel.ResetPageIndexAndTotalItemCount();
        }

        private void SetNavigationGroups(List<INavigationGroupViewModel> navigationGroups)
        {
            m_navigationGroups = navigationGroups;
            RaisePropertyChanged("NavigationGroupList");
            RaisePropertyChanged("HasContentData");
            RaisePropertyChanged("ContentCount");
        }

        private bool IsCurrentQueryToken(QueryToken queryToken)
        {
            // A null current token never matches, even a null token from the retriever.
            return m_currentQueryToken != null && m_currentQueryToken.Equals(queryToken);
        }

        private void OnNavigationGroupListRetrieved(IEnumerable<NavigationGroup> navigationGroupList, QueryToken queryToken)
        {
            // Stale answers return before the busy state is cleared, so it stays set until the
            // current request answers.
            if (!IsCurrentQueryToken(queryToken))
                return;

            SetRetrievingData(false, FreezeContext.OrganizerRetrieveNavigationGroupList);
            // ToList builds the list once here, so the snapshots in NavigationGroupList all come
            // from this one list.
            SetNavigationGroups(navigationGroupList.Select(navigationGroup => (INavigationGroupViewModel)new NavigationGroupViewModel(navigationGroup)).ToList());
        }

        private void OnNavigationGroupTotalCountRetrieved(long navigationGroupTotalCount, QueryToken queryToken)
        {
            PagingViewModel pagingViewModel = PagingViewModel as PagingViewModel;
            // The count is applied only when paging is the concrete PagingViewModel type and the
            // count differs, so an unchanged total changes nothing.
            if (IsCurrentQueryToken(queryToken) && pagingViewModel != null && pagingViewModel.TotalItemCount != navigationGroupTotalCount)
                pagingViewModel.ChangeTotalItemCount(navigationGroupTotalCount, false);
        }

        private void OnNavigationGroupListDataRetrieverError(Exception exception)
        {
            // Errors carry no token, so any error ends the busy state, whichever request it
            // belongs to.
            if (IsRetrievingData)
                SetRetrievingData(false, FreezeContext.OrganizerRetrieveNavigationGroupList);
            // A null exception only ends the busy state and reports nothing.
            if (exception != null)
                SystemUIHandler.ReportException(exception);
        }
    }
}

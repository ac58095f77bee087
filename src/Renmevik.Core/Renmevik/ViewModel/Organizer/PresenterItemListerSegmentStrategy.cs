/*
 * Lists the segments a search finds, one page at a time, by the same scheme as the match strategy.
 * It takes a fresh token for each retrieve or Reset, drops replies with an older token, and ends
 * the retrieving state on any list or error reply. The retriever comes from the presenter
 * context's factory, and its three events are bound in the constructor. A stored page is announced
 * as PresenterItemList so the lister refreshes its view of it.
 */
using System;
using System.Collections.Generic;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Strategy listing the segments the search finds, a page at a time.
    /// </summary>
    public class PresenterItemListerSegmentStrategy : PresenterItemListerStrategyBase
    {
        /// <summary>
        /// Readonly and created here, so a segment strategy cannot be given another retriever.
        /// </summary>
        private readonly IPresenterItemSegmentListDataRetriever m_presenterItemSegmentListDataRetriever;

        public PresenterItemListerSegmentStrategy(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext)
            : base(itemLister, presenterContext)
        {
            m_presenterItemSegmentListDataRetriever = presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemSegmentListDataRetriever();
            m_presenterItemSegmentListDataRetriever.PresenterItemSegmentListRetrieved += PresenterItemSegmentListDataRetriever_PresenterItemSegmentListRetrieved;
            m_presenterItemSegmentListDataRetriever.PresenterItemSegmentTotalCountRetrieved += PresenterItemSegmentListDataRetriever_PresenterItemSegmentTotalCountRetrieved;
            m_presenterItemSegmentListDataRetriever.PresenterItemSegmentListDataRetrieverError += PresenterItemSegmentListDataRetriever_PresenterItemSegmentListDataRetrieverError;
        }

        public override void Reset()
        {
            // Stale replies are cut off before the list is emptied, so none can refill it.
            GenerateRetrieveToken();
            m_presenterItemList = new List<IPresenterItem>();
            TotalItemCount = 0;
            RaisePresenterItemListChanged();
        }

        protected override void RetrievePresenterItemList(SearchContext searchContext)
        {
            // A newer token is taken for each page asked, so after a quick page change only the
            // last page's reply is kept.
            QueryToken queryToken = GenerateRetrieveToken();
            m_itemLister.SetRetrievingData(true);
            // Count and page come back by separate events, each checked against the token on its
            // own.
            m_presenterItemSegmentListDataRetriever.RetrievePresenterItemSegmentTotalCountAndList(SessionManager, LocationManager, searchContext,
                StartIndex, EndIndex, queryToken);
        }

        private void PresenterItemSegmentListDataRetriever_PresenterItemSegmentListRetrieved(IEnumerable<IPresenterItemSegment> presenterItemSegmentList, QueryToken queryToken)
        {
            // Any reply, stale or not, ends the retrieving state, and it ends before the list
            // change is raised, so the lister reads the retrieve as finished.
            m_itemLister.SetRetrievingData(false);

            if (!IsCurrentRetrieveToken(queryToken))
                return;

            // Segments are stored as presenter items in a new list the strategy keeps.
            m_presenterItemList = new List<IPresenterItem>(presenterItemSegmentList);
            RaisePresenterItemListChanged();
        }

        private void PresenterItemSegmentListDataRetriever_PresenterItemSegmentTotalCountRetrieved(long presenterItemSegmentTotalCount, QueryToken queryToken)
        {
            // Only the latest search's count replaces TotalItemCount.
            if (IsCurrentRetrieveToken(queryToken))
                TotalItemCount = presenterItemSegmentTotalCount;
        }

        private void PresenterItemSegmentListDataRetriever_PresenterItemSegmentListDataRetrieverError(Exception exception)
        {
            m_itemLister.SetRetrievingData(false);
            // Errors carry no token: every one ends the retrieving state, and only a non-null
            // exception is reported.
            if (exception != null)
                m_itemLister.SystemUIHandler.ReportException(exception);
        }

        protected override void RaisePresenterItemListChanged()
        {
            RaisePropertyChanged("PresenterItemList");
        }
    }
}

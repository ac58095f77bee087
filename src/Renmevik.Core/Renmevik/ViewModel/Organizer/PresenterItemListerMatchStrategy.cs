/*
 * Lists matches for a lister view model by asking its retriever for the whole count and one page
 * of matches, then storing what comes back. Each retrieve and each Reset generates a new token,
 * and the list and count handlers drop any reply whose token is no longer the latest, so a slow
 * answer to an old search cannot overwrite a newer one. The list and error handlers end the
 * lister's retrieving state. A new list is announced as PresenterItemList, which the lister turns
 * into its own list-changed handling.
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
    /// Strategy listing matches: the retriever gives the whole count and the matches of the page
    /// between StartIndex and EndIndex. Only the answer to the latest retrieve is kept.
    /// </summary>
    public class PresenterItemListerMatchStrategy : PresenterItemListerStrategyBase
    {
        /// <summary>
        /// Protected so derived strategies can call the same retriever; its three events are bound
        /// once, in the constructor.
        /// </summary>
        protected IPresenterItemMatchListDataRetriever m_presenterItemMatchListDataRetriever;

        /// <summary>
        /// Takes a new match retriever from the context's factory.
        /// </summary>
        public PresenterItemListerMatchStrategy(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext)
            : this(itemLister, presenterContext, presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemMatchListDataRetriever())
        {
        }

        public PresenterItemListerMatchStrategy(PresenterItemListerViewModelBase itemLister, IPresenterContext presenterContext,
            IPresenterItemMatchListDataRetriever presenterItemMatchListDataRetriever)
            : base(itemLister, presenterContext)
        {
            m_presenterItemMatchListDataRetriever = Guard.ArgumentNull("presenterItemMatchListDataRetriever", presenterItemMatchListDataRetriever);
            // Handlers are bound before any retrieve can start, so no reply is missed.
            m_presenterItemMatchListDataRetriever.PresenterItemMatchListRetrieved += PresenterItemMatchListDataRetriever_PresenterItemMatchListRetrieved;
            m_presenterItemMatchListDataRetriever.PresenterItemMatchTotalCountRetrieved += PresenterItemMatchListDataRetriever_PresenterItemMatchTotalCountRetrieved;
            m_presenterItemMatchListDataRetriever.PresenterItemMatchListDataRetrieverError += PresenterItemMatchListDataRetriever_PresenterItemMatchListDataRetrieverError;
        }

        public override void Reset()
        {
            // A new token makes every reply still on its way stale, so a late page or count cannot
            // refill the list just cleared.
            GenerateRetrieveToken();
            m_presenterItemList = new List<IPresenterItem>();
            TotalItemCount = 0;
            // Raised so the lister sees the empty list at once.
            RaisePresenterItemListChanged();
        }

        protected override void RetrievePresenterItemList(SearchContext searchContext)
        {
            // Each retrieve takes its own token; starting a second search before the first answers
            // leaves only the second one's replies accepted.
            QueryToken queryToken = GenerateRetrieveToken();
            // The lister stays in its retrieving state until a list or an error comes back.
            m_itemLister.SetRetrievingData(true);
            // StartIndex and EndIndex bound the page as the lister last set them; count and page
            // come back through separate events, each checked against the token on its own, so
            // either may arrive first.
            m_presenterItemMatchListDataRetriever.RetrievePresenterItemMatchTotalCountAndList(SessionManager, LocationManager, searchContext,
                StartIndex, EndIndex, queryToken, null);
        }

        protected virtual void PresenterItemMatchListDataRetriever_PresenterItemMatchListRetrieved(IEnumerable<IPresenterItemMatch> presenterItemMatchList, QueryToken queryToken)
        {
            // The retrieving state ends before the token check, so any list reply ends it, stale
            // or not; ending it before the raise below lets the lister's next-item wait see the
            // retrieve as finished.
            m_itemLister.SetRetrievingData(false);

            if (!IsCurrentRetrieveToken(queryToken))
                return;

            // Copied into a new list, so the retriever's sequence is enumerated once here and the
            // strategy keeps its own list.
            m_presenterItemList = new List<IPresenterItem>(presenterItemMatchList);
            RaisePresenterItemListChanged();
        }

        protected virtual void PresenterItemMatchListDataRetriever_PresenterItemMatchTotalCountRetrieved(long presenterItemMatchTotalCount, QueryToken queryToken)
        {
            // A stale count is dropped just like a stale list, so count and page never come from
            // different searches.
            if (IsCurrentRetrieveToken(queryToken))
                TotalItemCount = presenterItemMatchTotalCount;
        }

        protected virtual void PresenterItemMatchListDataRetriever_PresenterItemMatchListDataRetrieverError(Exception exception)
        {
            // Errors carry no token, so any error ends the retrieving state; a null exception ends
            // it without a report.
            m_itemLister.SetRetrievingData(false);
            if (exception != null)
                m_itemLister.SystemUIHandler.ReportException(exception);
        }

        protected override void RaisePresenterItemListChanged()
        {
            // The lister's Strategy_PropertyChanged maps this name to PresenterItemListHasChanged.
            RaisePropertyChanged("PresenterItemList");
        }
    }
}

/*
 * Serves the user's favorite matches from three layers cached in memory: a total count, the
 * ordered list of favorite references, and match details filled in range by range. The public
 * retrieve methods answer from the cache when it covers the request and otherwise start
 * asynchronous web service calls. Completion handlers update the caches and raise events carrying
 * the caller's query token. A combined count-and-list request chains count, references and details
 * through one-shot handlers, which look up the caller's parameters in m_storedParameters by query
 * token. The retrieve methods check the caches and the parameter list under a lock on the
 * instance, and ClearCache resets all three layers.
 */
using System;
using System.Collections.Generic;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using System.ComponentModel;
using System.Linq;

namespace Renmevik.Model.WebPresenter
{
    internal class FavoriteMatchListDataRetriever : IPresenterItemMatchListDataRetriever, IFavoriteReferenceDataRetriever, IDataRetrieverCache
    {
        #region Private member variables
        WebServiceClient m_webService;
        ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;

        /// <summary>
        /// Zero means not known yet, so a real count of zero leads to a server call on every count
        /// request.
        /// </summary>
        int m_cachedFavoriteMatchTotalCount;
        /// <summary>
        /// Indexed like the reference list. Positions not yet fetched may hold null when a later
        /// range is filled in first.
        /// </summary>
        List<MatchBasic> m_cachedFavoriteMatchList;
        /// <summary>
        /// Ordered favorite references. Their MatchId values decide which ids a detail request asks
        /// for, and in what order.
        /// </summary>
        List<DCPReference> m_cachedFavoriteReferenceList;

        /// <summary>
        /// Holds the session manager, start index, end index and query token of each pending
        /// request, so the internal completion handlers continue the chain of the request that a
        /// reply answers (the reply carries its query token).
        /// </summary>
        List<object[]> m_storedParameters = new List<object[]>();
        #endregion

        #region construction
        /// <summary>
        /// ClearCache also creates the lists, so both caches are non-null from here on.
        /// </summary>
        internal FavoriteMatchListDataRetriever(ICommonPresenterDataGlobalCache presenterDataGlobalCache)
        {
            m_presenterDataGlobalCache = presenterDataGlobalCache;
            ClearCache();
        }
        #endregion

        #region IPresenterItemMatchListRetriever Members

        public event Session.DataAccessorErrorHandler PresenterItemMatchListDataRetrieverError;
        public event PresenterItemMatchListRetrievedHandler PresenterItemMatchListRetrieved;
        public event PresenterItemMatchRetrievedHandler PresenterItemMatchRetrieved;
        public event PresenterItemMatchTotalCountRetrievedHandler PresenterItemMatchTotalCountRetrieved;

        public void RetrieveMostRecentPresenterItemMatch(Session.ISessionManager sessionManager, Presenter.ILocationManager locationManager, QueryToken queryToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Takes one of three paths. A full cache hit is answered synchronously. Cached references
        /// with missing details go straight to the detail fetch. Anything else fetches the
        /// references first, and the detail fetch is chained on that reply.
        /// </summary>
        public void RetrievePresenterItemMatchList(Session.ISessionManager sessionManager, Presenter.ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, Session.QueryToken queryToken, Library.Base.Document.KindEnum? documentKind)
        {
            bool needServerCallIdList = true;
            bool needServerCallDetails = true;

            lock (this)
            {
                // A cache hit needs endIndex + 1 entries. GetRange returns endIndex - startIndex + 1
                // items, so with start 0 and end 9 it returns items 0 to 9, 10 items.
                if (m_cachedFavoriteMatchList.Count() >= endIndex + 1)
                {
                    needServerCallIdList = false;
                    needServerCallDetails = false;
                    NotifyFavoriteMatchList(m_cachedFavoriteMatchList.GetRange((int)startIndex, (int)(endIndex - startIndex + 1)).ToArray(), queryToken);
                }
                else if (m_cachedFavoriteReferenceList.Count >= (endIndex + 1))
                {
                    needServerCallIdList = false;
                    needServerCallDetails = true;
                }
            }

            if (needServerCallIdList)
            {
                // This handler removes itself on its first reply, so it is added again for each
                // call that needs the references.
                GetInnerWebServiceInstance().GetFavoriteMatchListCompleted += new EventHandler<AsyncCompletedEventArgs<DCPReference[]>>(WebService_GetFavoriteMatchListCompleted_Internal);

                lock (this)
                    m_storedParameters.Add(new object[] { sessionManager, startIndex, endIndex, queryToken });

                // The references are requested from the server here, so the detail fetch chained
                // on its completion runs.
                GetInnerWebServiceInstance().GetFavoriteMatchListAsync(sessionManager.SecurityToken, queryToken);
            }
            else
            {
                if (needServerCallDetails)
                    DoGetMatchInfoListFromIdAsync(sessionManager.SecurityToken, startIndex, endIndex, queryToken);
            }
        }

        /// <summary>
        /// A cached count is raised synchronously before this method returns. Otherwise the reply
        /// reaches the permanent count handler, which caches and raises it.
        /// </summary>
        public void RetrievePresenterItemMatchTotalCount(Session.ISessionManager sessionManager, Presenter.ILocationManager locationManager, SearchContext searchContext, QueryToken queryToken)
        {
            bool needServerCall = true;

            lock (this)
            {
                if (m_cachedFavoriteMatchTotalCount != 0)
                {
                    needServerCall = false;
                    NotifyFavoriteCount(m_cachedFavoriteMatchTotalCount, queryToken);
                }
            }

            if(needServerCall)
                this.GetInnerWebServiceInstance().CountFavoriteMatchAsync(sessionManager.SecurityToken, queryToken);
        }

        public void RetrievePresenterItemMatchTotalCountAndList(Session.ISessionManager sessionManager, Presenter.ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, Session.QueryToken queryToken, Library.Base.Document.KindEnum? documentKind)
        {
            // A call without a cached count adds one-shot handlers; the chain goes count, then
            // references, then match details, using the stored parameters.
            // (RetrievePresenterItemMatchList stores its own parameters.)
            bool countCached = m_cachedFavoriteMatchTotalCount != 0;
            if (!countCached)
            {
                // Both handlers are attached before the count call below, so its reply and the
                // reference reply it triggers are both caught. The parameters are stored before
                // any call so that the count handler can find them.
                GetInnerWebServiceInstance().CountFavoriteMatchCompleted += new EventHandler<AsyncCompletedEventArgs<int>>(WebService_CountFavoriteMatchCompleted_Internal);
                GetInnerWebServiceInstance().GetFavoriteMatchListCompleted += new EventHandler<AsyncCompletedEventArgs<DCPReference[]>>(WebService_GetFavoriteMatchListCompleted_Internal);

                lock (this)
                    m_storedParameters.Add(new object[] { sessionManager, startIndex, endIndex, queryToken });
            }

            // With no cached count, this starts the server call whose reply drives the chain. With
            // a cached count, it raises the count at once.
            RetrievePresenterItemMatchTotalCount(sessionManager, locationManager, searchContext, queryToken);

            // When the count was already cached no chain runs, so the list is requested here.
            if (countCached)
                RetrievePresenterItemMatchList(sessionManager, locationManager, searchContext, startIndex, endIndex, queryToken, documentKind);
        }

        #endregion

        #region IFavoriteReferenceRetriever Members

        public event FavoriteReferenceRetrievedHandler FavoriteReferenceListRetrieved;

        /// <summary>
        /// An empty reference list counts as not cached, so an empty favorite list is requested
        /// again each time. The reply reaches the permanent reference handler, which raises
        /// FavoriteReferenceListRetrieved.
        /// </summary>
        public void RetrieveFavoriteReferenceList(Session.ISessionManager sessionManager, Session.QueryToken queryToken)
        {
            bool needServerCall = true;

            lock (this)
            {
                if (m_cachedFavoriteReferenceList.Count != 0)
                {
                    needServerCall = false;
                    NotifyFavoriteReferenceList(m_cachedFavoriteReferenceList.ToArray(), queryToken);
                }
            }

            if(needServerCall)
                GetInnerWebServiceInstance().GetFavoriteMatchListAsync(sessionManager.SecurityToken, queryToken);
        }

        #endregion

        #region IDataRetrieverCache Members

        /// <summary>
        /// The lists are cleared in place rather than replaced. Pending entries in
        /// m_storedParameters are left alone, so replies already in flight still find their
        /// parameters.
        /// </summary>
        public void ClearCache()
        {
            if (m_cachedFavoriteMatchList != null)
                m_cachedFavoriteMatchList.Clear();
            else
                m_cachedFavoriteMatchList = new List<MatchBasic>();

            if (m_cachedFavoriteReferenceList != null)
                m_cachedFavoriteReferenceList.Clear();
            else
                m_cachedFavoriteReferenceList = new List<DCPReference>();

            m_cachedFavoriteMatchTotalCount = 0;
        }

        #endregion

        #region inner WebServiceClient members
        /// <summary>
        /// On error or cancellation the previous cached references are kept and raised again, so
        /// listeners still get a list, possibly stale. The user state must be the QueryToken passed
        /// with the request.
        /// </summary>
        void WebService_GetFavoriteMatchListCompleted(object sender, AsyncCompletedEventArgs<DCPReference[]> e)
        {
            if (e.Error != null)
                NotifyError(e.Error);

            if (!e.Cancelled && e.Error == null)
                m_cachedFavoriteReferenceList = e.Result.ToList();

            NotifyFavoriteReferenceList(m_cachedFavoriteReferenceList.ToArray(), (QueryToken)e.UserState);
        }

        /// <summary>
        /// Runs only for requests that need the detail fetch. It first updates the reference cache
        /// through the permanent handler path, because RequestedMatchIdList reads that cache to
        /// pick the ids for the stored range.
        /// </summary>
        void WebService_GetFavoriteMatchListCompleted_Internal(object sender, AsyncCompletedEventArgs<DCPReference[]> e)
        {
            if (e.Error != null)
                NotifyError(e.Error);

            m_webService.GetFavoriteMatchListCompleted -= new EventHandler<AsyncCompletedEventArgs<DCPReference[]>>(WebService_GetFavoriteMatchListCompleted_Internal);

            WebService_GetFavoriteMatchListCompleted(sender, e);

            // The request this reply answers is taken out of the pending ones.
            object[] storedParameters;
            lock (this)
            {
                // Pending requests are matched by query token with Equals. If tokens are
                // duplicated, the first stored entry is used.
                storedParameters = m_storedParameters.FirstOrDefault(p => Equals(p[3], e.UserState));
                m_storedParameters.Remove(storedParameters);
            }

            // A failed reply, or one with no stored entry, ends here without a detail fetch. The
            // entry, if it was found, has been removed either way.
            if (!e.Cancelled && e.Error == null && storedParameters != null)
            {
                string securityToken = ((ISessionManager)storedParameters[0]).SecurityToken;
                long startIndex = (long)storedParameters[1];
                long endIndex = (long)storedParameters[2];

                DoGetMatchInfoListFromIdAsync(securityToken, startIndex, endIndex, e.UserState);
            }
        }

        void WebService_CountFavoriteMatchCompleted(object sender, AsyncCompletedEventArgs<int> e)
        {
            if (e.Error != null)
                NotifyError(e.Error);

            if (!e.Cancelled && e.Error == null)
                m_cachedFavoriteMatchTotalCount = e.Result;

            NotifyFavoriteCount(m_cachedFavoriteMatchTotalCount, (QueryToken)e.UserState);
        }

        /// <summary>
        /// Part of the combined chain. After the count is cached and raised, the stored parameters
        /// are only read here, not removed, because the reference handler later in the chain
        /// removes them.
        /// </summary>
        void WebService_CountFavoriteMatchCompleted_Internal(object sender, AsyncCompletedEventArgs<int> e)
        {
            if (e.Error != null)
                NotifyError(e.Error);

            m_webService.CountFavoriteMatchCompleted -= new EventHandler<AsyncCompletedEventArgs<int>>(WebService_CountFavoriteMatchCompleted_Internal);

            WebService_CountFavoriteMatchCompleted(this, e);

            // The parameters were stored by RetrievePresenterItemMatchTotalCountAndList, under the
            // query token this reply carries, before this handler was attached.
            object[] storedParameters;
            lock (this)
                storedParameters = m_storedParameters.FirstOrDefault(p => Equals(p[3], e.UserState));

            if (!e.Cancelled && e.Error == null && storedParameters != null)
            {
                // The references are requested from the server, not the cache, so the one-shot
                // reference handler runs and chains the detail fetch.
                ISessionManager sessionManager = (ISessionManager)storedParameters[0];
                GetInnerWebServiceInstance().GetFavoriteMatchListAsync(sessionManager.SecurityToken, e.UserState);
            }
        }

        /// <summary>
        /// Merges a page of details into the match cache. The user state is the array built by
        /// DoGetMatchInfoListFromIdAsync: query token, start index, end index. Ids the server did
        /// not return are filled with stubs built from their reference, then each match is placed
        /// at its position in the requested id list.
        /// </summary>
        void WebService_GetMatchInfoListFromIdCompleted(object sender, AsyncCompletedEventArgs<MatchBasic[]> e)
        {
            if (e.Error != null)
                NotifyError(e.Error);

            if (!e.Cancelled && e.Error == null)
            {
                object[] outParameters = (object[])e.UserState;
                QueryToken queryToken = (QueryToken)outParameters[0];
                long startIndex = (long)outParameters[1];
                long endIndex = (long)outParameters[2];

                List<MatchBasic> matchInfo = new List<MatchBasic>(e.Result);
                List<long> requestedMatchId = RequestedMatchIdList(startIndex, endIndex);

                if (matchInfo.Count != requestedMatchId.Count)
                {
                    foreach (long matchId in requestedMatchId)
                    {
                        if (matchInfo.FirstOrDefault(x => x.Id == matchId) == null)
                        {
                            // First throws if no reference has this id. The ids come from the
                            // reference cache, so a reference is found as long as that cache has
                            // not changed since the request.
                            DCPReference reference = m_cachedFavoriteReferenceList.First(x => x.MatchId == matchId);
                            MatchBasic match = new MatchBasic() { Id = reference.MatchId, ContentPoolId = reference.PoolId, CollectionId = reference.CollectionId };
                            matchInfo.Add(match);
                        }
                    }
                }
                // Example: requested ids 7, 3, 9 with a reply of 9 and 3, plus a stub for 7, give
                // the array 7, 3, 9. A returned match whose id was not requested is skipped and
                // leaves a slot null.
                MatchBasic[] matchInfoFull = new MatchBasic[matchInfo.Count];
                foreach (MatchBasic matchItem in matchInfo)
                {
                    int index = requestedMatchId.IndexOf(matchItem.Id);
                    if ((index >= 0) && (index < matchInfoFull.Length))
                    {
                        matchInfoFull[index] = matchItem;
                    }
                }

                // Example: with 6 cached matches and a page starting at 10, entries 0 to 5 are
                // copied, 6 to 9 are padded with null, and the page is appended at 10.
                if (m_cachedFavoriteMatchList.Count < startIndex)
                {
                    List<MatchBasic> tempList = new List<MatchBasic>();
                    int i = 0;
                    for (; i < m_cachedFavoriteMatchList.Count; ++i)
                        tempList.Add(m_cachedFavoriteMatchList[i]);
                    for (; i < startIndex; ++i)
                        tempList.Add(null);

                    m_cachedFavoriteMatchList = tempList;
                    m_cachedFavoriteMatchList.AddRange(matchInfoFull);
                }
                else if (m_cachedFavoriteMatchList.Count == startIndex)
                {
                    m_cachedFavoriteMatchList.AddRange(matchInfoFull);
                }
                else
                {
                    // When the page starts inside the cache, everything from startIndex on is
                    // dropped before the page is appended. Entries after the page's end are
                    // therefore removed too and must be fetched again later.
                    m_cachedFavoriteMatchList.RemoveRange(((int)startIndex), ((int)(m_cachedFavoriteMatchList.Count - startIndex)));
                    m_cachedFavoriteMatchList.AddRange(matchInfoFull);
                }
                // Listeners receive the whole cached list, including any null padding, not just
                // the requested page.
                NotifyFavoriteMatchList(m_cachedFavoriteMatchList.ToArray(), queryToken);
            }
        }
        #endregion

        #region private helpers
        /// <summary>
        /// Creates the client once and attaches the permanent handlers that keep the caches up to
        /// date. The one-shot _Internal handlers are added on top of these for each request.
        /// </summary>
        WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetFavoriteMatchListCompleted += new EventHandler<AsyncCompletedEventArgs<DCPReference[]>>(WebService_GetFavoriteMatchListCompleted);

                m_webService.CountFavoriteMatchCompleted += new EventHandler<AsyncCompletedEventArgs<int>>(WebService_CountFavoriteMatchCompleted);

                m_webService.GetMatchInfoListFromIdCompleted += new EventHandler<AsyncCompletedEventArgs<MatchBasic[]>>(WebService_GetMatchInfoListFromIdCompleted);
            }

            return m_webService;
        }

        void NotifyFavoriteCount(long matchCount, QueryToken queryToken)
        {
            if (PresenterItemMatchTotalCountRetrieved != null)
                PresenterItemMatchTotalCountRetrieved.Invoke(matchCount, queryToken);
        }

        void NotifyFavoriteMatchList(MatchBasic[] matchList, QueryToken queryToken)
        {
            // A null list is dropped silently. Otherwise the matches go through the shared global
            // cache before listeners see them.
            if (PresenterItemMatchListRetrieved != null && matchList != null)
                PresenterItemMatchListRetrieved.Invoke(m_presenterDataGlobalCache.UpdateOrCreatePresenterItemMatchList(matchList), queryToken);
        }

        void NotifyFavoriteReferenceList(DCPReference[] dcpReferences, QueryToken queryToken)
        {
            if (FavoriteReferenceListRetrieved != null && dcpReferences != null)
                FavoriteReferenceListRetrieved.Invoke(dcpReferences, queryToken);
        }

        /// <summary>
        /// The start and end indexes travel with the query token in the user state, because the
        /// detail reply handler needs them to place the page in the cache.
        /// </summary>
        void DoGetMatchInfoListFromIdAsync(string securityToken, long startIndex, long endIndex, object userState)
        {
            List<long> matchIds = RequestedMatchIdList(startIndex, endIndex);
            GetInnerWebServiceInstance().GetMatchInfoListFromIdAsync(matchIds.ToArray(), securityToken, new object[] { userState, startIndex, endIndex });
        }

        /// <summary>
        /// Stops at the end of the reference cache, so ranges past it are shortened. With 12
        /// references, start 10 and end 14 give the ids of references 10 and 11, and a start beyond
        /// the count gives an empty list.
        /// </summary>
        List<long> RequestedMatchIdList(long startIndex, long endIndex)
        {
            List<long> requestedMatchId = new List<long>();
            for (long i = startIndex; i <= endIndex && i < m_cachedFavoriteReferenceList.Count; i++)
                requestedMatchId.Add(m_cachedFavoriteReferenceList.ElementAt((int)i).MatchId);
            return requestedMatchId;
        }

        void NotifyError(Exception exception)
        {
            if (PresenterItemMatchListDataRetrieverError != null)
                PresenterItemMatchListDataRetrieverError.Invoke(exception);
        }
        #endregion
    }
}

/*
 * The factory hands out a match list retriever and a collection list retriever, each sharing the
 * presenter context it was given, and throws NotSupportedException for the other lists. Both
 * retrievers query the presenter context's LibrarySession synchronously and turn each library row
 * into a global cache item. They then raise a result event, or an error event when any step
 * throws. Every match request goes through one Search helper, which scopes the query by the
 * location's collection and fills in missing pool and collection ids before the cache update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using ILocationManager = Renmevik.Model.Presenter.ILocationManager;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The local presenter's retrievers (the web ones are 030's): the local organizer lists the
    /// matches and the collections of the local library. Segment, tagging template and favorite
    /// lists are the remote library's.
    /// </summary>
    public class PresenterItemRetrieverFactory : IPresenterItemRetrieverFactory
    {
        /// <summary>
        /// Passed on to each retriever the factory creates, which takes the library session, the
        /// global cache manager and the search context from it.
        /// </summary>
        private readonly IPresenterContext m_presenterContext;

        internal PresenterItemRetrieverFactory(IPresenterContext presenterContext)
        {
            m_presenterContext = presenterContext;
        }

        public IPresenterItemMatchListDataRetriever CreatePresenterItemMatchListDataRetriever()
        {
            return new MatchListDataRetriever(m_presenterContext);
        }

        /// <summary>
        /// Callers asking the local factory for this retriever get an exception, not an empty
        /// retriever.
        /// </summary>
        public IPresenterItemSegmentListDataRetriever CreatePresenterItemSegmentListDataRetriever()
        {
            throw new NotSupportedException();
        }

        public IPresenterItemCollectionListDataRetriever CreatePresenterItemCollectionListDataRetriever()
        {
            return new CollectionListDataRetriever(m_presenterContext);
        }

        public IPresenterItemTaggingTemplateListDataRetriever CreatePresenterItemTaggingTemplateListDataRetriever()
        {
            throw new NotSupportedException();
        }

        public IPresenterItemMatchListDataRetriever CreateFavoritePresenterItemMatchDataRetriever()
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Lists the collections of the local library (those of the logged-in account) as items of the
    /// global cache. The results are raised before the call returns.
    /// </summary>
    public class CollectionListDataRetriever : IPresenterItemCollectionListDataRetriever
    {
        private readonly IPresenterContext m_presenterContext;

        internal CollectionListDataRetriever(IPresenterContext presenterContext)
        {
            m_presenterContext = presenterContext;
        }

        public event PresenterItemCollectionListRetrievedHandler ManageablePresenterItemCollectionListRetrieved;
        public event DataAccessorErrorHandler PresenterItemCollectionListDataRetrieverError;

        public void RetrieveManageablePresenterItemCollectionList(ISessionManager sessionManager, ILocationManager locationManager, QueryToken queryToken)
        {
            var collections = new List<IPresenterItemCollection>();
            try
            {
                // The library gives null when the account has no collection.
                foreach (Renmevik.Library.CollectionInfo info in m_presenterContext.LibrarySession.GetAllCollection(TxManager.Instance.AccountId) ?? new List<Renmevik.Library.CollectionInfo>())
                {
                    // FindOrCreatePresenterItem returns the cached item for this reference or a
                    // new one, so listing twice yields the same PICollection objects; Invalidate
                    // then refreshes each one from the library's info. The cast throws if the
                    // cache holds another item type under that reference.
                    var collection = (PICollection)m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindOrCreatePresenterItem(new DCPReference(-1L, info.Id));
                    collection.Invalidate(info);
                    collections.Add(collection);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one midway through the loop, discards the collections
                // gathered so far; only the error event is raised.
                if (PresenterItemCollectionListDataRetrieverError != null)
                    PresenterItemCollectionListDataRetrieverError(ex);
                return;
            }
            // With no subscriber the list is dropped silently; the query token is handed back
            // unchanged.
            if (ManageablePresenterItemCollectionListRetrieved != null)
                ManageablePresenterItemCollectionListRetrieved(collections, queryToken);
        }
    }

    /// <summary>
    /// Lists the matches of the local library found by the search context, in the current
    /// location's collection (collection 0: the whole library), as items of the global cache.
    /// The results are raised before the call returns.
    /// </summary>
    public class MatchListDataRetriever : IPresenterItemMatchListDataRetriever
    {
        private readonly IPresenterContext m_presenterContext;

        internal MatchListDataRetriever(IPresenterContext presenterContext)
        {
            m_presenterContext = presenterContext;
        }

        public event PresenterItemMatchListRetrievedHandler PresenterItemMatchListRetrieved;
        public event PresenterItemMatchTotalCountRetrievedHandler PresenterItemMatchTotalCountRetrieved;
        public event DataAccessorErrorHandler PresenterItemMatchListDataRetrieverError;
        public event PresenterItemMatchRetrievedHandler PresenterItemMatchRetrieved;

        public void RetrievePresenterItemMatchList(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, QueryToken queryToken, Document.KindEnum? documentKind)
        {
            List<IPresenterItemMatch> matches;
            try
            {
                matches = Search(locationManager, searchContext, startIndex, endIndex);
            }
            catch (Exception ex)
            {
                NotifyError(ex);
                return;
            }
            if (PresenterItemMatchListRetrieved != null)
                PresenterItemMatchListRetrieved(matches, queryToken);
        }

        public void RetrievePresenterItemMatchTotalCount(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, QueryToken queryToken)
        {
            long count;
            try
            {
                // The total comes from running the full search over the range 0 to int.MaxValue
                // and counting the results, so every match found is also created or updated in the
                // global cache.
                count = Search(locationManager, searchContext, 0, int.MaxValue).Count;
            }
            catch (Exception ex)
            {
                NotifyError(ex);
                return;
            }
            if (PresenterItemMatchTotalCountRetrieved != null)
                PresenterItemMatchTotalCountRetrieved(count, queryToken);
        }

        public void RetrievePresenterItemMatchTotalCountAndList(ISessionManager sessionManager, ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex, QueryToken queryToken, Document.KindEnum? documentKind)
        {
            // RetrievePresenterItemMatchTotalCount handles its own errors after raising the error
            // event, so the list is still searched when the count fails. The search runs twice,
            // and the error event can be raised twice.
            RetrievePresenterItemMatchTotalCount(sessionManager, locationManager, searchContext, queryToken);
            RetrievePresenterItemMatchList(sessionManager, locationManager, searchContext, startIndex, endIndex, queryToken, documentKind);
        }

        public void RetrieveMostRecentPresenterItemMatch(ISessionManager sessionManager, ILocationManager locationManager, QueryToken queryToken)
        {
            IPresenterItemMatch match;
            try
            {
                // This search uses the presenter context's own SearchContext, not one from the
                // caller. The newest CreatedDate wins; with no match FirstOrDefault gives null,
                // and the retrieved event is raised with null instead of an error.
                match = Search(locationManager, m_presenterContext.SearchContext, 0, int.MaxValue)
                    .OrderByDescending(m => m.CreatedDate).FirstOrDefault();
            }
            catch (Exception ex)
            {
                NotifyError(ex);
                return;
            }
            if (PresenterItemMatchRetrieved != null)
                PresenterItemMatchRetrieved(match, queryToken);
        }

        private List<IPresenterItemMatch> Search(ILocationManager locationManager, SearchContext searchContext, long startIndex, long endIndex)
        {
            // Without a location manager or a location context the collection id is 0, which
            // becomes a null filter below and searches the whole library; a location in collection
            // 12 passes 12.
            long collectionId = (locationManager != null && locationManager.LocationContext != null) ? locationManager.LocationContext.CollectionId : 0;
            MatchBasic[] found = m_presenterContext.LibrarySession.SearchMatches(searchContext, startIndex, endIndex, true, null, collectionId != 0 ? (int?)collectionId : null);
            // The library's matches carry no pool or collection: they are referenced in the local pool.
            foreach (MatchBasic matchBasic in found)
            {
                // Only zero ids are replaced, so a match that already has a pool or collection
                // keeps it. The rows are changed in place before the cache sees them.
                if (matchBasic.ContentPoolId == 0) matchBasic.ContentPoolId = DCPReference.LocalPoolId;
                if (matchBasic.CollectionId == 0) matchBasic.CollectionId = DCPReference.LocalPoolId;
            }
            // The context's global cache manager must also implement ICommonGlobalCacheManager, or
            // this cast throws. The cache update's result is materialized into a list.
            return ((Renmevik.Model.PresenterCommon.ICommonGlobalCacheManager)m_presenterContext.GlobalCacheManager).CommonPresenterDataGlobalCache.UpdateOrCreatePresenterItemMatchList(found).ToList();
        }

        /// <summary>
        /// Shared by the list, count and most-recent paths, so all three report failures through
        /// the same event and drop them when nobody subscribes.
        /// </summary>
        private void NotifyError(Exception ex)
        {
            if (PresenterItemMatchListDataRetrieverError != null)
                PresenterItemMatchListDataRetrieverError(ex);
        }
    }
}

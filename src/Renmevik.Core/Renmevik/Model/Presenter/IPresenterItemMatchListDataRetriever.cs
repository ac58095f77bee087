/*
 * Declares two event-based interfaces for match lists. One queries matches from a search context,
 * and the other edits many matches at once. Every request method returns void and takes a
 * QueryToken, each result comes back on its own event, and each interface has one shared
 * DataAccessorErrorHandler event for failures. In range queries, startIndex and endIndex are long;
 * per the parameter docs, a negative start means from the beginning and a negative end means until
 * the end, so -1 and -1 ask for the whole result.
 */
using System.Collections.Generic;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{
    /// <summary>Interface to retrieve data from query</summary>
    public interface IPresenterItemMatchListDataRetriever
    {
        /// <summary>Query PresenterItemMatch list data from a searchContext in parameter</summary>
        /// <param name="sessionManager">The SessionManager</param>
        /// <param name="locationManager">The Location Manager</param>
        /// <param name="searchContext">The SearchContext</param>
        /// <param name="startIndex">Query result start index. A negative value means from beginning</param>
        /// <param name="endIndex">Query result end index. A negative value means until the end.</param>
        /// <param name="queryToken">QueryToken</param>
        /// <param name="documentKind">Document types to retrieve</param>
        void RetrievePresenterItemMatchList(
            ISessionManager sessionManager,
            ILocationManager locationManager,
            SearchContext searchContext,
            long startIndex,
            long endIndex,
            QueryToken queryToken,
            Document.KindEnum? documentKind
        );

        /// <summary>PresenterItemMatchListRetrieved</summary>
        event PresenterItemMatchListRetrievedHandler PresenterItemMatchListRetrieved;

        /// <summary>
        /// Query total result count of PresenterItemMatch from a searchContext in this context
        /// </summary>
        /// <param name="sessionManager">Session manager</param>
        /// <param name="locationManager">The Location Manager</param>
        /// <param name="searchContext">The Search context Collection - Use LocationManager rather</param>
        /// <param name="queryToken">QueryToken</param>
        void RetrievePresenterItemMatchTotalCount(
            ISessionManager sessionManager,
            ILocationManager locationManager,
            SearchContext searchContext,
            QueryToken queryToken
        );

        /// <summary>PresenterItemMatchTotalCountRetrieved</summary>
        event PresenterItemMatchTotalCountRetrievedHandler PresenterItemMatchTotalCountRetrieved;

        /// <summary>
        /// Combines the count query and the list query in one request, taking the same range and
        /// document kind arguments as the list query.
        /// </summary>
        void RetrievePresenterItemMatchTotalCountAndList(
            ISessionManager sessionManager,
            ILocationManager locationManager,
            SearchContext searchContext,
            long startIndex,
            long endIndex,
            QueryToken queryToken,
            Document.KindEnum? documentKind
        );

        /// <summary>
        /// Shared by every retrieve method in this interface, so one handler receives failures from
        /// list, count and most-recent requests alike.
        /// </summary>
        event DataAccessorErrorHandler
            PresenterItemMatchListDataRetrieverError;

        /// <summary>
        /// Takes no search context or range, only the session manager, the location manager and the
        /// token. Inside namespace Renmevik.Model.Presenter, the short name ILocationManager used
        /// above already resolves to this same presenter type, because the enclosing namespace
        /// takes precedence over the using directive for Renmevik.Model.Session.
        /// </summary>
        void RetrieveMostRecentPresenterItemMatch(
            Renmevik.Model.Session.ISessionManager sessionManager,
            Renmevik.Model.Presenter.ILocationManager locationManager,
            Renmevik.Model.Session.QueryToken queryToken
        );

        /// <summary>
        /// Carries the single match requested by RetrieveMostRecentPresenterItemMatch.
        /// </summary>
        event PresenterItemMatchRetrievedHandler
            PresenterItemMatchRetrieved;
    }

    /// <summary>
    /// Batch edit interface: each operation takes an EditionContext, the matches to change and a
    /// QueryToken, so one call covers a whole selection instead of one call per match.
    /// </summary>
    public interface IPresenterItemMatchListDataUpdater
    {
        #region Update

        /// <summary>
        /// Adds one keyword to every match in the list; UnassignKeywordForMatches below is its
        /// counterpart.
        /// </summary>
        void AddKeywordForMatches(
            Renmevik.Library.Web.EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Keyword newKeyword,
            Renmevik.Model.Session.QueryToken queryToken
        );
        /// <summary>
        /// Shares PresenterItemMatchListKeywordUpdatedHandler with the unassign event, so one
        /// handler method can subscribe to both.
        /// </summary>
        event PresenterItemMatchListKeywordUpdatedHandler
            PresenterItemMatchListKeywordAdded;

        void UnassignKeywordForMatches(
            Renmevik.Library.Web.EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Keyword keywordToDelete,
            Renmevik.Model.Session.QueryToken queryToken
        );
        event PresenterItemMatchListKeywordUpdatedHandler
            PresenterItemMatchListKeywordUnassigned;

        /// <summary>
        /// Deleting from the pool is kept apart from RemoveMatchesFromCollection below, and each
        /// has its own handler type and event.
        /// </summary>
        void DeleteMatchesFromPool(
            Renmevik.Library.Web.EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Renmevik.Model.Session.QueryToken queryToken
        );
        event PresenterItemMatchListDeletedHandler
            PresenterItemMatchListDeletedFromPool;

        void RemoveMatchesFromCollection(
            Renmevik.Library.Web.EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            Renmevik.Model.Session.QueryToken queryToken
        );
        event PresenterItemMatchListRemovedHandler
            PresenterItemMatchListRemovedFromCollection;

        /// <summary>
        /// moveDontCopy chooses between moving and copying the matches into targetCollectionId.
        /// IPresenterItemMatch.MoveToCollection expresses the same choice with a flag named
        /// duplicate, so by their names true has opposite meanings in the two calls.
        /// </summary>
        void MoveMatchesToCollection(
            Renmevik.Library.Web.EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            long targetCollectionId,
            bool moveDontCopy,
            Renmevik.Model.Session.QueryToken queryToken
        );
        event PresenterItemMatchListMovedHandler
            PresenterItemMatchListMovedToCollection;

        /// <summary>
        /// A single bool covers both directions, as the promoted flag does in
        /// IPresenterItemCollection.UpdatePromotionalMatchIdList.
        /// </summary>
        void PromoteMatchesInCollection(
            EditionContext editionContext,
            IEnumerable<IPresenterItemMatch> matchList,
            bool promote,
            Renmevik.Model.Session.QueryToken queryToken
        );
        event PresenterItemMatchListPromotedHandler
            PresenterItemMatchListPromotedInCollection;

        /// <summary>
        /// Shared failure event for every update operation in this interface.
        /// </summary>
        event DataAccessorErrorHandler
            PresenterItemMatchListDataUpdaterError;

        #endregion
    }
}

using Renmevik.Model.Session;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{
    /// <summary>Interface to retrieve data from query</summary>
    public interface IPresenterItemSegmentListDataRetriever
    {
        /// <summary>Query PresenterItemSegment list data from a searchContext in parameter</summary>
        /// <param name="sessionManager">The SessionManager</param>
        /// <param name="locationManager">The Location Manager</param>
        /// <param name="searchContext">The SearchContext</param>
        /// <param name="startIndex">Query result start index. A negative value means from beginning</param>
        /// <param name="endIndex">Query result end index. A negative value means until the end.</param>
        /// <param name="queryToken">QueryToken</param>
        void RetrievePresenterItemSegmentList( 
              ISessionManager sessionManager
            , ILocationManager locationManager 
            , SearchContext searchContext
            , long startIndex
            , long endIndex
            , QueryToken queryToken
        );

        /// <summary>PresenterItemSegmentListRetrieved</summary>
        event PresenterItemSegmentListRetrievedHandler PresenterItemSegmentListRetrieved;

        /// <summary>
        /// Query total result count of PresenterItemSegment from a searchContext in this context
        /// </summary>
        /// <param name="sessionManager">Session manager</param>
        /// <param name="locationManager">The Location Manager</param>
        /// <param name="searchContext">The Search context Collection - Use LocationManager rather</param>
        /// <param name="queryToken">QueryToken</param>
        void RetrievePresenterItemSegmentTotalCount(
              ISessionManager sessionManager
            , ILocationManager locationManager 
            , SearchContext searchContext
            , QueryToken queryToken
        );

        /// <summary>PresenterItemSegmentTotalCountRetrieved</summary>
        event PresenterItemSegmentTotalCountRetrievedHandler PresenterItemSegmentTotalCountRetrieved;

        /// <summary>
        /// Fetches both the total count and a page in a single call; the indexes follow the same
        /// negative-value rules as RetrievePresenterItemSegmentList.
        /// </summary>
        void RetrievePresenterItemSegmentTotalCountAndList(
            ISessionManager sessionManager,
            ILocationManager locationManager,
            SearchContext searchContext,
            long startIndex,
            long endIndex,
            QueryToken queryToken
        );

        /// <summary>
        /// Raised when a list or count retrieval on this interface fails.
        /// </summary>
        event DataAccessorErrorHandler
            PresenterItemSegmentListDataRetrieverError;

        /// <summary>
        /// Asynchronously retrieve the list of keyword for the segments in the list.
        /// These keywords will be propagated to the cache
        /// </summary>
        void RetrieveSegmentsKeywordList(
            ISessionManager sessionManager,
            long[] segmentIdList
        );

        /// <summary>SegmentListKeywordListRetrieved</summary>
        event SegmentsKeywordListRetrievedHandler SegmentsKeywordListRetrieved;

        /// <summary>SegmentListKeywordListRetrieverError</summary>
        event SegmentsKeywordListRetrieverErrorHandler SegmentsKeywordListRetrieverError;
    }
}

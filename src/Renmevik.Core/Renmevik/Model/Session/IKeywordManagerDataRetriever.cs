/*
 * Contract with parallel document and segment retrieval: each Retrieve method has a success event
 * carrying the keyword manager and a DataAccessorErrorHandler event for failures.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface IKeywordManagerDataRetriever
    {
        event KeywordManagerRetrievedHandler DocumentKeywordManagerRetrieved;
        event DataAccessorErrorHandler DocumentKeywordManagerRetrieveError;
        void RetrieveDocumentKeywordManager();
        event KeywordManagerRetrievedHandler SegmentKeywordManagerRetrieved;
        event DataAccessorErrorHandler SegmentKeywordManagerRetrieveError;
        void RetrieveSegmentKeywordManager();
    }
}

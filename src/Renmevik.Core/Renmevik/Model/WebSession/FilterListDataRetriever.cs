using System;
using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// Filter list data retriever
    /// </summary>
    public class FilterListDataRetriever : IFilterListDataRetriever
    {
        /// <summary>
        /// Filter list retrieving completed event, raised when filter list has successfully been retrieved
        /// </summary>
        public event FilterListRetrievedHandler FilterListRetrieved;
        /// <summary>
        /// Filter List retrieving error event, raised if an error occured during the retrieve operation
        /// </summary>
        public event DataAccessorErrorHandler FilterListRetrieveError;

        private WebServiceClient m_webService;


        /// <summary>
        /// FilterListRetriever default constructor
        /// </summary>
        public FilterListDataRetriever()
        {
            m_webService = null;
        }

        /// <summary>
        /// The client is created lazily and only once, so the completion handler is attached a
        /// single time. All requests from this retriever then share that client.
        /// </summary>
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetFilterListCompleted += new EventHandler<AsyncCompletedEventArgs<FilteringKeywordLists>>(OnGetFilterListCompleted);
            }
            return m_webService;
        }

        /// <summary>
        /// Retrieve the filter list based on library and document ids, and also entire navigation path.
        /// </summary>
        /// <param name="sessionManager">Retriever requires a logged session manager</param>
        /// <param name="locationContext"></param>
        /// <param name="navigationPath">Retriever requires a non zero length navigation path</param>
        /// <param name="documentIsTarget"></param>
        public void RetrieveFilterList(ISessionManager sessionManager, LocationContext locationContext, NavigationPath navigationPath, bool documentIsTarget)
        {
            if (locationContext == null)
            {
                throw new ArgumentNullException("Cannot RetrieveFilterList with null locationContext in FilterListDataRetriever");
            }
            // Completion arrives later through OnGetFilterListCompleted. Nothing is returned here.
            GetInnerWebServiceInstance().GetFilterListAsync(locationContext.ChannelId, locationContext.CollectionId, navigationPath, sessionManager.SecurityToken, documentIsTarget);
        }

        /// <summary>
        /// Called uppon completion of the web service GetFilterList operation
        /// </summary>
        /// <param name="sender">Retrieved List of filters</param>
        /// <param name="e"></param>
        private void OnGetFilterListCompleted(object sender, AsyncCompletedEventArgs<FilteringKeywordLists> e)
        {
            // Service faults are wrapped in a DataRetrieverException, and the original is kept as
            // the inner exception.
            Exception resultException = ErrorHelper.GetWCFClientResultException(e);

            // Check if error is present
            if (resultException != null)
            {
                NotifyFilterListRetrieveError(new DataRetrieverException("Cannot get filters list", resultException));
            }
            else
            {
                // check if result is not null
                if (e.Result == null)
                {
                    NotifyFilterListRetrieveError(new DataRetrieverException("GetFilterListCompleted() : result is null"));
                }
                else if (FilterListRetrieved != null)
                {
                    // The enumerator is lazy, so the merge runs only as the subscriber advances
                    // it, not inside this handler.
                    FilterListRetrieved(GetEnumerator(e.Result));
                }
            }
        }

        /// <summary>
        /// Merges the document and segment lists into one sequence, tagging each item with its
        /// source. The result is ordered only if each input list is already sorted by CompareTo. On
        /// a tie the document keyword comes first. Example: documents [A, C] and segments [B, C]
        /// give A(doc), B(seg), C(doc), C(seg). Because this is an iterator, the lists are first
        /// read on the first MoveNext.
        /// </summary>
        private IEnumerator<FilteringKeywordTyped> GetEnumerator(FilteringKeywordLists filteringKeywordLists)
        {
            int documentIndex = 0;
            int documentLength = filteringKeywordLists.DocumentFilteringKeywordList.Length;
            int segmentIndex = 0;
            int segmentLength = filteringKeywordLists.SegmentFilteringKeywordList.Length;

            while (documentIndex < documentLength || segmentIndex < segmentLength)
            {
                if (documentIndex < documentLength && segmentIndex < segmentLength)
                {
                    if (filteringKeywordLists.DocumentFilteringKeywordList[documentIndex].CompareTo(filteringKeywordLists.SegmentFilteringKeywordList[segmentIndex]) <= 0)
                    {
                        FilteringKeyword filteringKeyword = filteringKeywordLists.DocumentFilteringKeywordList[documentIndex++];
                        yield return new FilteringKeywordTyped(filteringKeyword, FilteringKeywordTypeEnum.DocumentFilteringKeyword);
                    }
                    else
                    {
                        FilteringKeyword filteringKeyword = filteringKeywordLists.SegmentFilteringKeywordList[segmentIndex++];
                        yield return new FilteringKeywordTyped(filteringKeyword, FilteringKeywordTypeEnum.SegmentFilteringKeyword);
                    }
                }
                else if (documentIndex < documentLength)
                {
                    FilteringKeyword filteringKeyword = filteringKeywordLists.DocumentFilteringKeywordList[documentIndex++];
                    yield return new FilteringKeywordTyped(filteringKeyword, FilteringKeywordTypeEnum.DocumentFilteringKeyword);
                }
                else
                {
                    FilteringKeyword filteringKeyword = filteringKeywordLists.SegmentFilteringKeywordList[segmentIndex++];
                    yield return new FilteringKeywordTyped(filteringKeyword, FilteringKeywordTypeEnum.SegmentFilteringKeyword);
                }
            }
            yield break;
        }


        private void NotifyFilterListRetrieveError(Exception ex)
        {
            if (FilterListRetrieveError != null)
            {
                FilterListRetrieveError(ex);
            }
        }
    }
}

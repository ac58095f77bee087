using System;
using System.Collections.Generic;
using System.Linq;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Library.Web;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Model.WebSession;
using Renmevik.Model.PresenterCommon;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Manage the retrieve of the tagging template list from the services
    /// </summary>
    internal class TaggingTemplateListDataRetriever : IPresenterItemTaggingTemplateListDataRetriever
    {
        #region Members

        /// <summary>
        /// unique instance of ICommonPresenterDataGlobalCache
        /// </summary>
        ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
        /// <summary>
        /// web service proxy for retrieving tagging template list
        /// </summary>
        WebServiceClient m_webService;

        #endregion

        #region Constructors and Initializer

        internal TaggingTemplateListDataRetriever(ICommonPresenterDataGlobalCache presenterDataGlobalCache)
        {
            // Fails at construction when the cache is null, so the completion handler can use it
            // without a check.
            m_presenterDataGlobalCache = Guard.ArgumentNull("presenterDataGlobalCache", presenterDataGlobalCache);
        }

        #endregion

        #region IPresenterItemTaggingTemplateDataRetriever Members

        /// <summary>
        /// Event when presenter item tagging template list is successfully retrieved
        /// </summary>
        public event PresenterItemTaggingTemplateListRetrievedHandler PresenterItemTaggingTemplateListRetrieved;

        /// <summary>
        /// Event when presenter item tagging template total count is successfully retrieved
        /// </summary>
        public event PresenterItemTaggingTemplateTotalCountRetrievedHandler PresenterItemTaggingTemplateTotalCountRetrieved;

        /// <summary>
        /// Event when an error occur during retrieving
        /// Exception type : DataRetrieverException
        /// This event is mutualized for presenter item tagging template and the tagging template list
        /// </summary>
        public event DataAccessorErrorHandler PresenterItemTaggingTemplateListDataRetrieverError;

        /// <summary>
        /// Get an instance of the inner web service
        /// </summary>
        /// <returns>WebServiceClient</returns>
        WebServiceClient GetInnerWebServiceInstance()
        {
            // The proxy is created lazily and only once, so the completion handler is subscribed a
            // single time; a second subscription would raise every event twice.
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetTaggingTemplateInfoListCompleted += new EventHandler<AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]>>(webService_GetTaggingTemplateInfoListCompleted);
            }
            return m_webService;
        }

        /// <summary>
        /// Retrieves the tagging template total count and list.
        /// Result : PresenterItemTaggingTemplateListRetrieved and PresenterItemTaggingTemplateTotalCountRetrieved events. Exception type : DataRetrieverException in PresenterItemTaggingTemplateListDataRetrieverError event if an error occur during retrieving.
        /// </summary>
        /// <param name="sessionManager">The session manager providing the security token</param>
        /// <param name="channelId">The channel to retrieve the list for</param>
        /// <param name="searchContext">The search context to retrieve the count for</param>
        /// <param name="startIndex">The start index</param>
        /// <param name="endIndex">The end index</param>
        /// <param name="taggingTemplateKind">The tagging tempalte kind</param>
        /// <param name="queryToken">Instance for monitoring the asynchronous query</param>
        public void RetrievePresenterItemTaggingTemplateTotalCountAndList(
            ISessionManager sessionManager,
            Int64 channelId,
            SearchContext searchContext,
            Int32 startIndex,
            Int32 endIndex,
            Renmevik.Library.Base.TaggingTemplateKindEnum taggingTemplateKind,
            QueryToken queryToken)
        {
            // The query token is passed as user state, so the handlers below receive it as the
            // token argument of the events.
            // searchContext is not sent to the service.
            GetInnerWebServiceInstance().GetTaggingTemplateInfoListAsync(channelId, startIndex, endIndex, taggingTemplateKind, sessionManager.SecurityToken, queryToken);
        }

        #endregion

        #region WCFService Events

        /// <summary>
        /// WCF service callback when retrieving the tagging template info list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void webService_GetTaggingTemplateInfoListCompleted(object sender, AsyncCompletedEventArgs<Renmevik.Library.Base.TaggingTemplateBasic[]> e)
        {
            // On success both events are raised from the same result, so the total count is the
            // size of the returned page, not a server-side total.
            if (e.Error == null)
            {
                // Content pool ids are stamped only when the user state is an Int64; with the call
                // above that branch is never taken.
                if (e.UserState is Int64)
                {
                    Int64 contentPoolId = (Int64)e.UserState;
                    // e.Result is assumed non-null on success; a null array throws here.
                    foreach (Renmevik.Library.Base.TaggingTemplateBasic taggingTemplateBasic in e.Result)
                    {
                        taggingTemplateBasic.ContentPoolId = contentPoolId;
                    }
                }

                // The cast yields null if the cache returns anything other than a List, and the
                // Count below would then throw.
                List<IPresenterItemTaggingTemplate> presenterItemTaggingTemplateList =
                    m_presenterDataGlobalCache.UpdateOrCreatePresenterItemTaggingTemplateList(e.Result) as List<IPresenterItemTaggingTemplate>;

                if(PresenterItemTaggingTemplateListRetrieved != null)
                {
                    PresenterItemTaggingTemplateListRetrieved(presenterItemTaggingTemplateList, e.UserState as QueryToken);
                }

                if (PresenterItemTaggingTemplateTotalCountRetrieved != null)
                {
                    PresenterItemTaggingTemplateTotalCountRetrieved(presenterItemTaggingTemplateList.Count, e.UserState as QueryToken);
                }
            }
            else
            {
                // signal error to presenter item
                if (PresenterItemTaggingTemplateListDataRetrieverError != null)
                {
                    // The unwrapped service exception is preferred as the inner exception; the raw
                    // transport error is the fallback.
                    Exception wcfClientResultEx = ErrorHelper.GetWCFClientResultException(e);
                    if (wcfClientResultEx != null)
                    {
                        PresenterItemTaggingTemplateListDataRetrieverError(new DataRetrieverException("Cannot get tagging template list", wcfClientResultEx));
                    }
                    else
                    {
                        PresenterItemTaggingTemplateListDataRetrieverError(new DataRetrieverException("Cannot get tagging template list", e.Error));
                    }
                }
            }
        }

        #endregion
    }
}

/*
 * Requests the list of manageable collections for the current location's channel from a web
 * service and reports the reply through events. A call to
 * RetrieveManageablePresenterItemCollectionList starts an asynchronous request on a client created
 * on first use. The completion handler either raises the error event, or merges the result into
 * the shared global cache and raises the retrieved event with the caller's query token.
 */
using System;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Library.Base;
using System.ComponentModel;
using Renmevik.Model.WebSession;

namespace Renmevik.Model.WebPresenter
{
    public class CollectionListDataRetriever : IPresenterItemCollectionListDataRetriever
    {
        Model.PresenterCommon.ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
        WebServiceClient m_webService = null;

        /// <summary>
        /// The global cache is required because every successful reply is turned into presenter
        /// items through it.
        /// </summary>
        internal CollectionListDataRetriever(Model.PresenterCommon.ICommonPresenterDataGlobalCache presenterDataGlobalCache)
        {
            if (presenterDataGlobalCache == null)
                throw new ArgumentNullException("Cannot create a CollectionListDataRetriever with null IpresenterDataGlobalCache");

            m_presenterDataGlobalCache = presenterDataGlobalCache;
        }

        /// <summary>
        /// Creates the client on first use and attaches the completion handler at that point only,
        /// so repeated calls reuse one subscription instead of adding more.
        /// </summary>
        WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetManageableCollectionListCompleted += new EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>>(OnGetManageableCollectionListCompleted);
            }

            return m_webService;
        }
		
        public event PresenterItemCollectionListRetrievedHandler ManageablePresenterItemCollectionListRetrieved;

        public event Session.DataAccessorErrorHandler PresenterItemCollectionListDataRetrieverError;

        /// <summary>
        /// The query token is passed as the request's user state and comes back on the reply, so
        /// listeners can match replies to requests. The channel id comes from the location
        /// manager's context.
        /// </summary>
        public void RetrieveManageablePresenterItemCollectionList(Session.ISessionManager sessionManager, Presenter.ILocationManager locationManager, QueryToken queryToken)
        {
            if (locationManager == null)
                throw new ArgumentNullException("Cannot RetrieveCollectionList with null locationManager in CollectionListDataRetriever");

            GetInnerWebServiceInstance().GetManageableCollectionListAsync(locationManager.LocationContext.ChannelId, sessionManager.SecurityToken, queryToken);
        }

        /// <summary>
        /// A failure found by the helper returns before the result is read, so a failed call never
        /// reaches the cache. Only a non-null result is merged into the global cache and raised.
        /// </summary>
        void OnGetManageableCollectionListCompleted(object sender, AsyncCompletedEventArgs<CollectionBasic[]> e)
        {
            // test if result is null because of an exception, server crash or expired token
            Exception exception = ErrorHelper.GetWCFClientResultException(e);
            if (exception != null)
            {
                NotifyPresenterItemCollectionListDataRetrieverError(new Session.DataRetrieverException("Cannot get manageable collections list", exception));
                return;
            }

            if (e.Result == null)
            {
                NotifyPresenterItemCollectionListDataRetrieverError(new Session.DataRetrieverException("GetManageableCollectionListCompleted() : result is null"));
                return;
            }

            if (ManageablePresenterItemCollectionListRetrieved != null)
                ManageablePresenterItemCollectionListRetrieved.Invoke(m_presenterDataGlobalCache.UpdateOrCreatePresenterItemCollectionList(e.Result), e.UserState as QueryToken);
        }

        void NotifyPresenterItemCollectionListDataRetrieverError(Exception ex)
        {
            if (PresenterItemCollectionListDataRetrieverError != null)
                PresenterItemCollectionListDataRetrieverError.Invoke(ex);
        }
    }
}

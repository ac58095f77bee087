/*
 * Fetches the list of channels the caller may manage from a web service and turns each returned
 * channel into a presenter item through the injected factory. Requests go out through a client
 * created on first use, and answers come back on that client's completion event. The handler then
 * either raises the error event or builds the item list and raises the retrieved event. All
 * requests made on one instance share the same client and the same single subscription.
 */
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.SessionCommon;
using Renmevik.Model.WebSession;
using System;
using System.Collections.Generic;

namespace Renmevik.Model.WebPresenter
{
    public class ChannelListDataRetriever : IPresenterItemChannelListDataRetriever
    {
        #region Consructors and destructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="presenterItemFactory"></param>
        public ChannelListDataRetriever(ICommonPresenterItemFactory presenterItemFactory)
        {
            m_webService = null;

            if (presenterItemFactory == null)
            {
                // The factory is required because every successful response is converted through
                // it, so rejecting null here keeps the completion handler from failing later.
                throw new ArgumentNullException("Cannot create a ChannelListDataRetriever with null presenterItemFactory");
            }
            m_presenterItemFactory = presenterItemFactory;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// The client is created and the completion handler attached only on first use, so later
        /// requests reuse one client and the handler runs once per completed call, not once per
        /// request made.
        /// </summary>
        private WebServiceClient GetInnerWebServiceInstance()
        {
            if (m_webService == null)
            {
                m_webService = WebServiceClient.Create();
                m_webService.GetManageableChannelListCompleted += OnGetManageableChannelListCompleted;
            }
            return m_webService;
        }

        #endregion

        #region Public properties
        public event PresenterItemChannelListRetrievedHandler ManageablePresenterItemChannelListRetrieved;

        #endregion

        #region Events
        public event DataAccessorErrorHandler PresenterItemChannelListDataRetrieverError;

        #endregion

        #region Public methods

        /// <summary>
        /// Retrieves a list of presenter item channels
        /// </summary>
        /// <param name="sessionManager">session manager providing the security token</param>
        /// <param name="queryToken">QueryToken used to retrieve data</param>
        public void RetrieveManageablePresenterItemChannelList(ISessionManager sessionManager, QueryToken queryToken)
        {
            // This returns at once and the result arrives later in
            // OnGetManageableChannelListCompleted. A null sessionManager throws
            // NullReferenceException here, before any call is made.
            GetInnerWebServiceInstance().GetManageableChannelListAsync(sessionManager.SecurityToken, queryToken);
        }

        #endregion

        private void OnGetManageableChannelListCompleted(object sender, AsyncCompletedEventArgs<Renmevik.Library.Base.ChannelBasic[]> e)
        {
            // Faults are checked before Result is touched, since Result cannot be relied on when
            // the call failed.
            Exception exception = Renmevik.Model.WebSession.ErrorHelper.GetWCFClientResultException(e);

            #region Check Exceptions

            if (exception != null)
            {
                NotifyPresenterItemChannelListDataRetrieverError(new DataRetrieverException("Cannot get manageable channels list", exception));
                return;
            }

            if (e.Result == null)
            {
                NotifyPresenterItemChannelListDataRetrieverError(new DataRetrieverException("GetManageableChannelListCompleted() : result is null"));
                return;
            }

            #endregion

            #region Create Presenter Items And Notify

            // When no one is subscribed, no items are built. The loop keeps the order of the
            // returned array, and an empty array still produces an empty list that is sent.
            if(this.ManageablePresenterItemChannelListRetrieved != null)
            {
                // Listeners get e.UserState cast to QueryToken; if the state is not a QueryToken
                // they receive null.
                Renmevik.Library.Base.ChannelBasic[] lstChannels = e.Result;
                
                List<IPresenterItemChannel> lstManageableChan = new List<IPresenterItemChannel>();

                for (int nIdx = 0; nIdx < lstChannels.Length; nIdx++)
                {
                    Renmevik.Library.Base.ChannelBasic curChannel = lstChannels[nIdx];
                    // Because the cast uses as, a factory result that is not an
                    // IPresenterItemChannel is added to the list as null rather than throwing.
                    IPresenterItemChannel piChannel = this.m_presenterItemFactory.CreatePresenterItem(curChannel, true) as IPresenterItemChannel;
                    
                    lstManageableChan.Add(piChannel);
                }

                // Fire the event
                this.ManageablePresenterItemChannelListRetrieved(
                    lstManageableChan, e.UserState as QueryToken
                );
            }

            #endregion
        }

        private void NotifyPresenterItemChannelListDataRetrieverError(Exception ex)
        {
            // With no subscriber the error is dropped and nothing else reaches the caller.
            if(this.PresenterItemChannelListDataRetrieverError != null)
            {
                this.PresenterItemChannelListDataRetrieverError(ex);
            }
        }

        #region Private members

        /// <summary>
        /// The presenter item factory used to create presenter item
        /// </summary>
        ICommonPresenterItemFactory m_presenterItemFactory;

        WebServiceClient m_webService;
        #endregion
        
        
    }
}

/*
 * Keeps an in-memory list of the user's channel and collection access entries and answers rights
 * queries from it. Retrieve attaches handlers to the retriever, and whichever of success or error
 * fires detaches both before acting. Success stores a copy of the list, raises property changes
 * for Subscriptions and IsRetrieved, then raises UserSubscriptionsRetrieved. A change to the
 * session manager's IsUserLoggedIn clears the list, so IsRetrieved stays false until the next
 * Retrieve.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;

using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    public class UserSubscriptions : BindableObject, IUserSubscriptions
    {
        #region Construction
        /// <summary>
        /// The login-change subscription is made only when the session manager implements
        /// INotifyPropertyChanged; otherwise the list is never cleared on login changes.
        /// </summary>
        public UserSubscriptions(ISessionManager sessionmanager)
        {
            m_sessionManager = sessionmanager;
            m_userSubscriptionsRetriever = new UserSubscriptionsDataRetriever();
            INotifyPropertyChanged sessionNotifier = sessionmanager as INotifyPropertyChanged;
            if (sessionNotifier != null)
                sessionNotifier.PropertyChanged += new PropertyChangedEventHandler(OnSessionManagerPropertyChanged);
        }
        #endregion

        #region IUserSubscription Members
        public bool IsRetrieved { get { return m_userSubscriptions != null; } }
        /// <summary>
        /// Handlers are attached on every call and removed only when a success or error callback
        /// runs.
        /// </summary>
        public void Retrieve()
        {
            m_userSubscriptionsRetriever.UserSubscriptionsError += new DataAccessorErrorHandler(OnUserSubscriptionsRetrievalError);
            m_userSubscriptionsRetriever.UserSubscriptionsRetrieved += new UserSubscriptionsRetrievedHandler(OnUserSubscriptionsRetrieved);
            m_userSubscriptionsRetriever.RetrieveUserSubscriptions(m_sessionManager);
        }

        public List<ChannelAndCollectionAccessInfo> Subscriptions 
        { 
            get { return m_userSubscriptions; } 
            protected set
            {
                // This is a reference comparison, so assigning the same list instance raises no
                // notifications, while a new list with equal contents raises both.
                if (m_userSubscriptions == value)
                    return;
                m_userSubscriptions = value;
                RaisePropertyChanged("Subscriptions");
                RaisePropertyChanged("IsRetrieved");
            }
        }
    
        /// <summary>
        /// Returns null before retrieval. A collection-level entry for the collection id wins over
        /// a channel-level entry for the pool id. For example, with collection 5 in pool 2 and only
        /// a channel entry for 2, that entry's rights are returned. If neither matches, a new
        /// default rights object is returned.
        /// </summary>
        public UserCollectionRights UserCollectionRightsOn(DCPReference collection)
        {
            if (m_userSubscriptions == null)
                return null;

            long collectionId = collection.CollectionId;
            long channelId = collection.PoolId;
            ChannelAndCollectionAccessInfo collectionRights 
                = m_userSubscriptions.Find(x => x.CollectionId == collectionId && x.IsCollectionAccess);
            if (collectionRights != null)
                return collectionRights.UserCollectionRights;

            ChannelAndCollectionAccessInfo channelRights 
                = m_userSubscriptions.Find(x => x.ChannelId == channelId && x.IsChannelAccess);
            if (channelRights != null)
                return channelRights.UserCollectionRights;

            return new UserCollectionRights();  // Default!
        }

        public event UserSubscriptionsRetrieveHandler UserSubscriptionsRetrieved;
        public event UserSubscriptionsRetrieveFailedHandler UserSubscriptionsRetrieveFailed;

        #endregion
        #region Private Members

        protected void OnUserSubscriptionsRetrieved(IEnumerable<ChannelAndCollectionAccessInfo> userSubscriptions)
        {
            // Removal succeeds because the new delegate has the same target and method as the one
            // added in Retrieve.
            m_userSubscriptionsRetriever.UserSubscriptionsError 
                -= new DataAccessorErrorHandler(OnUserSubscriptionsRetrievalError);
            m_userSubscriptionsRetriever.UserSubscriptionsRetrieved 
                -= new UserSubscriptionsRetrievedHandler(OnUserSubscriptionsRetrieved);
            // Copying into a new list gives a fresh reference, so the setter always raises its
            // notifications here.
            Subscriptions = new List<ChannelAndCollectionAccessInfo>(userSubscriptions);
            if (UserSubscriptionsRetrieved != null)
                UserSubscriptionsRetrieved(this, m_userSubscriptions);
        }

        protected void OnUserSubscriptionsRetrievalError(Exception exception)
        {
            m_userSubscriptionsRetriever.UserSubscriptionsError 
                -= new DataAccessorErrorHandler(OnUserSubscriptionsRetrievalError);
            m_userSubscriptionsRetriever.UserSubscriptionsRetrieved 
                -= new UserSubscriptionsRetrievedHandler(OnUserSubscriptionsRetrieved);
            if (UserSubscriptionsRetrieveFailed != null)
                UserSubscriptionsRetrieveFailed(this, exception);
        }

        private void OnSessionManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsUserLoggedIn"))
            {
                // Setting null also raises the IsRetrieved change, since IsRetrieved is derived
                // from the list being non-null.
                Subscriptions = null;
            }
        }



        private ISessionManager m_sessionManager;
        #endregion
        #region Protected Type Members
        protected List<ChannelAndCollectionAccessInfo> m_userSubscriptions;
        protected IUserSubscriptionsDataRetriever m_userSubscriptionsRetriever;
        #endregion
    }
}

/*
 * Keeps the channels and collections the user subscribed to, both for display and for
 * download-rights checks. While activated, a change of IsUserLoggedIn asks the data retriever for
 * the subscriptions of a logged-in user; the retriever answers through its Retrieved or Error
 * event, and Retrieved rebuilds both the flat list behind HasDownloadRightsOn and the grouped
 * array behind SubscriptionGroups. Logging out empties both at once without calling the retriever.
 * IsRetrieving is true from the request until either answer arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// The channels and collections the logged-in user subscribed to, read again whenever the
    /// session's login changes (unless IsActivated is false), one group per channel. Each entry
    /// carries the presenter item of the channel or collection from the context's global cache.
    /// </summary>
    public class UserSubscriptionsViewModel : BindableObject, IUserSubscriptionsViewModel
    {
        #region Constructor

        public UserSubscriptionsViewModel(IPresenterContext presenterContext, IUserSubscriptionsDataRetriever dataRetriever)
        {
            m_presenterContext = Guard.ArgumentNull("presenterContext", presenterContext);
            m_dataRetriever = Guard.ArgumentNull("dataRetriever", dataRetriever);
            // Wired in the constructor so that answers to any later request are handled; retrieval
            // results arrive only through these events.
            m_dataRetriever.UserSubscriptionsRetrieved += OnUserSubscriptionsRetrieved;
            m_dataRetriever.UserSubscriptionsError += OnUserSubscriptionsError;
            m_presenterContext.SessionManager.PropertyChanged += OnSessionManagerPropertyChanged;
            // An empty array rather than null, so SubscriptionGroups can be enumerated before the
            // first retrieval.
            m_subscriptionGroups = new ISubscriptionGroup[0];
            // Active from the start. Setting IsActivated to false only stops new retrievals on
            // login changes; the current subscriptions stay in place.
            m_isActivated = true;
        }

        #endregion

        #region IUserSubscriptionsViewModel

        public ISubscriptionGroup[] SubscriptionGroups
        {
            get { return m_subscriptionGroups; }
        }

        public bool IsRetrieving
        {
            get { return m_isRetrieving; }
            private set
            {
                if (m_isRetrieving == value)
                    return;
                m_isRetrieving = value;
                RaisePropertyChanged("IsRetrieving");
            }
        }

        /// <summary>
        /// Turning activation back on does not retrieve by itself; the next IsUserLoggedIn change
        /// does.
        /// </summary>
        public bool IsActivated
        {
            get { return m_isActivated; }
            set
            {
                if (m_isActivated == value)
                    return;
                m_isActivated = value;
                RaisePropertyChanged("IsActivated");
            }
        }

        /// <summary>
        /// True when the match's collection, or its whole channel, is among the subscriptions and
        /// the user's rights on it allow downloading.
        /// </summary>
        public bool HasDownloadRightsOn(IPresenterItemMatch match)
        {
            // A null match or one without a content reference has no rights.
            if (match == null || match.ContentReference == null)
                return false;

            DCPReference reference = match.ContentReference;
            // Example: an entry for channel 5 with channel access and CanDownload allows any match
            // whose PoolId is 5; an entry for channel 5, collection 12 allows only matches of
            // collection 12, not 13. Entries with null rights never allow downloading.
            return m_subscriptions.Any(x => x.ChannelId == reference.PoolId
                && (x.IsChannelAccess || x.CollectionId == reference.CollectionId)
                && x.UserCollectionRights != null && x.UserCollectionRights.CanDownload);
        }

        #endregion

        #region Private methods

        private void UpdateSubscriptionsForCurrentUser()
        {
            // Logged out: the subscriptions are emptied synchronously, and SetSubscriptions also
            // clears IsRetrieving.
            if (!m_presenterContext.SessionManager.IsUserLoggedIn)
            {
                SetSubscriptions(new ChannelAndCollectionAccessInfo[0]);
                return;
            }
            IsRetrieving = true;
            // The result comes back through OnUserSubscriptionsRetrieved or
            // OnUserSubscriptionsError, which end IsRetrieving.
            m_dataRetriever.RetrieveUserSubscriptions(m_presenterContext.SessionManager);
        }

        private void SetSubscriptions(IEnumerable<ChannelAndCollectionAccessInfo> subscriptions)
        {
            // The answer is copied into a new list, so it is enumerated once and later changes to
            // the source do not reach the rights check.
            m_subscriptions = new List<ChannelAndCollectionAccessInfo>(subscriptions);
            IPresenterDataGlobalCache cache = m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache;

            var groups = new List<ISubscriptionGroup>();
            // One group per distinct ChannelId, in the order channels first appear in the answer.
            foreach (var channelSubscriptions in m_subscriptions.GroupBy(x => x.ChannelId))
            {
                // If the cache item is not a channel the cast gives null, and the group's name is
                // then null.
                var channel = cache.FindOrCreatePresenterItem(new DCPReference(channelSubscriptions.Key)) as IPresenterItemChannel;
                var collections = channelSubscriptions.Where(x => x.IsCollectionAccess)
                    .Select(x => (ISubscribedContent)new SubscribedCollection(x.ChannelId, cache.FindOrCreatePresenterItem(new DCPReference(x.ChannelId, x.CollectionId)) as IPresenterItemCollection))
                    .ToArray();

                ISubscribedContent[] contents;
                // Example: channel 5 with channel access and collections 12 and 13 gives one
                // SubscribedChannel nesting both collections; without channel access the two
                // SubscribedCollection entries are listed directly in the group.
                if (channelSubscriptions.Any(x => x.IsChannelAccess))
                {
                    contents = new ISubscribedContent[] { new SubscribedChannel(channel, collections.Cast<ISubscribedCollection>().ToArray()) };
                }
                else
                {
                    contents = collections;
                }
                groups.Add(new SubscriptionGroup(channelSubscriptions.Key, channel != null ? channel.Name : null, contents));
            }

            // The array is replaced whole, and SubscriptionGroups is notified after IsRetrieving
            // is cleared.
            m_subscriptionGroups = groups.ToArray();
            IsRetrieving = false;
            RaisePropertyChanged("SubscriptionGroups");
        }

        private void OnUserSubscriptionsRetrieved(IEnumerable<ChannelAndCollectionAccessInfo> userSubscriptions)
        {
            // A null answer is treated as no subscriptions.
            SetSubscriptions(userSubscriptions ?? new ChannelAndCollectionAccessInfo[0]);
        }

        private void OnUserSubscriptionsError(Exception exception)
        {
            // An error keeps the previous subscriptions and groups; only the retrieving flag is
            // cleared.
            IsRetrieving = false;
        }

        private void OnSessionManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsUserLoggedIn triggers a retrieval here, and only while activated.
            if (IsProperty(sender, e, "IsUserLoggedIn") && m_isActivated)
            {
                UpdateSubscriptionsForCurrentUser();
            }
        }

        #endregion

        #region Subscribed contents

        private class SubscriptionGroup : ISubscriptionGroup
        {
            public SubscriptionGroup(long id, string name, ISubscribedContent[] subscriptions)
            {
                Id = id;
                Name = name;
                Subscriptions = subscriptions;
            }

            public string Name { get; private set; }
            public long Id { get; private set; }
            public ISubscribedContent[] Subscriptions { get; private set; }
        }

        /// <summary>
        /// Id falls back to 0 and Name and Logo to null when the presenter item is missing, as
        /// happens when the cache item's cast fails; Logo comes from the item's Thumbnail.
        /// </summary>
        private abstract class SubscribedContent : ISubscribedContent
        {
            protected SubscribedContent(IPresenterItem presenterItem)
            {
                PresenterItem = presenterItem;
            }

            public long Id { get { return PresenterItem != null ? PresenterItem.Id : 0; } }
            public string Name { get { return PresenterItem != null ? PresenterItem.Name : null; } }
            public string Logo { get { return PresenterItem != null ? PresenterItem.Thumbnail : null; } }
            public abstract bool HasExpired { get; }
            public IPresenterItem PresenterItem { get; private set; }
        }

        private class SubscribedChannel : SubscribedContent, ISubscribedChannel
        {
            public SubscribedChannel(IPresenterItemChannel channel, ISubscribedCollection[] collections)
                : base(channel)
            {
                PresenterItemChannel = channel;
                SubscribedCollections = collections;
            }

            /// <summary>
            /// A channel counts as expired only when its status reports ChannelValidityHasExpired;
            /// a missing status counts as not expired.
            /// </summary>
            public override bool HasExpired
            {
                get { return PresenterItemChannel != null && PresenterItemChannel.ChannelStatus != null && PresenterItemChannel.ChannelStatus.State == ChannelStatusStateEnum.ChannelValidityHasExpired; }
            }

            public IPresenterItemChannel PresenterItemChannel { get; private set; }
            public ISubscribedCollection[] SubscribedCollections { get; private set; }
        }

        private class SubscribedCollection : SubscribedContent, ISubscribedCollection
        {
            public SubscribedCollection(long channelId, IPresenterItemCollection collection)
                : base(collection)
            {
                ChannelId = channelId;
                PresenterItemCollection = collection;
            }

            /// <summary>
            /// Subscribed collections always report not expired.
            /// </summary>
            public override bool HasExpired
            {
                get { return false; }
            }

            public long ChannelId { get; private set; }
            public IPresenterItemCollection PresenterItemCollection { get; private set; }
        }

        #endregion

        #region Member variables

        private readonly IPresenterContext m_presenterContext;
        private readonly IUserSubscriptionsDataRetriever m_dataRetriever;
        /// <summary>
        /// Starts empty, so HasDownloadRightsOn returns false until the first answer arrives.
        /// </summary>
        private List<ChannelAndCollectionAccessInfo> m_subscriptions = new List<ChannelAndCollectionAccessInfo>();
        private ISubscriptionGroup[] m_subscriptionGroups;
        private bool m_isRetrieving;
        private bool m_isActivated;

        #endregion
    }
}

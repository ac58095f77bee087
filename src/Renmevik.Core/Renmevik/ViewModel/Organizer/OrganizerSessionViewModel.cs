/*
 * Exposes, for data binding, the names, web URLs and permission flags of the channel and
 * collection that the presenter's location manager currently points to. InitPresenterContext
 * stores the presenter context and subscribes to its session and location managers. Each public
 * getter then reads the current channel or collection through two private properties that cache
 * the item and keep a PropertyChanged subscription on it. A location change drops both cached
 * items and raises notifications for every dependent property, while session or item changes raise
 * only the notifications they affect. Until InitPresenterContext runs, every getter returns false
 * or an empty string.
 */
#region imports

using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.DCPSecurity.Base;
using DF_ChannelRights = Renmevik.DCPSecurity.Base.UserChannelRights;
using DF_CollectionRights = Renmevik.DCPSecurity.Base.UserCollectionRights;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;

#endregion

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// This class defines the view model supporting controls (e.g. a collection tree or a channel tree)
    /// for the Organizer application.
    /// The environment in which this class is used is assumed to be a Renmevik trimmed application with
    /// a unique presenter context and the need to access the information regarding the server
    /// to which the presenter is connected.
    /// </summary>
    public class OrganizerSessionViewModel : ViewModelBase, IOrganizerSessionViewModel
    {
        #region Constructor

        /// <summary>
        /// Both cached items start null, so the first read of CurrentPresenterItemChannel or
        /// CurrentPresenterItemCollection always asks the location manager and subscribes to what
        /// it returns.
        /// </summary>
        public OrganizerSessionViewModel()
        {
            m_currentPresenterItemChannel = null;
            m_currentPresenterItemCollection = null;
        }

        #endregion

        #region IOrganizerPresenterViewModel Members
        /// <summary>
        /// Must be called before any getter can return a name, URL or right. Each call adds another
        /// pair of handlers to the session and location managers of the given context.
        /// </summary>
        public void InitPresenterContext(Model.Presenter.IPresenterContext presenterContext)
        {
            // The context is stored before the registrations because both Register methods skip
            // subscribing while the field is null.
            m_presenterContext = presenterContext;

            // register for the PropertyChange event on the session manager
            RegisterSessionManagerPropertyChange();

            // register for the PropertyChange event on the location manager
            RegisterLocationManagerPropertyChange();
        }
        #endregion

        #region Channel Context

        /// <summary>
        /// Getter with side effects: it returns the cached channel but swaps it, and moves the
        /// PropertyChanged subscription, whenever the location manager reports a different one.
        /// Every public channel getter goes through here, so reading a property is enough to keep
        /// the subscription current.
        /// </summary>
        private IPresenterItemChannel CurrentPresenterItemChannel
        {
            get
            {
                // time to retrieve the new channel
                IPresenterItemChannel newCurrentPresenterItemChannel = null;
                if (m_presenterContext != null)
                {
                    newCurrentPresenterItemChannel =
                        m_presenterContext.LocationManager.GetCurrentChannel();
                }
                // The cache is kept only when both the old and the new channel exist and share an
                // Id. For example, cached Id 5 and reported Id 5 keeps the old instance and its
                // handler, even if the manager returned a new object. Reported Id 7 replaces it. A
                // null on either side always takes the replace path, where null-safe
                // register/unregister calls do nothing.
                if ((newCurrentPresenterItemChannel == null) ||
                    (m_currentPresenterItemChannel == null) ||
                    (m_currentPresenterItemChannel.Id !=
                     newCurrentPresenterItemChannel.Id))
                {
                    // Unsubscribing before overwriting the field matters. Afterwards there would
                    // be no reference left to detach the handler from, and the old channel would
                    // keep raising notifications into this view model.
                    UnregisterPropertyChangeOnCurrentChannel();
                    m_currentPresenterItemChannel =
                        newCurrentPresenterItemChannel;
                    RegisterPropertyChangeOnCurrentChannel();
                }
                return m_currentPresenterItemChannel;
            }
        }

        /// <summary>
        /// Null-checked because the cache is null before the first read and after a location
        /// change.
        /// </summary>
        private void UnregisterPropertyChangeOnCurrentChannel()
        {
            if (m_currentPresenterItemChannel != null)
            {
                m_currentPresenterItemChannel.PropertyChanged -=
                    new PropertyChangedEventHandler(
                        CurrentChannel_PropertyChanged);
            }
        }

        private void RegisterPropertyChangeOnCurrentChannel()
        {
            if (m_currentPresenterItemChannel != null)
            {
                m_currentPresenterItemChannel.PropertyChanged +=
                    new PropertyChangedEventHandler(
                        CurrentChannel_PropertyChanged);
            }
        }

        #endregion

        #region Collection Context

        /// <summary>
        /// Same caching and re-subscription rule as CurrentPresenterItemChannel, applied to the
        /// location manager's current collection and to the collection handler.
        /// </summary>
        private IPresenterItemCollection CurrentPresenterItemCollection
        {
            get
            {
                // time to retrieve the new collection
                IPresenterItemCollection newCurrentPresenterItemCollection = null;
                if (m_presenterContext != null)
                {
                    newCurrentPresenterItemCollection =
                        m_presenterContext.LocationManager.GetCurrentCollection();
                }
                // A reported collection with the cached Id keeps the cached instance. A null or
                // different Id swaps the cache and the subscription.
                if ((newCurrentPresenterItemCollection == null) ||
                    (m_currentPresenterItemCollection == null) ||
                    (m_currentPresenterItemCollection.Id !=
                     newCurrentPresenterItemCollection.Id))
                {
                    // Detach from the old collection first, so CurrentCollection_PropertyChanged
                    // only ever hears from the collection held in the field.
                    UnregisterPropertyChangeOnCurrentCollection();
                    m_currentPresenterItemCollection =
                        newCurrentPresenterItemCollection;
                    RegisterPropertyChangeOnCurrentCollection();
                }
                return m_currentPresenterItemCollection;
            }
        }

        private void UnregisterPropertyChangeOnCurrentCollection()
        {
            if (m_currentPresenterItemCollection != null)
            {
                m_currentPresenterItemCollection.PropertyChanged -=
                    new PropertyChangedEventHandler(
                        CurrentCollection_PropertyChanged);
            }
        }

        private void RegisterPropertyChangeOnCurrentCollection()
        {
            if (m_currentPresenterItemCollection != null)
            {
                m_currentPresenterItemCollection.PropertyChanged +=
                    new PropertyChangedEventHandler(
                        CurrentCollection_PropertyChanged);
            }
        }

        #endregion

        #region IOrganizerPresenterViewModel's Properties

        /// <summary>
        /// Indicates whether the application is in the collection or channel context.
        /// </summary>
        public bool IsInCollectionContext
        {
            get
            {
                // Collection context means a non-zero CollectionId in the location context. For
                // example, CollectionId 0 gives channel context and CollectionId 12 gives
                // collection context. Without a presenter context the answer is false.
                return ((m_presenterContext != null) &&
                        (m_presenterContext.LocationManager.LocationContext.CollectionId != 0));
            }
        }

        /// <summary>
        /// Indicates the name of the current collection, assuming we're in the collection context
        /// and have the right to see the collection. Otherwise, the name is empty.
        /// </summary>
        public string CurrentCollectionName
        {
            get
            {
                if (IsInCollectionContext)
                {
                    // CanBrowseCollection reads CurrentPresenterItemCollection itself, so the
                    // cache is already refreshed by the time the next line reads it again.
                    if (CanBrowseCollection)
                    {
                        IPresenterItemCollection currentCollection = CurrentPresenterItemCollection;
                        if (currentCollection != null)
                        {
                            return currentCollection.Name;
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Same gating as CurrentCollectionName: collection context, browse right, and a non-null
        /// collection. Otherwise the URL is an empty string.
        /// </summary>
        public string CurrentCollectionWebUrl
        {
            get
            {
                if (IsInCollectionContext)
                {
                    if (CanBrowseCollection)
                    {
                        IPresenterItemCollection currentCollection = CurrentPresenterItemCollection;
                        if (currentCollection != null)
                        {
                            return currentCollection.WebUrl;
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Indicates the name of the current channel, if we're in the collection or channel context
        /// and have the right to see the channel. Otherwise, the name is empty.
        /// </summary>
        public string CurrentChannelName
        {
            get
            {
                // Unlike the collection getters, there is no context or rights check here. Any
                // channel the location manager reports yields its name.
                IPresenterItemChannel currentChannel = CurrentPresenterItemChannel;
                if (currentChannel != null)
                {
                    return currentChannel.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Follows the same rule as CurrentChannelName, returning the channel's WebUrl or an empty
        /// string when no channel is current.
        /// </summary>
        public string CurrentChannelWebUrl
        {
            get
            {
                IPresenterItemChannel currentChannel = CurrentPresenterItemChannel;
                if (currentChannel != null)
                {
                    return currentChannel.WebUrl;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// True only when CurrentCollectionName passed all its checks and the collection's name
        /// itself is non-empty.
        /// </summary>
        public bool IsCollectionNameRetrieved
        {
            get
            {
                return (!String.IsNullOrEmpty(CurrentCollectionName));
            }
        }

        public bool IsChannelNameRetrieved
        {
            get
            {
                return (!String.IsNullOrEmpty(CurrentChannelName));
            }
        }

        /// <summary>
        /// Indicates whether there is enough information to construct a view.
        /// </summary>
        public bool IsEditionContextReady
        {
            get
            {
                // Checks run in order: presenter context and user info, then a channel name, then,
                // only in collection context, a browsable named collection. In channel context the
                // collection is never consulted.
                if ((m_presenterContext == null) ||
                    (m_presenterContext.SessionManager.UserInfo == null))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(CurrentChannelName))
                {
                    return false;
                }

                // CurrentCollectionName is empty when browsing is not allowed, so an unbrowsable
                // collection also makes the context not ready.
                if (IsInCollectionContext &&
                    String.IsNullOrEmpty(CurrentCollectionName))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Indicates whether the user has the rights to edit and modify contents in the given channel.
        /// </summary>
        public bool CanManageContent
        {
            get
            {
                IPresenterItemChannel currentChannel = CurrentPresenterItemChannel;
                if (currentChannel == null)
                {
                    return false;
                }

                DF_ChannelRights rights = null;
                // A channel whose UserChannelBond throws NotImplementedException is treated as
                // granting no content rights instead of propagating the exception.
                try
                {
                    rights = currentChannel.UserChannelBond;
                }
                catch (NotImplementedException)
                {
                    return false;
                }

                if (rights != null)
                {
                    return rights.CanManageContent;
                }
                return false;
            }

        }

        /// <summary>
        /// Indicates whether the user has the rights to edit, modify and delete SOURCES in the given channel.
        /// </summary>
        public bool CanDeleteMatchFromPool
        {
            get
            {
                // Defaults to false, so a missing channel or missing rights object both deny
                // deletion.
                bool canDelete = false;
                IPresenterItemChannel channel = CurrentPresenterItemChannel;
                if (channel != null)
                {
                    DF_ChannelRights rights = channel.UserChannelBond;
                    if (rights != null)
                    {
                        canDelete = rights.CanDeleteMatch;
                    }
                }
                return (canDelete);
            }
        }

        public bool CanDefineKeywordInPool
        {
            get
            {
                // Same defaulting as CanDeleteMatchFromPool: no channel or no rights object means
                // the keyword right is denied.
                bool canDefine = false;
                IPresenterItemChannel channel = CurrentPresenterItemChannel;
                if (channel != null)
                {
                    DF_ChannelRights rights = channel.UserChannelBond;
                    if (rights != null)
                    {
                        canDefine = rights.CanDefineKeyword;
                    }
                }
                return (canDefine);
            }
        }

        public bool CanShareContentContext
        {
            get
            {
                // In collection context sharing is allowed outright, without consulting the
                // channel's rights. Only channel context falls through to the
                // CanShareChannelContext flag.
                if (IsInCollectionContext)
                {
                    return (true);
                }
                bool canShare = false;
                IPresenterItemChannel channel = CurrentPresenterItemChannel;
                if (channel != null)
                {
                    DF_ChannelRights rights = channel.UserChannelBond;
                    if (rights != null)
                    {
                        canShare = rights.CanShareChannelContext;
                    }
                }
                return (canShare);
            }
        }

        public bool CanRemoveMatchFromCollection
        {
            get
            {
                // Collection rights come from the cached current collection. With no collection,
                // as in channel context, removal is denied.
                bool canRemove = false;
                IPresenterItemCollection currentCollection = CurrentPresenterItemCollection;
                if (currentCollection != null)
                {
                    DF_CollectionRights rights = currentCollection.UserCollectionBond;
                    if (rights != null)
                    {
                        canRemove = rights.CanRemoveMatch;
                    }
                }
                return (canRemove);
            }
        }

        public bool CanPromoteMatchInCollection
        {
            get
            {
                bool canPromote = false;
                IPresenterItemCollection currentCollection = CurrentPresenterItemCollection;
                if (currentCollection != null)
                {
                    DF_CollectionRights rights = currentCollection.UserCollectionBond;
                    // Warning: the existence of the promotional match must be done in conjunction with the rights
                    List<long> promotionalMatchIdList = currentCollection.PromotionalMatchIdList;
                    // The promote right counts only when the collection also has a promotional
                    // match id list. A null list denies promotion even if CanPromoteMatch is set.
                    // An empty, non-null list still lets the flag through.
                    if ((rights != null) && (promotionalMatchIdList != null))
                    {
                        // The user has the right if it's set in the collection rights
                        canPromote = rights.CanPromoteMatch;
                    }
                }
                return (canPromote);
            }
        }

        /// <summary>
        /// The browse right comes from the collection's IsBrowsable flag. With no current
        /// collection it is false, which in turn empties the collection name and URL.
        /// </summary>
        public bool CanBrowseCollection
        {
            get
            {
                IPresenterItemCollection currentCollection = CurrentPresenterItemCollection;
                return ((currentCollection != null) && currentCollection.IsBrowsable);
            }
        }

        #endregion

        #region event listeners

        /// <summary>
        /// Does nothing without a presenter context, which is why InitPresenterContext assigns the
        /// field first.
        /// </summary>
        protected void RegisterSessionManagerPropertyChange()
        {
            if (m_presenterContext != null)
            {
                m_presenterContext.SessionManager.PropertyChanged +=
                    new PropertyChangedEventHandler(
                        SessionManager_PropertyChanged);
            }
        }

        /// <summary>
        /// The location handler is what invalidates the cached channel and collection. Without it
        /// the cache would only change when a getter happens to be read.
        /// </summary>
        protected void RegisterLocationManagerPropertyChange()
        {
            if (m_presenterContext != null)
            {
                m_presenterContext.LocationManager.PropertyChanged +=
                    new PropertyChangedEventHandler(
                        LocationManager_PropertyChanged);
            }
        }

        /// <summary>
        /// Raises notifications for the four channel-rights properties so bound controls re-read
        /// them, which also refreshes the cached channel through CurrentPresenterItemChannel.
        /// </summary>
        private void NotifyNewRightsForChannel()
        {
            RaisePropertyChanged("CanManageContent");
            RaisePropertyChanged("CanDeleteMatchFromPool");
            RaisePropertyChanged("CanDefineKeywordInPool");
            RaisePropertyChanged("CanShareContentContext");
        }

        /// <summary>
        /// Raises notifications for the two properties that read UserCollectionBond.
        /// CanBrowseCollection is not included, since it depends on IsBrowsable rather than on the
        /// rights object.
        /// </summary>
        private void NotifyNewRightsForCollection()
        {
            RaisePropertyChanged("CanRemoveMatchFromCollection");
            RaisePropertyChanged("CanPromoteMatchInCollection");
        }

        /// <summary>
        /// A login-state change refreshes all rights and readiness. A UserInfo change affects only
        /// IsEditionContextReady, the one getter that reads UserInfo.
        /// </summary>
        private void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsUserLoggedIn"))
            {
                NotifyNewRightsForChannel();
                NotifyNewRightsForCollection();
                RaisePropertyChanged("IsEditionContextReady");
            }
            else if (IsProperty(sender, e, "UserInfo"))
            {
                RaisePropertyChanged("IsEditionContextReady");
            }
        }

        private void LocationManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "LocationContext"))
            {
                // Handlers are detached and the cache is cleared, so the next getter read fetches
                // the new items from the location manager and subscribes to them. Merely nulling
                // the fields would leave handlers on the old items.
                UnregisterPropertyChangeOnCurrentChannel();
                UnregisterPropertyChangeOnCurrentCollection();
                m_currentPresenterItemChannel = null;
                m_currentPresenterItemCollection = null;
                // The notifications follow the cache reset, so bindings that re-read in response
                // see the new location's channel and collection.
                NotifyNewRightsForChannel();
                NotifyNewRightsForCollection();
                RaisePropertyChanged("IsInCollectionContext");
                NotifyCurrentCollectionPropertyChanged();
                NotifyCurrentChannelPropertyChanged();
                RaisePropertyChanged("CanBrowseCollection");
                RaisePropertyChanged("CanShareContentContext");
            }
        }

        /// <summary>
        /// Rights changes refresh the rights flags. Name or Id changes refresh the name, URL and
        /// readiness properties.
        /// </summary>
        private void CurrentChannel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "UserChannelBond"))
            {
                NotifyNewRightsForChannel();
            }
            else if (IsProperty(sender, e, "Name") || IsProperty(sender, e, "Id"))
            {
                NotifyCurrentChannelPropertyChanged();
            }
        }

        /// <summary>
        /// Each collection property maps to the dependents that read it. For example,
        /// PromotionalMatchIdList affects only CanPromoteMatchInCollection, because that getter is
        /// the only one that checks the list.
        /// </summary>
        private void CurrentCollection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "UserCollectionBond"))
            {
                NotifyNewRightsForCollection();
            }
            else if (IsProperty(sender, e, "PromotionalMatchIdList"))
            {
                RaisePropertyChanged("CanPromoteMatchInCollection");
            }
            else if (IsProperty(sender, e, "Name") || IsProperty(sender, e, "Id"))
            {
                NotifyCurrentCollectionPropertyChanged();
            }
            else if (IsProperty(sender, e, "IsBrowsable"))
            {
                // The collection name, URL and retrieved flag are all gated by
                // CanBrowseCollection, so a browse change alters them as well.
                RaisePropertyChanged("CanBrowseCollection");
                // because can Browse has changed, and therefore the naming too
                NotifyCurrentCollectionPropertyChanged();
            }
        }

        /// <summary>
        /// IsEditionContextReady is included because it requires a non-empty channel name.
        /// </summary>
        private void NotifyCurrentChannelPropertyChanged()
        {
            RaisePropertyChanged("CurrentChannelName");
            RaisePropertyChanged("CurrentChannelWebUrl");
            RaisePropertyChanged("IsChannelNameRetrieved");
            RaisePropertyChanged("IsEditionContextReady");
        }

        /// <summary>
        /// IsEditionContextReady is included because in collection context it requires a non-empty
        /// collection name.
        /// </summary>
        private void NotifyCurrentCollectionPropertyChanged()
        {
            RaisePropertyChanged("CurrentCollectionName");
            RaisePropertyChanged("CurrentCollectionWebUrl");
            RaisePropertyChanged("IsCollectionNameRetrieved");
            RaisePropertyChanged("IsEditionContextReady");
        }

        #endregion

        #region fields

        /// <summary>
        /// Set only by InitPresenterContext. While it is null, every getter falls back to false or
        /// an empty string.
        /// </summary>
        private IPresenterContext m_presenterContext;
        /// <summary>
        /// Cached current channel, the only channel that has CurrentChannel_PropertyChanged
        /// attached. It is replaced by CurrentPresenterItemChannel and cleared on location changes.
        /// </summary>
        private IPresenterItemChannel m_currentPresenterItemChannel;
        /// <summary>
        /// Cached current collection, kept in step with its CurrentCollection_PropertyChanged
        /// subscription by the same refresh and clear rules as the channel cache.
        /// </summary>
        private IPresenterItemCollection m_currentPresenterItemCollection;

        #endregion

    }
}

/*
 * Tracks the subscription state of the logged-in user by listening to the session manager: a
 * change of UserInfo or IsUserLoggedIn runs RefreshSubscriptionStatus, which reads the user
 * information and, when the user has a personal channel, asks a ChannelManager for that channel's
 * status and waits for its completion or failure event. ApplyStatus writes the outcome into the
 * Settings object, and the licence, expiry, quota and collection flags are read back from
 * Settings, falling back to false, -1 or DateTime.MinValue while no settings are set. Change
 * notifications from Settings are raised again under the same property name. ChannelStatus,
 * ChannelStatusError and IsConnectedTo are held here rather than in Settings.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// The myRenmevik subscription of the logged-in user, as the platform tells it: the user's
    /// information (account, personal channel, licence and its expiry) and the status of the
    /// personal channel. It is read again whenever the session's user information changes; the
    /// values are kept in Settings, whose changes are passed on.
    /// </summary>
    public class myRenmevikSubscription : BindableObject, ImyRenmevikSubscription
    {
        #region Constructor
        public myRenmevikSubscription(ISessionManager sessionManager)
        {
            m_sessionManager = Guard.ArgumentNull("sessionManager", sessionManager);
            // Nothing is read at construction; the first refresh comes from a session change or an
            // explicit RefreshSubscriptionStatus call.
            m_sessionManager.PropertyChanged += OnSessionManagerPropertyChanged;
        }
        #endregion

        #region ImyRenmevikSubscription members
        public IComponentLogger Logger { get; set; }

        public ImyRenmevikSubscriptionSettings Settings
        {
            get { return m_settings; }
            set
            {
                // The handler is detached from the outgoing settings first, so their later changes
                // are no longer raised again from this object.
                if (m_settings is INotifyPropertyChanged)
                {
                    ((INotifyPropertyChanged)m_settings).PropertyChanged -= OnSettingsPropertyChanged;
                }
                m_settings = value;
                if (m_settings != null)
                {
                    // The new settings receive the account already known here, so their AccountId
                    // matches this object's from the start.
                    m_settings.AccountId = m_accountId;
                }
                if (m_settings is INotifyPropertyChanged)
                {
                    ((INotifyPropertyChanged)m_settings).PropertyChanged += OnSettingsPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Setting another account clears the values the settings held for the previous one.
        /// </summary>
        public int AccountId
        {
            get { return m_accountId; }
            set
            {
                // An equal value returns early: refreshing for the same user does not reassign the
                // settings' AccountId and raises no notification.
                if (m_accountId == value)
                    return;
                m_accountId = value;
                if (m_settings != null)
                {
                    m_settings.AccountId = value;
                }
                RaisePropertyChanged("AccountId");
            }
        }

        /// <summary>
        /// -1 means no personal channel, the same value ApplyStatus stores when the user has none.
        /// </summary>
        public long ChannelId { get { return m_settings != null ? m_settings.ChannelId : -1; } }

        public bool IsConnectedTo
        {
            get { return m_isConnectedTo; }
            private set
            {
                if (m_isConnectedTo == value)
                    return;
                m_isConnectedTo = value;
                RaisePropertyChanged("IsConnectedTo");
            }
        }

        public bool HasSubscription { get { return m_settings != null && m_settings.HasSubscription; } }

        public bool IsValid { get { return m_settings != null && m_settings.IsValid; } }

        public bool HasExpired { get { return m_settings != null && m_settings.HasExpired; } }

        public DateTime ExpirationDate { get { return m_settings != null ? m_settings.ExpirationDate : DateTime.MinValue; } }

        public bool IsQuotaExceeded { get { return m_settings != null && m_settings.IsQuotaExceeded; } }

        public bool CanCreateCollection { get { return m_settings != null && m_settings.CanCreateCollection; } }

        /// <summary>
        /// Unlike AccountId and IsConnectedTo, this setter and ChannelStatusError's notify on every
        /// assignment, even null over null at the start of each refresh.
        /// </summary>
        public ChannelStatus ChannelStatus
        {
            get { return m_channelStatus; }
            private set
            {
                m_channelStatus = value;
                RaisePropertyChanged("ChannelStatus");
            }
        }

        public Exception ChannelStatusError
        {
            get { return m_channelStatusError; }
            private set
            {
                m_channelStatusError = value;
                RaisePropertyChanged("ChannelStatusError");
            }
        }

        /// <summary>
        /// Reads the subscription from the session's user information, then the status of the
        /// user's personal channel. The subscription is valid only when the user has a licence that
        /// has not expired and the personal channel's status is ok. Without a logged-in user
        /// nothing is valid and the subscription is not connected.
        /// </summary>
        public void RefreshSubscriptionStatus()
        {
            // A logged-out session is treated as having no user information, whatever UserInfo
            // still holds.
            UserInfo userInfo = m_sessionManager.IsUserLoggedIn ? m_sessionManager.UserInfo : null;

            // 0 is the account when no user is logged in; it reaches Settings through AccountId
            // before any status is applied.
            AccountId = userInfo != null ? userInfo.AccountId : 0;
            ChannelStatusError = null;
            ChannelStatus = null;

            // Without a user the settings are reset to no channel and no licence, so IsValid
            // becomes false; without settings only IsConnectedTo is cleared.
            if (userInfo == null || m_settings == null)
            {
                if (m_settings != null)
                {
                    ApplyStatus(-1, false, false, null);
                }
                IsConnectedTo = false;
                return;
            }

            long channelId = userInfo.PersonalChannelId;
            bool hasLicense = userInfo.HasLicense;
            bool hasLicenseExpired = userInfo.HasLicenseExpired;
            // A channel id of 0 or less skips the status request: the licence flags are stored,
            // but with a null status IsValid stays false and ExpirationDate is DateTime.MinValue.
            if (channelId <= 0)
            {
                ApplyStatus(-1, hasLicense, hasLicenseExpired, null);
                IsConnectedTo = true;
                return;
            }

            // m_channelManager holds the latest request; each handler compares against it, so a
            // result from a ChannelManager that a later refresh replaced is ignored. The handlers
            // use the channel id and licence flags captured when the request started.
            IChannelManager channelManager = new ChannelManager(channelId, m_sessionManager);
            m_channelManager = channelManager;
            channelManager.ChannelStatusRetrieveCompleted += delegate(object sender, ChannelStatus status)
            {
                if (m_channelManager != channelManager)
                    return;
                ApplyStatus(channelId, hasLicense, hasLicenseExpired, status);
                ChannelStatus = status;
                IsConnectedTo = true;
            };
            channelManager.ChannelStatusRetrieveFailed += delegate(object sender, Exception exception)
            {
                if (m_channelManager != channelManager)
                    return;
                // On failure the licence flags are still stored with no status, so IsValid is
                // false; IsConnectedTo becomes true on both outcomes, marking that the refresh for
                // a logged-in user finished.
                LogHelper.LogException(Logger, exception);
                ApplyStatus(channelId, hasLicense, hasLicenseExpired, null);
                ChannelStatusError = exception;
                IsConnectedTo = true;
            };
            // Reading the status starts its retrieval.
            ChannelStatus unused = channelManager.ChannelStatus;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Requires m_settings to be non-null; every caller checks. Example: licence held, not
        /// expired, state ChannelIsOk gives IsValid true; state QuotaHasBeenReached gives
        /// IsQuotaExceeded true and IsValid false; state ChannelValidityHasExpired gives HasExpired
        /// true even when the licence itself has not expired.
        /// </summary>
        private void ApplyStatus(long channelId, bool hasLicense, bool hasLicenseExpired, ChannelStatus status)
        {
            m_settings.ChannelId = channelId;
            m_settings.HasSubscription = hasLicense;
            m_settings.HasExpired = hasLicenseExpired || (status != null && status.State == ChannelStatusStateEnum.ChannelValidityHasExpired);
            m_settings.ExpirationDate = status != null ? status.ExpirationDate : DateTime.MinValue;
            m_settings.IsQuotaExceeded = status != null && status.State == ChannelStatusStateEnum.QuotaHasBeenReached;
            m_settings.CanCreateCollection = status != null && status.CanCreateCollection;
            m_settings.IsValid = hasLicense && !hasLicenseExpired && status != null && status.State == ChannelStatusStateEnum.ChannelIsOk;
        }

        private void OnSessionManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only login and user information changes start a refresh; other session properties
            // are ignored.
            if (IsProperty(sender, e, "UserInfo") || IsProperty(sender, e, "IsUserLoggedIn"))
            {
                RefreshSubscriptionStatus();
            }
        }

        private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The same name is raised here, so a change of the settings' HasExpired reaches
            // bindings on this object's HasExpired.
            RaisePropertyChanged(e.PropertyName);
        }
        #endregion

        #region Member variables
        readonly ISessionManager m_sessionManager;
        ImyRenmevikSubscriptionSettings m_settings;
        /// <summary>
        /// The ChannelManager of the latest refresh that reached a personal channel; compared by
        /// reference in the status handlers.
        /// </summary>
        IChannelManager m_channelManager;
        ChannelStatus m_channelStatus;
        Exception m_channelStatusError;
        int m_accountId;
        bool m_isConnectedTo;
        #endregion
    }
}

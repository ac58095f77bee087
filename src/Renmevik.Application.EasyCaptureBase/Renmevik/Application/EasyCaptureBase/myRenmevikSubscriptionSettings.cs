/*
 * Holds the cached subscription state for one account in a bindable, XML-storable form: channel,
 * validity, expiry, quota and collection rights. The account id acts as the key. It is not stored
 * and starts at -1, and changing it wipes every other field back to its default. Until an account
 * is set, setters store values silently. Afterwards each setter raises PropertyChanged, so
 * bindings only hear about values for a known account.
 */
using System;
using System.Xml.Serialization;
using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Application.EasyCaptureBase
{
    [Serializable]
    public class myRenmevikSubscriptionSettings : BindableObject, ImyRenmevikSubscriptionSettings, IVersionableSettings
    {
        #region Constructor
        public myRenmevikSubscriptionSettings()
        {
        }
        #endregion
        #region ISubscriptionSettings members
        [XmlIgnore]
        public int AccountId
        {
            set
            {
                // Assigning the current id does nothing, so the data is kept; any other id clears
                // the data through ResetToDefault, including the first one after a load, when
                // m_accountId is still -1. Example: account 7 with ChannelId 5, then AccountId =
                // 9, leaves ChannelId at -1.
                if (value == m_accountId)
                {
                    return;
                }
                m_accountId = value;
                // Note here that we must clean up the data
                // ie, in case the settings haved been restored with another account
                ResetToDefault();
            }
        }

        public long ChannelId
        {
            get { return m_channelId; }
            set
            {
                m_channelId = value;
                // The guard tests -1, the initial account id, so values set before any account is
                // assigned, such as those read by the XML loader, raise no event. The setter does
                // not compare with the old value, so reassigning the same value still notifies.
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("ChannelId");
                }
            }
        }
        public bool HasSubscription
        {
            get { return m_hasSubscription; }
            set
            {
                m_hasSubscription = value;
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("HasSubscription");
                }
            }
        }
        public bool IsValid
        {
            get { return m_IsValid; }
            set
            {
                m_IsValid = value;
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("IsValid");
                }
            }
        }
        public bool HasExpired
        {
            get { return m_hasExpired; }
            set
            {
                m_hasExpired = value;
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("HasExpired");
                }
            }
        }
        public DateTime ExpirationDate
        {
            get { return m_expirationDate; }
            set
            {
                m_expirationDate = value;
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("ExpirationDate");
                }
            }
        }
        public bool IsQuotaExceeded
        {
            get { return m_isQuotaExceeded; }
            set
            {
                m_isQuotaExceeded = value;
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("IsQuotaExceeded");
                }
            }
        }
        public bool CanCreateCollection
        {
            get { return m_canCreateCollection; }
            set
            {
                m_canCreateCollection = value;
                if (m_accountId != -1)
                {
                    RaisePropertyChanged("CanCreateCollection");
                }
            }
        }
        /// <summary>
        /// Writes the fields directly rather than through the setters, so a reset raises no
        /// PropertyChanged for the cleared values; m_accountId itself is not touched.
        /// </summary>
        protected void ResetToDefault()
        {
            m_channelId = -1;
            m_hasSubscription = false;
            m_IsValid = false;
            m_hasExpired = false;
            // Each value matches the field's initializer, so a reset account looks like a newly
            // built instance.
            m_expirationDate = DateTime.MinValue;
            m_isQuotaExceeded = false;
            m_canCreateCollection = false;
        }
        #endregion
        #region IRestorableSaving implementation
        // Registry keys
        private const string MYRENMEVIK_CHANNELID_KEY = "MYRENMEVIK_CHANNELID";
        private const string MYRENMEVIK_ISVALID_KEY = "MYRENMEVIK_ISVALID";
        private const string MYRENMEVIK_HASSUBSCRIPTION_KEY = "MYRENMEVIK_HASSUBSCRIPTION";
        private const string MYRENMEVIK_HASEXPIRED_KEY = "MYRENMEVIK_HASEXPIRED";
        private const string MYRENMEVIK_EXPIRATIONDATE_KEY = "MYRENMEVIK_EXPIRATIONDATE";
        private const string MYRENMEVIK_QUOTAEXCEEDED_KEY = "MYRENMEVIK_QUOTAEXCEEDED";
        private const string MYRENMEVIK_CANCREATECOLLECTION_KEY = "MYRENMEVIK_CANCREATECOLLECTION";

        /// <summary>
        /// -1 means no account assigned yet; the property setters test for it before notifying.
        /// </summary>
        int m_accountId = -1;
        long m_channelId = -1;
        bool m_hasSubscription;
        bool m_IsValid;
        bool m_hasExpired;
        DateTime m_expirationDate = DateTime.MinValue;
        bool m_isQuotaExceeded;
        bool m_canCreateCollection;

        const String LATEST_VERSION = "1.0";
        string m_version = "1.0";
        public string Version
        {
            get
            {
                return m_version;
            }
            set
            {
                m_version = value;
            }
        }
        public void Validate()
        {
            // Same version check as LoginSettings: Version must parse as a System.Version, older
            // values pass through the upgrade branch, and once parsing succeeds Version ends equal
            // to LATEST_VERSION.
            System.Version previous = new System.Version(Version);
            System.Version latest = new System.Version(LATEST_VERSION);
            if (previous < latest)
            {
                // Perform upgrade if there is something to be done
            }
            Version = LATEST_VERSION;
        }

        /// <summary>
        /// The settings are stored through XmlSerializer only, as the other settings classes.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

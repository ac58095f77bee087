/*
 * Holds the saved login details in a bindable, XML-storable form. The username, password and
 * account id are kept only as encrypted strings in the Encrypted properties. Their [XmlIgnore]
 * plain counterparts encrypt on set and decrypt on get. The other ids are stored as they are, and
 * each setter raises PropertyChanged. After loading, Validate brings Version up to LATEST_VERSION.
 */
using System;
using System.Xml.Serialization;

using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Application.EasyCaptureBase
{
    [Serializable]
    public class LoginSettings : BindableObject, IVersionableLoginSettings
    {
        [XmlIgnore]
        public string Username
        {
            get
            {
                try
                {
                    // Null or empty stored text reads as an empty string without calling Decrypt,
                    // and any exception from decryption also yields an empty string, so a corrupt
                    // stored value never escapes this getter.
                    return string.IsNullOrEmpty(EncryptedUsername) ? string.Empty : Encryptor.Decrypt(EncryptedUsername);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                // A null or empty username is stored as an empty string rather than encrypted, so
                // it reads back as empty; the notification names Username, not EncryptedUsername.
                EncryptedUsername = string.IsNullOrEmpty(value) ? string.Empty : Encryptor.Encrypt(value);

                RaisePropertyChanged("Username");
            }
        }

        /// <summary>
        /// Serialized form of Username; assigning it directly, as the XML loader does, raises no
        /// PropertyChanged.
        /// </summary>
        public string EncryptedUsername
        {
            set
            {
                m_username = value;
            }

            get
            {
                return m_username;
            }
        }

        [XmlIgnore]
        public string Password
        {
            get
            {
                try
                {
                    return string.IsNullOrEmpty(EncryptedPassword) ? string.Empty : Encryptor.Decrypt(EncryptedPassword);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                // Same scheme as Username: empty input stays empty, anything else is encrypted
                // before storage.
                EncryptedPassword = string.IsNullOrEmpty(value) ? string.Empty : Encryptor.Encrypt(value);

                RaisePropertyChanged("Password");
            }
        }

        public string EncryptedPassword
        {
            set
            {
                m_password = value;
            }

            get
            {
                return m_password;
            }
        }

        public string AutomaticLoginId
        {
            get { return m_automaticLoginId; }
            set
            {
                m_automaticLoginId = value;
                RaisePropertyChanged("AutomaticLoginId");
            }
        }

        public string UniqueUserId
        {
            get { return m_uniqueUserId; }
            set
            {
                m_uniqueUserId = value;
                RaisePropertyChanged("UniqueUserId");
            }
        }

        /// <summary>
        /// Not stored: the logger is set on the loaded settings.
        /// </summary>
        [XmlIgnore]
        public IComponentLogger ComponentLogger { get; set; }

        [XmlIgnore]
        public int AccountId
        {
            get
            {
                try
                {
                    // Decrypts and parses back to an int; an empty store or any failure in
                    // decryption or Int32.Parse gives 0. Example: setting 42 stores the encrypted
                    // text of "42", which reads back as 42.
                    return string.IsNullOrEmpty(EncryptedAccountId) ? 0 : Int32.Parse(Encryptor.Decrypt(EncryptedAccountId));
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            set
            {
                // Zero is not special-cased here: 0 is encrypted as "0", so this setter never
                // leaves EncryptedAccountId empty.
                EncryptedAccountId = Encryptor.Encrypt(value.ToString());

                RaisePropertyChanged("AccountId");
            }
        }

        public string EncryptedAccountId
        {
            set
            {
                m_accountId = value;
            }

            get
            {
                return m_accountId;
            }
        }

        public long PersonalChannelId
        {
            get { return m_personalChannelId; }
            set
            {
                m_personalChannelId = value;
                RaisePropertyChanged("PersonalChannelId");
            }
        }

        public long DefaultChannel
        {
            get { return m_defaultChannel; }
            set
            {
                m_defaultChannel = value;
                RaisePropertyChanged("DefaultChannel");
            }
        }
        public long DefaultCollection
        {
            get { return m_defaultCollection; }
            set
            {
                m_defaultCollection = value;
                RaisePropertyChanged("DefaultCollection");
            }
        }
        /// <summary>
        /// Sets both defaults to -1 through their setters, raising two PropertyChanged events;
        /// PersonalChannelId is left unchanged.
        /// </summary>
        public void SetDefaultValueForChannelAndCollection()
        {
            DefaultChannel = -1;
            DefaultCollection = -1;
        }

        public LoginSettings()
        {
        }

        const String LATEST_VERSION = "1.0";
        string m_version = "1.0";

        string m_username;
        string m_password;
        string m_automaticLoginId;
        string m_uniqueUserId;
        string m_accountId;

        /// <summary>
        /// -1 is the unset value for the three channel and collection ids, both here and in
        /// SetDefaultValueForChannelAndCollection.
        /// </summary>
        long m_personalChannelId = -1;
        long m_defaultChannel = -1;
        long m_defaultCollection = -1;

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
            // Version must hold text System.Version accepts, such as "1.0"; null or a malformed
            // string makes the constructor throw. A stored "0.9" compares lower than "1.0" and
            // enters the upgrade branch; either way Version ends at LATEST_VERSION.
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
    }
}

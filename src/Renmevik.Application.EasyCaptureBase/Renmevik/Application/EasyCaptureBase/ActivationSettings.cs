/*
 * Holds activation state as a bindable settings object saved with the XML serializer: an account
 * id kept only in encrypted form, a device id, a serialized activation code and the time of the
 * activation request. AccountId is worked out from EncryptedAccountId each time. Setting it
 * encrypts the number's text, and reading it decrypts and parses that text. Only the encrypted
 * string is written to XML. Validate checks the stored version string and stamps the latest one
 * onto the instance.
 */
using System;
using System.Xml.Serialization;

using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;

 namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Activation settings
    /// </summary>
    [Serializable]
    public class ActivationSettings : BindableObject, IActivationSettings, IVersionableSettings
    {
        #region Constants
        const string LATEST_VERSION = "1.0";
        #endregion
        
        #region Member Variables
        string m_version = "1.0";
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Account that is activated
        /// </summary>
        [XmlIgnoreAttribute]
        public int AccountId
        {
            get
            {
                int nAccountId;
                // A null or empty encrypted value gives -1, the same result as a value that fails
                // to decrypt or parse, so -1 means no usable account in every case.
                if (!String.IsNullOrEmpty(EncryptedAccountId))
                {
                    try
                    {
                        nAccountId = Int32.Parse(Encryptor.Decrypt(EncryptedAccountId));
                    }
                    catch (Exception)
                    {
                        // Any exception from decryption or Int32.Parse maps to -1 instead of
                        // reaching the caller. One example is decrypted text outside the int
                        // range.
                        nAccountId = -1;                        
                    }
                }
                else
                {
                    return -1;    
                }
                return nAccountId;
            }
            set
            {
                // Stores 42 as the encryption of "42". The change notification is raised for
                // AccountId here because the EncryptedAccountId setter raises none.
                EncryptedAccountId = Encryptor.Encrypt(value.ToString());
                RaisePropertyChanged("AccountId");
            }
        }

        string m_accountId;
        public string EncryptedAccountId
        {
            get
            {
                return m_accountId;
            }
            set
            {
                // An equal value returns early. No property-change event is raised by this setter
                // whether or not the value changes.
                if (m_accountId == value)
                    return;
                m_accountId = value;
            }
        }

        string m_deviceId;
        public string DeviceId
        {
            get
            {
                return m_deviceId;
            }
            set
            {
                // An unchanged value returns before notifying, so bindings see only real changes.
                if (m_deviceId == value)
                    return;

                m_deviceId = value;
                RaisePropertyChanged("DeviceId");
            }
        }

        string m_serializedActivationCode;
        public string SerializedActivationCode
        {
            get
            {
                return m_serializedActivationCode;
            }
            set
            {
                if ( m_serializedActivationCode == value)
                    return;

                m_serializedActivationCode = value;
                RaisePropertyChanged("SerializedActivationCode");
            }
        }

        DateTime m_activationTime;
        public DateTime ActivationRequestTime
        {
            get
            {
                return m_activationTime;
            }
            set
            {
                if (m_activationTime == value)
                    return;

                m_activationTime = value;
                RaisePropertyChanged("ActivationRequestTime");
            }
        }

        /// <summary>
        /// Reset the settings to its default value
        /// </summary>
        protected void ResetToDefault()
        {
            // Writes the backing fields directly, so no change notifications fire. DeviceId and
            // the encrypted account id keep their values.
            m_serializedActivationCode = String.Empty;
            m_activationTime = DateTime.MinValue;
        }
        #endregion // Public Properties.

        #region ISettings Implementation
        /// <summary>
        /// Gets or sets version information for the settings
        /// </summary>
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

        /// <summary>
        /// Validates the current version, and upgraded to the latest version
        /// </summary>
        public void Validate()
        {
            // Both versions must be well-formed version strings
            System.Version currentVersion = new System.Version(Version);
            // Constructing a System.Version throws for a malformed string such as "abc". A bad
            // stored version therefore makes Validate fail before it is overwritten below.
            System.Version latestVersion = new System.Version(LATEST_VERSION);

            //Update the current version to lastest
            Version = LATEST_VERSION;
        }

        /// <summary>
        /// The settings are stored through XmlSerializer only, as the other settings classes.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Runtime serialization through this method is refused. The XML serializer reads the
            // public properties instead and skips AccountId because of its XmlIgnore attribute.
            throw new NotSupportedException();
        }
        #endregion
    }
}

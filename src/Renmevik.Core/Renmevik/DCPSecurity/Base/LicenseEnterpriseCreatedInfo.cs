using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license enterprise created information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseEnterpriseCreatedInfo")]
    public class LicenseEnterpriseCreatedInfo : NotificationInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationLanguage">The notification language.</param>
        public LicenseEnterpriseCreatedInfo(string notificationLanguage)
        {
            // A deserialized instance gets its language from the XML through the private setter.
            // This constructor is not run when reading.
            NotificationLanguage = notificationLanguage;
        }

        /// <summary>
        /// Gets or sets the name of the license type.
        /// </summary>
        /// <value>License Type Name.</value>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// Gets or sets the Sender Account Id.
        /// </summary>
        /// <value>Sender Account Id.</value>
        [DataMember]
        public int SenderAccountId { get; set; }

        /// <summary>
        /// Gets or sets the name of the channel.
        /// </summary>
        /// <value>Channel Name.</value>
        [DataMember]
        public string ChannelName { get; set; }

        /// <summary>
        /// Gets or sets the welcome URL.
        /// </summary>
        /// <value>Welcome Url.</value>
        [DataMember]
        public string WelcomeUrl { get; set; }

        /// <summary>
        /// Gets or sets the distribution email.
        /// </summary>
        /// <value>Distribution Email.</value>
        [DataMember]
        public string DistributionEmail { get; set; }

        /// <summary>
        /// Gets the notification language.
        /// </summary>
        /// <value>Notification Language.</value>
        [DataMember]
        public string NotificationLanguage { get; private set; }

        /// <summary>
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // SenderAccountId is an int, so unset it prints 0 rather than an empty value.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseEnterpriseCreatedInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            // SenderAccountId is logged next to CustomerAccountId. Both are account ids and are
            // easy to confuse when reading logs.
            infoString.AppendFormat(", SenderAccountId = {0}", SenderAccountId);
            infoString.AppendFormat(", ChannelName = {0}", ChannelName);
            infoString.AppendFormat(", DistributionEmail = {0}", DistributionEmail);
            infoString.AppendFormat(", NotificationLanguage = {0}", NotificationLanguage);

            // WelcomeUrl appears only in a full dump.
            if (fullDump == true)
            {
                infoString.AppendFormat(", WelcomeUrl = {0}", WelcomeUrl);
                infoString.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                // The labels differ from the properties: TermsAndConditionsUrl shows TermsOfUseUrl
                // and CommercialTermsUrl shows GdprUrl.
                infoString.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                infoString.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                infoString.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                infoString.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return infoString.ToString();
        }

        /// <summary>
        /// Creates the LicenseEnterpriseCreatedInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseEnterpriseCreatedInfo.</returns>
        public static LicenseEnterpriseCreatedInfo CreateInfoFromSerializedString(string data)
        {
            // Null input throws ArgumentNullException and malformed base64 throws FormatException.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The contract Name and Namespace must match what was written, or
                // SerializationException is thrown.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseEnterpriseCreatedInfo));
                return (LicenseEnterpriseCreatedInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseEnterpriseCreatedInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseEnterpriseCreatedInfo));
                // All DataMember properties are written, including NotificationLanguage with its
                // private setter.
                serializer.WriteObject(ds, this);
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

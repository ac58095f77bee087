using System.Runtime.Serialization;
using System.IO;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the user missing information for an account password reset.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "AccountPasswordResetMissingInfo")]
    public class AccountPasswordResetMissingInfo : NotificationInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationLanguage">The notification language.</param>
        public AccountPasswordResetMissingInfo(string notificationLanguage)
        {
            // DataContractSerializer restores this value through the private setter without
            // running this constructor, so a deserialized instance keeps the language that was
            // written.
            NotificationLanguage = notificationLanguage;
        }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>Email Address.</value>
        [DataMember]
        public string EmailAddress { get; set; }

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
            // The first fields always appear in the log line; the fields in the fullDump block
            // appear only when it is true.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("AccountPasswordResetMissingInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", EmailAddress = {0}", EmailAddress);
            infoString.AppendFormat(", NotificationLanguage = {0}", NotificationLanguage);

            // The log labels in this block differ from the property names they print:
            // TermsAndConditionsUrl shows TermsOfUseUrl and CommercialTermsUrl shows GdprUrl. Log
            // searches must use the labels.
            if (fullDump == true)
            {
                infoString.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                infoString.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                infoString.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                infoString.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                infoString.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return infoString.ToString();
        }

        /// <summary>
        /// Creates the AccountPasswordResetMissingInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid AccountPasswordResetMissingInfo.</returns>
        public static AccountPasswordResetMissingInfo CreateInfoFromSerializedString(string data)
        {
            // A null string throws ArgumentNullException and text that is not valid base64 throws
            // FormatException, both before any XML is read.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The root element must match this type's contract name and namespace, or
                // ReadObject throws SerializationException. Renaming the contract stops older
                // stored strings from loading.
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountPasswordResetMissingInfo));
                return (AccountPasswordResetMissingInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an AccountPasswordResetMissingInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                // ToArray returns every byte written, whatever the stream position, so the
                // position does not need to be reset before encoding.
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountPasswordResetMissingInfo));
                serializer.WriteObject(ds, this);
                // Base64 makes the XML safe to store or pass as plain text.
                // CreateInfoFromSerializedString reverses exactly this encoding.
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

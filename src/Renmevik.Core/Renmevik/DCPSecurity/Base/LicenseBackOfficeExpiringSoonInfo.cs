using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license back office expiring soon information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseBackOfficeExpiringSoonInfo")]
    public class LicenseBackOfficeExpiringSoonInfo : NotificationInfo
    {
        /// <summary>
        /// Gets or sets the name of the license type.
        /// </summary>
        /// <value>License Type Name.</value>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// Gets or sets the renew my renmevik URL.
        /// </summary>
        /// <value>Renew My Renmevik Url.</value>
        [DataMember]
        public string RenewMyRenmevikUrl { get; set; }

        /// <summary>
        /// Gets or sets the contact renmevik URL.
        /// </summary>
        /// <value>Contact Renmevik Url.</value>
        [DataMember]
        public string ContactRenmevikUrl { get; set; }

        /// <summary>
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // This type has no constructor, so members not set by the caller stay null and print
            // as empty.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseBackOfficeExpiringSoonInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            // Both URLs are always part of the log line. fullDump adds only the shared account and
            // policy links.
            infoString.AppendFormat(", RenewMyRenmevikUrl = {0}", RenewMyRenmevikUrl);
            infoString.AppendFormat(", ContactRenmevikUrl = {0}", ContactRenmevikUrl);

            // The printed labels TermsAndConditionsUrl and CommercialTermsUrl carry the values of
            // TermsOfUseUrl and GdprUrl.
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
        /// Creates the LicenseBackOfficeExpiringSoonInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseBackOfficeExpiringSoonInfo.</returns>
        public static LicenseBackOfficeExpiringSoonInfo CreateInfoFromSerializedString(string data)
        {
            // Null or malformed base64 fails here with ArgumentNullException or FormatException.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // ReadObject throws SerializationException when the root element is not this
                // contract, for example a string from another message type.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseBackOfficeExpiringSoonInfo));
                return (LicenseBackOfficeExpiringSoonInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseBackOfficeExpiringSoonInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseBackOfficeExpiringSoonInfo));
                serializer.WriteObject(ds, this);
                // The result round-trips through CreateInfoFromSerializedString as long as the
                // contract Name and Namespace stay unchanged.
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

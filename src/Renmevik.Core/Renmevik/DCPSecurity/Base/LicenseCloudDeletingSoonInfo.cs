using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license cloud deleting soon information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseCloudDeletingSoonInfo")]
    public class LicenseCloudDeletingSoonInfo : NotificationInfo
    {
        /// <summary>
        /// Gets or sets the name of the license type.
        /// </summary>
        /// <value>License Type Name.</value>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// Gets or sets the grace period end date, in UTC time.
        /// </summary>
        /// <value>Grace Period End Date.</value>
        [DataMember]
        public DateTime GracePeriodEndDate { get; set; }

        /// <summary>
        /// Gets or sets the renew my renmevik URL.
        /// </summary>
        /// <value>Renew My Renmevik Url.</value>
        [DataMember]
        public string RenewMyRenmevikUrl { get; set; }

        /// <summary>
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // The date is formatted with the current culture, so log text differs between machines
            // with different regional settings.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseCloudDeletingSoonInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            // "(UTC time)" is only a label. GracePeriodEndDate is printed as stored, and an unset
            // value shows DateTime.MinValue.
            infoString.AppendFormat(", GracePeriodEndDate = {0} (UTC time)", GracePeriodEndDate);
            infoString.AppendFormat(", RenewMyRenmevikUrl = {0}", RenewMyRenmevikUrl);

            // TermsAndConditionsUrl and CommercialTermsUrl are labels for TermsOfUseUrl and
            // GdprUrl.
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
        /// Creates the LicenseCloudDeletingSoonInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseCloudDeletingSoonInfo.</returns>
        public static LicenseCloudDeletingSoonInfo CreateInfoFromSerializedString(string data)
        {
            // Invalid base64 throws FormatException and null throws ArgumentNullException.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The stored XML must name this contract at its root, or ReadObject throws
                // SerializationException.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseCloudDeletingSoonInfo));
                return (LicenseCloudDeletingSoonInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseCloudDeletingSoonInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseCloudDeletingSoonInfo));
                serializer.WriteObject(ds, this);
                // ToArray copies all written bytes, so the stream does not need to be rewound
                // first.
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

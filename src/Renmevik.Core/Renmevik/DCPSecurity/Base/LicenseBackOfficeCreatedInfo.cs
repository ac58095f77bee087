using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the license back office created information.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "LicenseBackOfficeCreatedInfo")]
    public class LicenseBackOfficeCreatedInfo : NotificationInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="notificationLanguage">The notification language.</param>
        public LicenseBackOfficeCreatedInfo(string notificationLanguage)
        {
            // The serializer sets the language through the private setter when reading, without
            // calling this constructor.
            NotificationLanguage = notificationLanguage;
        }

        /// <summary>
        /// Gets or sets the name of the license type.
        /// </summary>
        /// <value>License Type Name.</value>
        [DataMember]
        public string LicenseTypeName { get; set; }

        /// <summary>
        /// Gets or sets the end date, in UTC time.
        /// </summary>
        /// <value>End Date.</value>
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is device based.
        /// </summary>
        /// <value>Is Device Based.</value>
        [DataMember]
        public bool IsDeviceBased { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is life time.
        /// </summary>
        /// <value>Is Life Time.</value>
        [DataMember]
        public bool IsLifeTime { get; set; }

        /// <summary>
        /// Gets or sets the update access end date.
        /// </summary>
        /// <value>Update Access End Date.</value>
        [DataMember]
        public DateTime UpdateAccessEndDate { get; set; }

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
            // AppendFormat uses the current culture, so the layout of the dates and booleans in
            // this line depends on the machine that writes the log.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("LicenseBackOfficeCreatedInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LicenseTypeName = {0}", LicenseTypeName);
            // "(UTC time)" is only a label. The value is printed as stored and is not converted.
            // An unset date prints as DateTime.MinValue.
            infoString.AppendFormat(", EndDate = {0} (UTC time)", EndDate);
            infoString.AppendFormat(", IsDeviceBased = {0}", IsDeviceBased);
            // An unset UpdateAccessEndDate prints as DateTime.MinValue, whatever IsLifeTime says.
            infoString.AppendFormat(", IsLifeTime = {0}", IsLifeTime);
            infoString.AppendFormat(", UpdateAccessEndDate = {0} (UTC time)", UpdateAccessEndDate);
            infoString.AppendFormat(", DistributionEmail = {0}", DistributionEmail);
            infoString.AppendFormat(", NotificationLanguage = {0}", NotificationLanguage);

            // WelcomeUrl is logged only in a full dump, unlike the always-logged URLs of some
            // other message types.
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
        /// Creates the LicenseBackOfficeCreatedInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid LicenseBackOfficeCreatedInfo.</returns>
        public static LicenseBackOfficeCreatedInfo CreateInfoFromSerializedString(string data)
        {
            // Invalid base64 throws FormatException and null throws ArgumentNullException.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // DateTime members come back with the Kind recorded in the XML. A value written as
                // Utc is read back as Utc.
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseBackOfficeCreatedInfo));
                return (LicenseBackOfficeCreatedInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an LicenseBackOfficeCreatedInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LicenseBackOfficeCreatedInfo));
                // Renaming a DataMember property changes its XML element name, and existing
                // strings then lose that value when read.
                serializer.WriteObject(ds, this);
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

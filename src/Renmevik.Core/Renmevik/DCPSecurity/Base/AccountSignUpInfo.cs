using System.Runtime.Serialization;
using System.IO;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the information about the account sign up.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "AccountSignUpInfo")]
    public class AccountSignUpInfo : NotificationInfo
    {
        /// <summary>
        /// Gets or sets the login URL.
        /// </summary>
        /// <value>Login Url.</value>
        [DataMember]
        public string LoginUrl { get; set; }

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
            // This type has no constructor, so every member starts at its default. An unset URL
            // prints as an empty value.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("AccountSignUpInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", LoginUrl = {0}", LoginUrl);
            // LoginUrl and ContactRenmevikUrl are always logged. Only the shared links below depend
            // on fullDump.
            infoString.AppendFormat(", ContactRenmevikUrl = {0}", ContactRenmevikUrl);

            // TermsAndConditionsUrl and CommercialTermsUrl label the values of TermsOfUseUrl and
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
        /// Creates the AccountSignUpInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid AccountSignUpInfo.</returns>
        public static AccountSignUpInfo CreateInfoFromSerializedString(string data)
        {
            // FormatException is thrown for invalid base64 and ArgumentNullException for null,
            // before the XML is parsed.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The contract Name and Namespace on the class must stay unchanged for previously
                // written strings to load.
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountSignUpInfo));
                return (AccountSignUpInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an AccountSignUpInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountSignUpInfo));
                // Every DataMember, including the non-public setter values, is written into the
                // XML.
                serializer.WriteObject(ds, this);
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

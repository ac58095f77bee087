/*
 * Carries the data for a notice that an account's password changed, holding a login link and a
 * reset link, and converts it to and from a Base64 string. WriteToSerializedString runs
 * DataContractSerializer over the whole object and Base64-encodes the XML bytes.
 * CreateInfoFromSerializedString decodes and deserializes, so its input should come from the
 * writer of this same type. DumpInfo gives a one-line text view for logging, with an optional full
 * variant.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Namespace = "http://www.renmevik.com/2018/PlatformServices2018", Name = "AccountPasswordChangedInfo")]
    public class AccountPasswordChangedInfo : NotificationInfo
    {
        #region Serializable Members

        /// <summary>
        /// The link to the login website is used from the myD website.
        /// So the site language and the locstr corresponds to the current user login language.
        /// </summary>
        [DataMember]
        public string LoginUrl { get; set; }


        /// <summary>
        /// Is used if the change was confirmed from an external login provider e.g. Google or Facebook
        /// </summary>
        [DataMember]
        public string ResetPasswordUrl { get; set; }
        #endregion

        #region Overrides Methods

        /// <summary>
        /// Unset links print as empty values. With fullDump true, the five inherited fields follow
        /// the account id and the two own links.
        /// </summary>
        public string DumpInfo(bool fullDump)
        {
            var sb = new StringBuilder();
            sb.Append("AccountPasswordChangedInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            sb.AppendFormat(", LoginUrl = {0}", LoginUrl);
            sb.AppendFormat(", ResetPasswordUrl = {0}", ResetPasswordUrl);

            if (fullDump)
            {
                sb.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                sb.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                sb.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                sb.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                sb.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return sb.ToString();
        }
        #endregion

        #region added input - output methods for seriliazed string
        public static AccountPasswordChangedInfo CreateInfoFromSerializedString(String data)
        {
            // Null input throws ArgumentNullException and malformed Base64 throws FormatException.
            // Valid Base64 that holds XML of another contract fails inside ReadObject.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
            {
                var serializer = new DataContractSerializer(typeof(AccountPasswordChangedInfo));
                return (AccountPasswordChangedInfo)serializer.ReadObject(stream);
            }
        }
        /// <summary>
        /// ToArray returns all written bytes regardless of the stream's current position, so no
        /// rewind is needed before encoding.
        /// </summary>
        public String WriteToSerializedString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountPasswordChangedInfo));
                serializer.WriteObject(stream, this);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
        #endregion
    }
}

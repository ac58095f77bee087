using System.Runtime.Serialization;
using System.IO;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// A class to hold the information about the account reset password link.
    /// </summary>
    [DataContract(Namespace = "http://schemas.platform.example/2018/PlatformServices2018", Name = "AccountResetPasswordLinkInfo")]
    public class AccountResetPasswordLinkInfo : NotificationInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resetPasswordLinkUrl">The reset password link url.</param>
        public AccountResetPasswordLinkInfo(string resetPasswordLinkUrl)
        {
            // DataContractSerializer does not call this constructor when reading. A deserialized
            // URL comes only from the stored data.
            ResetPasswordLinkUrl = resetPasswordLinkUrl;
        }

        /// <summary>
        /// Gets or sets the reset password link url.
        /// </summary>
        /// <value>Reset Password Link Url.</value>
        [DataMember]
        public string ResetPasswordLinkUrl { get; set; }

        /// <summary>
        /// Dumps the information of this instance.
        /// </summary>
        /// <param name="fullDump">if set to <c>true</c> dumps the full info, including urls.</param>
        /// <returns>The information related to this instance.</returns>
        public string DumpInfo(bool fullDump)
        {
            // Only the URLs under fullDump are held back. ResetPasswordLinkUrl is always written,
            // so the link itself appears in every log line.
            StringBuilder infoString = new StringBuilder();

            infoString.Append("AccountResetPasswordLinkInfo");
            infoString.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            infoString.AppendFormat(", ResetPasswordLinkUrl = {0}", ResetPasswordLinkUrl);

            // The labels differ from the properties here: TermsAndConditionsUrl prints
            // TermsOfUseUrl and CommercialTermsUrl prints GdprUrl.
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
        /// Creates the AccountResetPasswordLinkInfo from serialized string.
        /// </summary>
        /// <param name="data">The serialized data.</param>
        /// <returns>A valid AccountResetPasswordLinkInfo.</returns>
        public static AccountResetPasswordLinkInfo CreateInfoFromSerializedString(string data)
        {
            // Null input throws ArgumentNullException and malformed base64 throws FormatException
            // before deserialization starts.
            using (MemoryStream ds = new MemoryStream(System.Convert.FromBase64String(data)))
            {
                // The XML root must carry this contract's Name and Namespace. A string written for
                // another message type fails here rather than at the cast.
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountResetPasswordLinkInfo));
                return (AccountResetPasswordLinkInfo)serializer.ReadObject(ds);
            }
        }

        /// <summary>
        /// Writes an AccountResetPasswordLinkInfo's data to a serialized string.
        /// </summary>
        /// <returns>The string.</returns>
        public string WriteToSerializedString()
        {
            using (MemoryStream ds = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountResetPasswordLinkInfo));
                serializer.WriteObject(ds, this);
                // This is the inverse of CreateInfoFromSerializedString: XML bytes from the
                // serializer, then base64.
                return System.Convert.ToBase64String(ds.ToArray());
            }
        }
    }
}

/*
 * Carries the data for an account password-changed notification, including the password text, on
 * top of the shared NotificationInfo fields. DumpInfo builds a one-line log string in which the
 * password is cut to at most its first character plus "***". The URL and test-warning fields are
 * added only when fullDump is true. The other two methods round-trip the object through
 * Base64-encoded DataContract XML, and NotificationInfo.CreateFromSerializedString reaches the
 * reader by type name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Account password changed notification info
    /// </summary>
    [DataContract(Name = "AccountPasswordChangedInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class AccountPasswordChangedInfo : NotificationInfo
    {
        /// <summary>
        /// The user name (UserAlias).
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Denotes a C.A.M.E.R.A access.
        /// </summary>
        [DataMember]
        public bool IsCamera { get; set; }

        /// <summary>
        /// The password
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Displays the info
        /// </summary>
        /// <param name="fullDump"></param>
        /// <returns></returns>
        public string DumpInfo(bool fullDump)
        {
            var sb = new StringBuilder();

            sb.Append("AccountPasswordChangedInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            sb.AppendFormat(", UserName = {0}", UserName);
            sb.AppendFormat(", IsCamera = {0}", IsCamera);
            // Math.Min keeps Substring in range for an empty password: "abc" prints "a***", ""
            // prints "***", and null prints "null***".
            sb.AppendFormat(", Password = {0}***", (Password != null) ? Password.Substring(0, Math.Min(Password.Length, 1)) : "null");

            if (fullDump)
            {
                sb.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                sb.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                // The value labelled CommercialTermsUrl comes from GdprUrl, and the one labelled
                // TermsAndConditionsUrl comes from TermsOfUseUrl.
                sb.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                sb.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                sb.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return sb.ToString();
        }

        public static AccountPasswordChangedInfo CreateInfoFromSerializedString(string data)
        {
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                // ReadObject expects the root element name and namespace declared on this type's
                // DataContract, and throws otherwise.
                var ser = new DataContractSerializer(typeof(AccountPasswordChangedInfo));
                return (AccountPasswordChangedInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            using (var xmlWriter = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(AccountPasswordChangedInfo));
                // WriteObject also writes the inherited NotificationInfo data members, so the
                // string carries the full notification.
                ser.WriteObject(xmlWriter, this);
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}

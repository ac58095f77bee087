/*
 * Carries the data for a password-reset notification (user name, camera-access flag, password and
 * a link) plus the shared NotificationInfo fields. DumpInfo writes a one-line log string with the
 * password shortened to its first character and "***". Link, the URLs and the test warning appear
 * only when fullDump is true. The object round-trips through Base64-encoded DataContract XML, and
 * NotificationInfo.CreateFromSerializedString reaches the reader by type name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Account password reset notification info
    /// </summary>
    [DataContract(Name = "AccountPasswordResetInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class AccountPasswordResetInfo : NotificationInfo
    {
        /// <summary>
        /// The user name (UserAlias)
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Denotes a C.A.M.E.R.A access
        /// </summary>
        [DataMember]
        public bool IsCamera { get; set; }

        /// <summary>
        /// The password
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// The link
        /// </summary>
        [DataMember]
        public string Link { get; set; }

        /// <summary>
        /// Gets the dump info.
        /// </summary>
        /// <param name="fullDump"></param>
        /// <returns></returns>
        public string DumpInfo(bool fullDump)
        {
            var sb = new StringBuilder();

            sb.Append("AccountPasswordResetInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            sb.AppendFormat(", UserName = {0}", UserName);
            sb.AppendFormat(", IsCamera = {0}", IsCamera);
            // For the password "x9" the output is ", Password = x***". An empty string gives "***"
            // because of Math.Min, and null gives "null***".
            sb.AppendFormat(", Password = {0}***", (Password != null) ? Password.Substring(0, Math.Min(Password.Length, 1)) : "null");

            if (fullDump)
            {
                // Link is left out of the short dump and is printed first among the full-dump
                // fields.
                sb.AppendFormat(", Link = {0}", Link);
                sb.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                sb.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                sb.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                sb.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                sb.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return sb.ToString();
        }

        public static AccountPasswordResetInfo CreateInfoFromSerializedString(string data)
        {
            // Null input throws ArgumentNullException, and text that is not Base64 throws
            // FormatException from Convert.FromBase64String.
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                var ser = new DataContractSerializer(typeof(AccountPasswordResetInfo));
                return (AccountPasswordResetInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            using (var xmlWriter = new MemoryStream())
            {
                // Serializing with the concrete type names the root element
                // AccountPasswordResetInfo, which the reader checks.
                var ser = new DataContractSerializer(typeof(AccountPasswordResetInfo));
                ser.WriteObject(xmlWriter, this);
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}

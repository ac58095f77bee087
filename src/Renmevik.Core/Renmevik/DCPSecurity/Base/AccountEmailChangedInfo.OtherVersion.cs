/*
 * Carries the data for an account email-change notification on top of the shared NotificationInfo
 * fields, and turns it into text in two ways. DumpInfo builds a one-line, comma-separated log
 * string and adds the URL and test-warning fields only when fullDump is true.
 * WriteToSerializedString writes the whole object, inherited data members included, as
 * DataContract XML and Base64-encodes it. CreateInfoFromSerializedString reverses that, and
 * NotificationInfo.CreateFromSerializedString calls it when given this type's name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Account email changed notification info
    /// </summary>
    [DataContract(Name = "AccountEmailChangedInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class AccountEmailChangedInfo : NotificationInfo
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
        /// The new email address
        /// </summary>
        [DataMember]
        public string NewEmailAddress { get; set; }

        /// <summary>
        /// Displays the info
        /// </summary>
        /// <param name="fullDump"></param>
        /// <returns></returns>
        public string DumpInfo(bool fullDump)
        {
            // Each field is appended as ", Name = value". A null string prints as nothing, so a
            // missing UserName gives "UserName = ", and IsCamera prints as True or False.
            var sb = new StringBuilder();

            sb.Append("AccountEmailChangedInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);
            sb.AppendFormat(", UserName = {0}", UserName);
            sb.AppendFormat(", IsCamera = {0}", IsCamera);
            sb.AppendFormat(", NewEmailAddress = {0}", NewEmailAddress);

            if (fullDump)
            {
                sb.AppendFormat(", AccountSettingsUrl = {0}", AccountSettingsUrl);
                // The printed labels differ from the property names: TermsAndConditionsUrl shows
                // TermsOfUseUrl and CommercialTermsUrl shows GdprUrl.
                sb.AppendFormat(", TermsAndConditionsUrl = {0}", TermsOfUseUrl);
                sb.AppendFormat(", CommercialTermsUrl = {0}", GdprUrl);
                sb.AppendFormat(", PrivacyPolicyUrl = {0}", PrivacyPolicyUrl);
                sb.AppendFormat(", TestWarning = {0}", TestWarning);
            }

            return sb.ToString();
        }

        public static AccountEmailChangedInfo CreateInfoFromSerializedString(string data)
        {
            // Null data throws ArgumentNullException, and text that is not Base64 throws
            // FormatException, before any XML is read.
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                var ser = new DataContractSerializer(typeof(AccountEmailChangedInfo));
                return (AccountEmailChangedInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            using (var xmlWriter = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(AccountEmailChangedInfo));
                ser.WriteObject(xmlWriter, this);
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}

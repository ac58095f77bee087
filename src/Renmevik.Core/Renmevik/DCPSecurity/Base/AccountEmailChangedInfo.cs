/*
 * Carries the data for a notice that an account's email address changed: the old address given to
 * the constructor, plus a login link and a contact link. It also converts that data between object
 * and text form. WriteToSerializedString runs DataContractSerializer over the whole object and
 * Base64-encodes the resulting XML bytes. CreateInfoFromSerializedString reverses both steps, so a
 * string from one can be passed to the other. DumpInfo renders the same fields, and optionally the
 * inherited links, as one readable line.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Namespace = "http://www.renmevik.com/2018/PlatformServices2018", Name = "AccountEmailChangedInfo")]
    public class AccountEmailChangedInfo : NotificationInfo
    {
        /// <summary>
        /// Only EmailAddress is set here; LoginUrl and ContactRenmevikUrl stay null until the
        /// caller assigns them.
        /// </summary>
        public AccountEmailChangedInfo(string emailAddress) 
        {
            EmailAddress = emailAddress;
        }
        #region Serializable Members
        /// <summary>
        /// Is the old email address.
        /// </summary> 
        [DataMember]
        public string EmailAddress { get; set; }

        /// <summary>
        /// The link to the login website is used from the myD website.
        /// So the site language and the locstr corresponds to the current user login language.
        /// </summary>
        [DataMember]
        public string LoginUrl { get; set; }

        [DataMember]
        public string ContactRenmevikUrl { get; set; }
        #endregion

        #region Overrides Methods

        /// <summary>
        /// Null values print as empty text after the equals sign, e.g. an unset LoginUrl gives ",
        /// LoginUrl = ". With fullDump false the output stops after the account id and the three
        /// own fields.
        /// </summary>
        public string DumpInfo(bool fullDump)
        {
            var sb = new StringBuilder();
            sb.Append("AccountEmailChangedInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);           
            sb.AppendFormat(", OldEmailAddress = {0}", EmailAddress);
            sb.AppendFormat(", LoginUrl = {0}", LoginUrl);
            sb.AppendFormat(", ContactRenmevikUrl = {0}", ContactRenmevikUrl);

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
        public static AccountEmailChangedInfo CreateInfoFromSerializedString(String data)
        {
            // A null string throws ArgumentNullException, and text that is not valid Base64 throws
            // FormatException before any XML is read.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
            {
                var serializer = new DataContractSerializer(typeof(AccountEmailChangedInfo));
                return (AccountEmailChangedInfo)serializer.ReadObject(stream);
            }
        }
        public String WriteToSerializedString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountEmailChangedInfo));
                serializer.WriteObject(stream, this);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
        #endregion
    }
}

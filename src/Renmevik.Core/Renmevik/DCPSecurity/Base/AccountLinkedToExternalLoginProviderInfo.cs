/*
 * Carries the data for a notice that an account was linked to an external login provider, with the
 * provider name and a password-reset link. It also converts that data between object and text
 * form. The constructor normalizes the provider name through FirstCharToUpper.
 * WriteToSerializedString serializes the whole object with DataContractSerializer and
 * Base64-encodes the XML bytes, and CreateInfoFromSerializedString decodes and reads it back.
 * DumpInfo renders the fields, optionally with the inherited links, as one line.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Namespace = "http://www.renmevik.com/2018/PlatformServices2018", Name = "AccountLinkedToExternalLoginProviderInfo")]
    public class AccountLinkedToExternalLoginProviderInfo : NotificationInfo
    {
        public AccountLinkedToExternalLoginProviderInfo(string providerName) 
        {
            // For example, "google" becomes "Google", while null or empty becomes an empty string,
            // so ProviderName is never null right after construction.
            ProviderName = FirstCharToUpper(providerName);
        }
        #region Serializable Members
        /// <summary>
        /// The name of the external login provider that is the source of 
        /// the business account password reset request.
        /// e.g. "Facebook" or "Google"
        /// </summary>
        [DataMember]
        public string ProviderName { get; set; }


        /// <summary>
        /// Is the url to reset the user's generated business account password.
        /// </summary>
        [DataMember]
        public string ResetPasswordUrl { get; set; }

        #endregion

        #region Overrides Methods

        /// <summary>
        /// With fullDump false, only the type name, account id, provider name and reset link
        /// appear.
        /// </summary>
        public string DumpInfo(bool fullDump)
        {
            var sb = new StringBuilder();
            sb.Append("AccountLinkedToExternalLoginProviderInfo");
            sb.AppendFormat(", CustomerAccountId = {0}", CustomerAccountId);           
            sb.AppendFormat(", ProviderName = {0}", ProviderName);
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
        /// <summary>
        /// DataContractSerializer does not run constructors when reading, so ProviderName comes
        /// back exactly as it was stored, without the capitalization step.
        /// </summary>
        public static AccountLinkedToExternalLoginProviderInfo CreateInfoFromSerializedString(String data)
        {
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
            {
                var serializer = new DataContractSerializer(typeof(AccountLinkedToExternalLoginProviderInfo));
                return (AccountLinkedToExternalLoginProviderInfo)serializer.ReadObject(stream);
            }
        }
        public String WriteToSerializedString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(AccountLinkedToExternalLoginProviderInfo));
                serializer.WriteObject(stream, this);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Only the first character changes, using char.ToUpper under the current culture; the rest
        /// keeps its case, so "gOOGLE" becomes "GOOGLE".
        /// </summary>
        private string FirstCharToUpper(string input)
        {
            if (!String.IsNullOrEmpty(input))
            {
                char[] chars = input.ToCharArray();
                chars[0] = char.ToUpper(chars[0]);
                return new string(chars);
            }
        
            return String.Empty;
        }
        #endregion
    }
}

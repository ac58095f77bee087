/*
 * Carries the data for a notification that an account was linked to an external login provider,
 * adding the user name and provider URL to the shared NotificationInfo fields. It has no DumpInfo.
 * Its two methods convert the object to and from a Base64 string of DataContract XML, and
 * NotificationInfo.CreateFromSerializedString calls the reader when given this type's name.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Account lined to external login provider notification info
    /// </summary>
    [DataContract(Name = "AccountLinkedToExternalLoginProviderInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class AccountLinkedToExternalLoginProviderInfo : NotificationInfo
    {
        /// <summary>
        /// The user name (UserAlias).
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// The provider URL
        /// </summary>
        [DataMember]
        public string ProviderUrl { get; set; }

        public static AccountLinkedToExternalLoginProviderInfo CreateInfoFromSerializedString(string data)
        {
            // Base64 decoding runs first, so null or malformed input fails here before any XML is
            // parsed.
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                var ser = new DataContractSerializer(typeof(AccountLinkedToExternalLoginProviderInfo));
                return (AccountLinkedToExternalLoginProviderInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            using (var xmlWriter = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(AccountLinkedToExternalLoginProviderInfo));
                ser.WriteObject(xmlWriter, this);
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}

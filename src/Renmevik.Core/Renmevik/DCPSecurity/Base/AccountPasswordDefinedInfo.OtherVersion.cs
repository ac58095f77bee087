/*
 * Carries the data for a notification that a password was defined for an account, adding the user
 * name and an external-login description string to the shared NotificationInfo fields. Its methods
 * only convert the object to and from Base64-encoded DataContract XML. The output of
 * WriteToSerializedString is the input that CreateInfoFromSerializedString expects.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Account password defined notification info
    /// </summary>
    [DataContract(Name = "AccountPasswordDefinedInfo",
                  Namespace = "http://www.renmevik.com/2018/PlatformServices2018")]
    public class AccountPasswordDefinedInfo : NotificationInfo
    {
        /// <summary>
        /// The user name (UserAlias).
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// The ExternalLogin info
        /// </summary>
        [DataMember]
        public string ExternalLoginInfo { get; set; }

        public static AccountPasswordDefinedInfo CreateInfoFromSerializedString(string data)
        {
            using (var xmlReader = new MemoryStream(Convert.FromBase64String(data)))
            {
                var ser = new DataContractSerializer(typeof(AccountPasswordDefinedInfo));
                return (AccountPasswordDefinedInfo)ser.ReadObject(xmlReader);
            }
        }

        public string WriteToSerializedString()
        {
            // The return expression is evaluated inside the using block, so the Base64 string is
            // built before the stream is disposed.
            using (var xmlWriter = new MemoryStream())
            {
                var ser = new DataContractSerializer(typeof(AccountPasswordDefinedInfo));
                ser.WriteObject(xmlWriter, this);
                return Convert.ToBase64String(xmlWriter.ToArray());
            }
        }
    }
}

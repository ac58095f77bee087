/*
 * Carries a user name or email, a password and optional client app info for signing in.
 * WriteToSerializedString turns the object into Base64-encoded data-contract XML, and
 * CreateFromSerializedString reverses both steps.
 */
using System.Runtime.Serialization;
using System;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "LoginInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class LoginInfo
    {
        [DataMember(Name = "unoe", IsRequired = true, Order = 1)]
        // it can be a user name or an email
        public string UserNameOrEmail { get; set; }

        /// <summary>
        /// Required on read, along with "unoe". ReadObject throws if either is missing, though an
        /// empty value is accepted.
        /// </summary>
        [DataMember(Name = "p", IsRequired = true, Order = 1)]
        public string Password { get; set; }

        [DataMember(Name = "cai", IsRequired = false, Order = 1)]
        public ClientAppInfo ClientAppInfo { get; set; }

        public static LoginInfo CreateFromSerializedString(string data)
        {
            LoginInfo result = null;
            // Convert.FromBase64String throws on null or malformed input before deserialization
            // starts.
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(LoginInfo));
                result = (LoginInfo)WireSerializer.ReadObject(stringStream);
            }
            return result;
        }

        public string WriteToSerializedString()
        {
            string resultDataString = null;
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream())
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(LoginInfo));

                WireSerializer.WriteObject(stringStream, this);
                // ToArray copies the whole written buffer, so no seek back to the start is needed.
                resultDataString = System.Convert.ToBase64String(stringStream.ToArray());
            }
            return resultDataString;
        }
    }
}

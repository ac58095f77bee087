/*
 * Returns the outcome of an account creation: a security token and an operation status, plus
 * optional details about password, external login, user name and automatic-login id. Like the
 * request type, it converts itself to and from Base64-encoded data-contract XML with a matching
 * pair of methods.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateAccountResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateAccountResult
    {
        /// <summary>
        /// Guid is a value type, so a reader always gets a token value. Guid.Empty is what an unset
        /// token looks like.
        /// </summary>
        [DataMember(Name = "st", IsRequired = true, Order = 1)]
        public Guid SecurityToken { get; set; }

        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        public CreateAccountOperationStatusEnum OperationStatus { get; set; }
       
        /// <summary>
        /// Order 2 members are optional. When absent they read as false or null, because the
        /// serializer does not run constructors.
        /// </summary>
        [DataMember(Name = "pd", IsRequired = false, Order = 2)]
        public bool IsPasswordDefined { get; set; }
        
        [DataMember(Name = "el", IsRequired = false, Order = 2)]
        public bool IsExternalLoginAvailable { get; set; }
        
        [DataMember(Name = "un", IsRequired = false, Order = 2)]
        public string UserName { get; set; }

        [DataMember(Name = "al", IsRequired = false, Order = 2)]
        public string AutomaticLoginId { get; set; }

        public static CreateAccountResult CreateFromSerializedString(string data)
        {
            CreateAccountResult result = null;
            // Throws on null or non-Base64 input, and ReadObject throws if "st" or "os" is
            // missing.
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(CreateAccountResult));
                result = (CreateAccountResult)WireSerializer.ReadObject(stringStream);
            }

            return result;
        }

        public string WriteToSerializedString()
        {
            string resultDataString = null;
            using (MemoryStream stringStream = new MemoryStream())
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(CreateAccountResult));

                WireSerializer.WriteObject(stringStream, this);
                // ToArray returns the full written buffer, so the stream position after
                // WriteObject does not matter.
                resultDataString = Convert.ToBase64String(stringStream.ToArray());
            }

            return resultDataString;
        }
    }
}

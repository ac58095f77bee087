/*
 * Carries the user name, password, email address and optional client and account details for
 * creating an account. It converts the object to and from a Base64 string of its data-contract
 * XML: WriteToSerializedString produces the string and CreateFromSerializedString reads it back.
 */
using System.Runtime.Serialization;
using System;
using System.IO;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateAccountRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateAccountRequest
    {
        /// <summary>
        /// IsRequired members must be present in incoming XML or ReadObject throws. No Order is
        /// set, so the serializer orders these members alphabetically by their wire names.
        /// </summary>
        [DataMember(Name = "un", IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(Name = "pw", IsRequired = true)]
        public string Password { get; set; }

        [DataMember(Name = "ea", IsRequired = true)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// No IsRequired flag, so "cai" and "ai" may be absent and then read as null.
        /// </summary>
        [DataMember(Name = "cai")]
        public ClientAppInfo ClientAppInfo { get; set; }
        [DataMember(Name = "ai")]
        public CreateAccountOptionalInfo OptionalAccountInfo { get; set; }

        public static CreateAccountRequest CreateFromSerializedString(string data)
        {
            CreateAccountRequest result = null;
            // A null or non-Base64 argument throws in Convert.FromBase64String before any XML is
            // read.
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(CreateAccountRequest));
                result = (CreateAccountRequest)WireSerializer.ReadObject(stringStream);
            }

            return result;
        }

        public string WriteToSerializedString()
        {
            string resultDataString = null;
            using (MemoryStream stringStream = new MemoryStream())
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(CreateAccountRequest));

                WireSerializer.WriteObject(stringStream, this);
                // The bytes are the serializer's XML. Base64 makes them safe to pass as text.
                resultDataString = Convert.ToBase64String(stringStream.ToArray());
            }

            return resultDataString;
        }
    }
}

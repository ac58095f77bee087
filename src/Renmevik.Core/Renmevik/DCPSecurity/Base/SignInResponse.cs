/*
 * Returns the outcome of a sign-in: a status integer, a security token, an automatic-login id, the
 * signed-in user's info and two synchronization permission flags. OperationStatus maps the integer
 * to SignInOperationStatusEnum. The class converts to and from Base64-encoded data-contract XML
 * with a matching pair of methods.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "SignInResponse", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class SignInResponse
    {
        /// <summary>
        /// Here "os" is an int on the wire, so a status code with no enum member still
        /// deserializes. The enum is derived only when OperationStatus is read.
        /// </summary>
        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        public int OperationStatusAsInt { get; set; }
        [DataMember(Name = "st", IsRequired = true, Order = 1)]
        public Guid SecurityToken { get; set; }
        [DataMember(Name = "al", IsRequired = true, Order = 1)]
        public string AutomaticLoginId { get; set; }
        /// <summary>
        /// Required, so the element must be present on read even when sign-in failed, though its
        /// content may be nil.
        /// </summary>
        [DataMember(Name = "ui", IsRequired = true, Order = 1)]
        // only set when 'signin' of 'signinexternal' success
        public UserInfo SignedInUserInfo { get; set; }
        
        [DataMember(Name = "ccc", IsRequired = false, Order = 1)]
        public bool CanCreateSynchronizedCollection { get; set; }
        
        [DataMember(Name = "cs", IsRequired = false, Order = 1)]
        public bool CanSynchronize { get; set; }

        public SignInOperationStatusEnum OperationStatus
        {
            get
            {
                // Compares the integer with each defined member value. A match is returned as that
                // member.
                foreach (int val in Enum.GetValues(typeof(SignInOperationStatusEnum)))
                {
                    if (val.Equals(OperationStatusAsInt))
                    {
                        return (SignInOperationStatusEnum)val;
                    }
                }
                //If we don't find it return a safe value
                return SignInOperationStatusEnum.SignInFailed;
            }
        }

        public static SignInResponse CreateFromSerializedString(string data)
        {
            // Throws on null or non-Base64 input, and ReadObject throws if any of the required
            // members is missing.
            using (MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new DataContractSerializer(typeof(SignInResponse));
                return (SignInResponse)WireSerializer.ReadObject(stringStream);
            }
        }

        public string WriteToSerializedString()
        {
            using (MemoryStream stringStream = new MemoryStream())
            {
                new DataContractSerializer(typeof(SignInResponse)).WriteObject(stringStream, this);
                return Convert.ToBase64String(stringStream.ToArray());
            }
        }
    }
}

/*
 * Holds an automatic-login id and optional client app info, and converts the object to and from a
 * Base64 string. WriteToSerializedString writes the data-contract XML into a memory stream and
 * Base64-encodes the bytes. CreateFromSerializedString decodes the Base64 and reads the XML back,
 * so output from one is valid input for the other.
 */
using System.Runtime.Serialization;
using System;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "AutomaticLoginInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class AutomaticLoginInfo
    {
        /// <summary>
        /// Required when reading: DataContractSerializer throws if the "ali" element is missing
        /// from the incoming XML.
        /// </summary>
        [DataMember(Name = "ali", IsRequired = true, Order = 1)]
        public string AutomaticLoginId { get; set; }

        [DataMember(Name = "cai", IsRequired = false, Order = 1)]
        public ClientAppInfo ClientAppInfo { get; set; }

        public static AutomaticLoginInfo CreateFromSerializedString(string data)
        {
            AutomaticLoginInfo result = null;
            // Convert.FromBase64String throws on null or non-Base64 input, and ReadObject throws
            // on malformed XML, so bad input ends in an exception rather than a null result.
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(AutomaticLoginInfo));
                result = (AutomaticLoginInfo)WireSerializer.ReadObject(stringStream);
            }
            return result;
        }

        public string WriteToSerializedString()
        {
            string resultDataString = null;
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream())
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(AutomaticLoginInfo));

                WireSerializer.WriteObject(stringStream, this);
                // ToArray copies the whole buffer whatever the stream position is, so no rewind is
                // needed after WriteObject.
                resultDataString = System.Convert.ToBase64String(stringStream.ToArray());
            }
            return resultDataString;
        }
    }
}

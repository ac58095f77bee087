/*
 * Fault payload returned by the library service, made of a required numeric error code and an
 * optional message, serialized under short names.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "RenmevikLibraryServiceFault", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class RenmevikLibraryServiceFault
    {
        [DataMember(Name = "ec", Order = 1, IsRequired = true)]
        public int ErrorCode { get; set; }

        [DataMember(Name = "m", Order = 2)]
        public string Message { get; set; }
    }
}

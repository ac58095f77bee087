/*
 * Data contract of a device's activation request: device id, name and clock time plus the product;
 * DeviceName and Version are optional.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ActivationRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ActivationRequest
    {
        [DataMember(Name = "di", Order = 1, IsRequired = true)]
        public string DeviceId { get; set; }

        [DataMember(Name = "dn", Order = 1)]
        public string DeviceName { get; set; }

        [DataMember(Name = "dt", Order = 1, IsRequired = true)]
        public System.DateTime DeviceTime { get; set; }

        [DataMember(Name = "pi", Order = 1, IsRequired = true)]
        public System.Guid ProductId { get; set; }

        /// <summary>
        /// Order 2 puts v after every Order 1 member when serialized.
        /// </summary>
        [DataMember(Name = "v", Order = 2)]
        public string Version { get; set; }
    }
}

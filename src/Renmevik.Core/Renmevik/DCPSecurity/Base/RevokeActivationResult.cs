/*
 * Carries the status of an activation revoke, serialized by data contract.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "RevokeActivationResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class RevokeActivationResult
    {
        /// <summary>
        /// Sent as "os"; deserialization fails if it is absent.
        /// </summary>
        [DataMember(Name = "os", Order = 1, IsRequired = true)]
        public RevokeActivationOperationStatusEnum OperationStatus { get; set; }
    }
}

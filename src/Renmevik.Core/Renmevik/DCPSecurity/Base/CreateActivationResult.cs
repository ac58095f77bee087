/*
 * Data contract of the platform's answer to an activation request: a required status, then, at
 * Order 2 and optional, the activation code string.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateActivationResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateActivationResult
    {
        [DataMember(Name = "os", Order = 1, IsRequired = true)]
        public CreateActivationOperationStatusEnum OperationStatus { get; set; }

        // The signed activation code the device keeps (see 042's ActivationCode).
        [DataMember(Name = "ac", Order = 2, IsRequired = false)]
        public string ActivationCode { get; set; }
    }
}

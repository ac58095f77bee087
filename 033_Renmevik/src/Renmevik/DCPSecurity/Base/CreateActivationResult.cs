using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateActivationResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateActivationResult
    {
        [DataMember(Name = "os", Order = 1, IsRequired = true)]
        public CreateActivationOperationStatusEnum OperationStatus { get; set; }
    }
}

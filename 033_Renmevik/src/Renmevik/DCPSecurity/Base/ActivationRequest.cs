using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ActivationRequest", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ActivationRequest
    {

    }
}

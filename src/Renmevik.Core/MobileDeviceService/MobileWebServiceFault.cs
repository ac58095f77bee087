/*
 * An empty data contract carrying no fields, for the mobile service's faults.
 */
using System.Runtime.Serialization;

namespace MobileDeviceService
{
    /// <summary>
    /// The contract name and namespace must match the service's for deserialization.
    /// </summary>
    [DataContract(Name = "MobileWebServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/MobileDeviceService")]
    public class MobileWebServiceFault
    {

    }
}

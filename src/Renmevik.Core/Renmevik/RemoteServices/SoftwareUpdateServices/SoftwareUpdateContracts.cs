using System;
using System.Runtime.Serialization;

namespace Renmevik.RemoteServices.SoftwareUpdateServices
{
    // The data contracts of the software update and service repository services
    // (http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServices, as
    // the fault contracts of both services name it).

    /// <summary>
    /// The software asking: the product code the client runs as.
    /// </summary>
    [DataContract(Name = "ProductInfo", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServices")]
    public class ProductInfo
    {
        [DataMember]
        public Guid ProductCode { get; set; }
    }

    /// <summary>
    /// The latest installer: a comment to show and the page that tells about it.
    /// </summary>
    [DataContract(Name = "InstallerInfo", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServices")]
    public class InstallerInfo
    {
        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public Uri WebInformationUri { get; set; }
    }

    /// <summary>
    /// Why the service refused a request.
    /// </summary>
    [DataContract(Name = "SoftwareUpdateErrorCode", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServices")]
    public enum SoftwareUpdateErrorCode
    {
        [EnumMember]
        InvalidProductCode,
        [EnumMember]
        ServiceNotAvailable,
    }

    /// <summary>
    /// The fault detail both services send.
    /// </summary>
    [DataContract(Name = "SoftwareUpdateFault", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.RemoteServices.SoftwareUpdateServices")]
    public class SoftwareUpdateFault
    {
        [DataMember]
        public SoftwareUpdateErrorCode ErrorCode { get; set; }
    }
}

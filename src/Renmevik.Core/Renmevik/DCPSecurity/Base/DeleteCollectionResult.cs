using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// The one required member means an empty reply cannot be deserialized.
    /// </summary>
    [DataContract(Name = "DeleteCollectionResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class DeleteCollectionResult
    {
        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        // The operation status : indicates if the operation has succeeded or if there was an error
        public DeleteCollectionOperationStatusEnum OperationStatus { get; set; }
    }
}

/*
 * Data contract returning the id of a created collection and the operation status.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateCollectionResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateCollectionResult
    {
        [DataMember(Name = "cid", IsRequired = true)]
        public long CollectionId { get; set; }

        [DataMember(Name = "os", IsRequired = true)]
        public CreateCollectionOperationStatusEnum OperationStatus { get; set; }
    }
}

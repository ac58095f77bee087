using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Both members are required, so a collection id is sent even when os reports an error.
    /// </summary>
    [DataContract(Name = "CreatePersonalAccessResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreatePersonalAccessResult
    {
        [DataMember(Name = "cid", IsRequired = true, Order = 1)]
        // The id of the collection that was created for the member to grant him an access
        public long CollectionId { get; set; }

        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        // The operation status : if the operation succeeded or if there was an error
        public CreatePersonalAccessOperationStatusEnum OperationStatus { get; set; }
    }
}

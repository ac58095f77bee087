using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Same shape as DeleteCollectionResult: a single required os.
    /// </summary>
    [DataContract(Name = "RenameCollectionResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class RenameCollectionResult
    {
        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        // The operation status : indicates if the operation succeeded or if there was an error
        public RenameCollectionOperationStatusEnum OperationStatus { get; set; }
    }
}

/*
 * Data contract returning the id of a created channel together with the operation status.
 */
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateChannelResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateChannelResult
    {
        [DataMember(Name = "cid", IsRequired = true)]
        public long ChannelId { get; set; }

        [DataMember(Name = "os", IsRequired = true)]
        public CreateChannelOperationStatusEnum OperationStatus { get; set; }
    }
}

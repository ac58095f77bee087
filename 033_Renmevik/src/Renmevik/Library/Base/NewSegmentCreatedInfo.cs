using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    [DataContract(Name = "NewSegmentCreatedInfo", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.Library.Base")]
    public class NewSegmentCreatedInfo
    {

    }
}

using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    [DataContract(Name = "NewSegmentCreatedInfo", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.Library.Base")]
    public class NewSegmentCreatedInfo
    {
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// The URL of the new segment's thumbnail, empty when it has none.
        /// </summary>
        [DataMember]
        public string Thumbnail { get; set; }

        [DataMember]
        public string DrawingUrl { get; set; }
    }
}

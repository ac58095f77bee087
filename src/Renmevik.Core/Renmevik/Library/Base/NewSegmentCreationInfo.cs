/*
 * A data-contract message that describes a segment to create in a scene: its cue-in and cue-out,
 * name, description, type and keywords.
 */
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    [DataContract(Name = "NewSegmentCreationInfo", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.Library.Base")]
    public class NewSegmentCreationInfo
    {
        [DataMember]
        public long SceneId { get; set; }

        [DataMember]
        public long CueIn { get; set; }

        [DataMember]
        public long CueOut { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public SegmentBasic.SegmentTypeEnum SegmentType { get; set; }

        /// <summary>
        /// No default is set, so this stays null unless a caller or the serializer assigns it.
        /// </summary>
        [DataMember]
        public KeywordList Keywords { get; set; }
    }
}

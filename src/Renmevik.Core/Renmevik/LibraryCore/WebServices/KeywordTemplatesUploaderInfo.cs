using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// The three levels are required and serialised in a fixed order: match, then scene, then
    /// segment.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
     Name = "KeywordTemplatesUploaderInfo")]
    public class KeywordTemplatesUploaderInfo
    {
        /// <summary>
        /// All template settings to use with this document at the segment level of the document structure
        /// </summary>
        private KeywordAndLabelTemplate m_segmentKeywordTemplate;

        /// <summary>
        /// All template settings to use with this document at the scene level of the document structure
        /// </summary>
        private KeywordAndLabelTemplate m_sceneKeywordTemplates;

        /// <summary>
        /// All template settings to use with this document at the match (root) level of the document structure
        /// </summary>
        private KeywordAndLabelTemplate m_matchKeywordTemplates;

        /// <summary>
        /// Leaves all three templates null. Because IsRequired only checks that the element is
        /// present, a null still serialises as a nil element.
        /// </summary>
        public KeywordTemplatesUploaderInfo()
        {
        }
        /// <summary>
        /// All template settings to use with this document at the match (root) level of the document structure
        /// </summary>
        [DataMember(Name = "MatchKeywordTemplates", IsRequired = true, Order = 0)]
        public KeywordAndLabelTemplate MatchKeywordTemplates
        {
            get
            {
                return this.m_matchKeywordTemplates;
            }
            set
            {
                m_matchKeywordTemplates = value;
            }
        }

        /// <summary>
        /// All template settings to use with this document at the scene level of the document structure
        /// </summary>
        [DataMember(Name = "SceneKeywordTemplates", IsRequired = true, Order = 1)]
        public KeywordAndLabelTemplate SceneKeywordTemplates
        {
            get
            {
                return this.m_sceneKeywordTemplates;
            }
            set
            {
                m_sceneKeywordTemplates = value;
            }
        }

        /// <summary>
        /// All template settings to use with this document at the segment level of the document structure
        /// </summary>
        [DataMember(Name = "SegmentKeywordTemplate", IsRequired = true, Order = 2)]
        public KeywordAndLabelTemplate SegmentKeywordTemplate
        {
            get
            {
                return this.m_segmentKeywordTemplate;
            }
            set
            {
                m_segmentKeywordTemplate = value;
            }
        }
    }
}

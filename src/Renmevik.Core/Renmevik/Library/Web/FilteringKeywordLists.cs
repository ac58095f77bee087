using System.Runtime.Serialization;

using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// This class helps to serialize some FilteringKeyword, keeping belong the information to which list they belong to.
    /// In a renmevik.tv context, the document keywords are columns in the document pane while
    /// segment keywords are lines in the segment pane. Inside these lists, keywords may have
    /// various depth. Since we cannot deserialize a 2-dimensionnal array, we use this class that
    /// encapsulates the 2 lists while keeping their own hierarchy.
    /// </summary>

    [DataContract]
    public class FilteringKeywordLists
    {
        private FilteringKeyword[]  m_documentFilteringKeywordList;
        private FilteringKeyword[]  m_segmentFilteringKeywordList;

        /// <summary>
        /// Create the object
        /// </summary>
        public FilteringKeywordLists()
        {
            // Affect empty list as default. This way we keep not null members.
            m_documentFilteringKeywordList = new FilteringKeyword[0];
            // Both arrays start empty so that callers can iterate them without null checks.
            m_segmentFilteringKeywordList = new FilteringKeyword[0];
        }

        /// <summary>
        /// The array of FilteringKeywords in the document pane
        /// </summary>
        [DataMember]
        public FilteringKeyword[]   DocumentFilteringKeywordList 
        {
            get { return m_documentFilteringKeywordList; }

            // A null value assigned here, including by deserialization, is stored as an empty
            // array. An empty array is stored as is.
            set
            {
                // Do not allow null or empty list to be assigned
                m_documentFilteringKeywordList = value;
                if (m_documentFilteringKeywordList == null)
                    m_documentFilteringKeywordList = new FilteringKeyword[0];
            }
        }
        /// <summary>
        /// The array of FilteringKeywords in the segment pane
        /// </summary>
        [DataMember]
        public FilteringKeyword[]   SegmentFilteringKeywordList 
        { 
            get { return m_segmentFilteringKeywordList; }

            // A null value becomes an empty array, the same as in the document list setter.
            set
            {
                // Do not allow null or empty list to be assigned
                m_segmentFilteringKeywordList = value;
                if (m_segmentFilteringKeywordList == null)
                    m_segmentFilteringKeywordList = new FilteringKeyword[0];
            }
        }
    }
}

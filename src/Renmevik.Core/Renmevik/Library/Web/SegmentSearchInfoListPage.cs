using System.Collections.Generic;
using System.Runtime.Serialization;
using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Contains a list of <see cref="SegmentSearchInfo" /> and a total number of segment in the
    /// whole list (the <see cref="SegmentSearchInfo" /> list being the one matching a given
    /// search with a "paging" mecanism)
    /// </summary>

    [DataContract]
    public class SegmentSearchInfoListPage
    {
        SegmentSearchInfo[]      m_segmentList;

        /// <summary>
        /// Create a Segment Info List Page with empty values
        /// </summary>
        public SegmentSearchInfoListPage()
        {
            // A fresh page starts with a zero count and an empty list.
            TotalSegmentCount = 0;
            
            // Affect empty list as default. This way we keep not null members.
            m_segmentList = new SegmentSearchInfo[0];
        }

        /// <summary>
        /// The array of Segment Search definitions
        /// </summary>
        [DataMember()]
        public SegmentSearchInfo[]   SegmentList 
        {
            get { return m_segmentList; }

            // Null becomes an empty array. TotalSegmentCount covers every page, so it can exceed
            // SegmentList.Length.
            set 
            { 
                // Do not allow null or empty list to be assigned
                m_segmentList = value;
                if (m_segmentList == null)
                    m_segmentList = new SegmentSearchInfo[0];
            }
        }

        /// <summary>
        /// The total number of segment, consisting in the total sum of segments found
        /// for a given search (all pages, without the paging mecanism)
        /// </summary>
        [DataMember()]
        public long             TotalSegmentCount { get; set; }
    }
}

using System.Runtime.Serialization;

using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Contains a list of <see cref="MatchBasic" /> and a total number of match in the whole
    /// list (the <see cref="MatchBasic" /> list being the one matching a given search
    /// with a "paging" mecanism)
    /// </summary>

    [DataContract ]
    public class MatchBasicListPage
    {
        MatchBasic[]    m_matchList;

        /// <summary>
        /// Create Match list with empty values
        /// </summary>
        public MatchBasicListPage()
        {
            // The count and the list start at zero and empty, so a fresh page represents "no
            // results".
            TotalMatchCount = 0;

            // Affect empty list as default. This way we keep not null members.
            MatchList = new MatchBasic[0];
        }

        /// <summary>
        /// The array of Match definitions
        /// </summary>
        [DataMember()]
        public MatchBasic[]    MatchList 
        {
            get { return m_matchList; }

            // Null becomes an empty array. TotalMatchCount is not checked against
            // MatchList.Length, because the list holds one page and the count covers all pages.
            set 
            { 
                // Do not allow null or empty list to be assigned
                m_matchList = value;
                if (m_matchList == null)
                    m_matchList = new MatchBasic[0];
            }
        }

        /// <summary>
        /// The total number of match, consisting in the total sum of match found
        /// for a given search (all pages, without the paging mecanism)
        /// </summary>
        [DataMember()]
        public long TotalMatchCount { get; set; }
    }
}

/*
 * Extends a FilteringKeyword with a FilteringKeywordTypeEnum value. The keyword itself is handed
 * to the base constructor, and the type is set once at construction and can only be read
 * afterwards.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public class FilteringKeywordTyped : FilteringKeyword
    {
        private FilteringKeywordTypeEnum m_filteringKeywordType;

        public FilteringKeywordTyped(FilteringKeyword filteringKeyword, FilteringKeywordTypeEnum filteringKeywordType) : base(filteringKeyword)
        {
            m_filteringKeywordType = filteringKeywordType;
        }


        public FilteringKeywordTypeEnum FilteringKeywordType
        {
            get
            {
                return m_filteringKeywordType;
            }
        }
    }

}

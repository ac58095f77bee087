/*
 * Keyword kinds where Segment is an alias, both SegmentFilteringKeyword and Segment equal 1.
 */
namespace Renmevik.Model.Session
{
    public enum FilteringKeywordTypeEnum
    {
        DocumentFilteringKeyword,
        SegmentFilteringKeyword,
        Segment = SegmentFilteringKeyword
    }
}

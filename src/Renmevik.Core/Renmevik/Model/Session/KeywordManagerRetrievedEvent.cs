/*
 * Retrieval callback plus a kind enum; DocumentKeywordManager and SegmentKeywordManager alias
 * Document and Segment.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session;

public delegate void KeywordManagerRetrievedHandler();

public enum KeywordManagerType
{
    Document,
    Segment,
    DocumentKeywordManager = Document, SegmentKeywordManager = Segment
}

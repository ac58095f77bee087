/*
 * Contract offering five edit operations for the document keyword manager and the same five for
 * the segment one. The operations set a keyword's required option, add a keyword, delete a keyword
 * tree by prefix, change a prefix, and delete unassigned keywords. Each side reports through its
 * own Updated and UpdateError events.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface IKeywordManagerDataUpdater
    {
        event KeywordManagerUpdatedHandler DocumentKeywordManagerUpdated;
        event DataAccessorErrorHandler DocumentKeywordManagerUpdateError;
        void DocumentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption);
        void DocumentKeywordManagerAddKeyword(Keyword newKeyword);
        void DocumentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete);
        /// <summary>
        /// Takes the old and new prefixes as Keyword values rather than as strings.
        /// </summary>
        void DocumentKeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix);
        void DocumentKeywordManagerDeleteUnassignedKeywords(bool alsoRequired);
        
        event KeywordManagerUpdatedHandler SegmentKeywordManagerUpdated;
        event DataAccessorErrorHandler SegmentKeywordManagerUpdateError;
        void SegmentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption);
        void SegmentKeywordManagerAddKeyword(Keyword newKeyword);
        void SegmentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete);
        void SegmentKeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix);
        void SegmentKeywordManagerDeleteUnassignedKeywords(bool alsoRequired);
    }
}

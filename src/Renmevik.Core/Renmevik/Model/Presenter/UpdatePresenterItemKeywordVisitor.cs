/*
 * Renames or deletes a keyword prefix across presenter items of selected kinds. The type argument
 * is a flag mask: Visit acts only on matches, scenes or segments whose flag is set and skips items
 * whose keyword list is null. UpdateKeywordList does the actual edit and can be called on its own.
 */
using Renmevik.Library.Base;
#pragma warning disable 169

namespace Renmevik.Model.Presenter
{
    public class UpdatePresenterItemKeywordVisitor : IPresenterItemVisitor
    {
        PresenterItemTypeEnum   m_presenterItemType;
        Keyword                 m_oldPrefix;
        Keyword                 m_newPrefix;
        
        public UpdatePresenterItemKeywordVisitor(PresenterItemTypeEnum presenterItemType, Keyword oldPrefix, Keyword newPrefix)
        {
            m_presenterItemType     = presenterItemType;
            m_oldPrefix             = oldPrefix;
            m_newPrefix             = newPrefix;
        }
        
        public void Visit(IPresenterItem presenterItem)
        {
            // Example: a mask of Match and Segment edits matches and segments but leaves scenes
            // untouched.
            if (presenterItem is IPresenterItemMatch && (m_presenterItemType & PresenterItemTypeEnum.Match) != 0 ||
                presenterItem is IPresenterItemScene && (m_presenterItemType & PresenterItemTypeEnum.Scene) != 0 ||
                presenterItem is IPresenterItemSegment && (m_presenterItemType & PresenterItemTypeEnum.Segment) != 0)
            {
                if (!presenterItem.IsKeywordListNull)
                    UpdateKeywordList(presenterItem.KeywordList, m_oldPrefix, m_newPrefix);
            }
        }

        public static void UpdateKeywordList(KeywordList keywordList, Keyword oldPrefix, Keyword newPrefix)
        {
            // A null old prefix makes this a no-op; a null new prefix deletes the old prefix
            // instead of renaming it.
            if (oldPrefix != null)
            {
                if (newPrefix != null)
                    keywordList.EditingModifyPrefix(oldPrefix, newPrefix);
                else
                    keywordList.EditingDeletePrefix(oldPrefix);
            }
        }
    }
}

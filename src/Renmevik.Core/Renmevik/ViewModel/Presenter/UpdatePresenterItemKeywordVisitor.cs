/*
 * Rewrites or removes keyword prefixes on the presenter items met during a tree walk. Items are
 * chosen by their kind, and each one's keyword list is edited in place.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class UpdatePresenterItemKeywordVisitor : IPresenterItemVisitor
    {
        public UpdatePresenterItemKeywordVisitor(PresenterItemTypeEnum presenterItemType, Keyword oldPrefix, Keyword newPrefix) 
        {
            m_presenterItemType = presenterItemType;
            m_oldPrefix = oldPrefix;
            m_newPrefix = newPrefix;
        }

        private PresenterItemTypeEnum m_presenterItemType;
        private Keyword m_oldPrefix;
        private Keyword m_newPrefix;

        public void Visit(IPresenterItem presenterItem)
        {
            // m_presenterItemType is a flag set, so one visitor can cover several kinds. For
            // example, with Match | Segment, matches and segments are updated and scenes are
            // skipped.
            if ((presenterItem is IPresenterItemMatch && ((m_presenterItemType & PresenterItemTypeEnum.Match) > 0))
                || (presenterItem is IPresenterItemScene && ((m_presenterItemType & PresenterItemTypeEnum.Scene) > 0))
                || (presenterItem is IPresenterItemSegment && ((m_presenterItemType & PresenterItemTypeEnum.Segment) > 0)))
            {
                // Items whose keyword list is null are skipped rather than given a list.
                if (!presenterItem.IsKeywordListNull)
                    UpdateKeywordList(presenterItem.KeywordList, m_oldPrefix, m_newPrefix);
            }
        }

        public static void UpdateKeywordList(KeywordList keywordList, Keyword oldPrefix, Keyword newPrefix)
        {
            // A null new prefix means deletion: keywords under oldPrefix are removed instead of
            // renamed.
            if (newPrefix != null)
                keywordList.EditingModifyPrefix(oldPrefix, newPrefix);
            else
                keywordList.EditingDeletePrefix(oldPrefix);
        }
    }
}

using Renmevik;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// When restoring the text drawing after a direct manipulation we need to remove any keyword nodes which do 
    /// not match any keyword in the given presenter item, because those keywords must have been explicitly removed by 
    /// the user while he was editing text.
    /// The KeywordNodeRemoveVisitor marks those nodes for removal with a temporary node flag.
    /// </summary>
    internal class KeywordNodeRemoveVisitor : Renmevik.Model.Drawing.GroupVisitor, Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IKeywordNode>
    {
        IPresenterItem  m_presenterItem;

        public KeywordNodeRemoveVisitor(IPresenterItem presenterItem)
        {
            m_presenterItem = presenterItem;
        }

        public void Visit(Renmevik.Model.Drawing.IKeywordNode keywordNode)
        {
            // Keywords are compared through their joined keyword string, the same form the node
            // stores, so the match is on exact string equality.
            bool found  = false;
            KeywordList presenterItemKeywordList = m_presenterItem.KeywordList;
            foreach (Keyword keyword in presenterItemKeywordList)
            {
                string kws  = Renmevik.Model.Drawing.KeywordNode.KeywordStringFromStringList(keyword);
                if (keywordNode.KeywordString == kws)
                {
                    found   = true;
                    break;
                }
            }
            // mark for removal
            if (!found)
                keywordNode.TempFlags   |= (TempNodeFlags)(1 << 15);
        }
    }
}

/*
 * Syncs a presenter item's keyword list with the keyword nodes of a drawing. Visit records each
 * node's keyword string and appends a Keyword built from the node's parts when the item lacks it;
 * Finish, called after the walk, removes item keywords whose string matched no visited node.
 * Calling Finish before any visit removes every keyword.
 */
using System;
using System.Collections.Generic;

using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    internal class PIKeywordUpdateVisitor : Renmevik.Model.Drawing.GroupVisitor, Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IKeywordNode>
    {
        IPresenterItem      m_presenterItem;
        List<string>        m_ddKeywordStrings;

        public PIKeywordUpdateVisitor(IPresenterItem presenterItem)
        {
            m_presenterItem     = presenterItem;
            m_ddKeywordStrings  = new List<string>();
        }

        public void Finish()
        {
            // Iterating backwards keeps indices valid while RemoveAt shifts later entries.
            for (int i=m_presenterItem.KeywordList.Count-1;i >= 0;i--)
            {
                string kws  = KeywordNode.KeywordStringFromStringList(m_presenterItem.KeywordList[i]);
                if (!m_ddKeywordStrings.Contains(kws))
                    m_presenterItem.KeywordList.RemoveAt(i);
            }
        }

        public void Visit(Renmevik.Model.Drawing.IKeywordNode keywordNode)
        {
            // Recorded before the lookup, so keywords appended here also survive Finish.
            m_ddKeywordStrings.Add(keywordNode.KeywordString);
            bool found  = false;
            KeywordList presenterItemKeywordList = m_presenterItem.KeywordList;
            foreach (Keyword keyword in presenterItemKeywordList)
            {
                string kws  = KeywordNode.KeywordStringFromStringList(keyword);
                if (keywordNode.KeywordString == kws)
                {
                    found   = true;
                    break;
                }
            }
            if (!found)
            {
                Keyword keyword = new Keyword(keywordNode.KeywordParts);
                m_presenterItem.KeywordList.Add(keyword);
            }
        }
    }
}

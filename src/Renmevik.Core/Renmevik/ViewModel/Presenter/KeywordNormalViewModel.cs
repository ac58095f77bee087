/*
 * A keyword tree node whose Keyword is assembled from the names on the path from the root down to
 * this node. AddChild builds that path by linking new nodes under their parent.
 */
using System.Collections.Generic;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Presenter
{
    #region KeywordNormalViewModel

    public class KeywordNormalViewModel : FilterViewModelBase, IKeywordNormalViewModel
    {
        public KeywordNormalViewModel(string keywordName, FilterSourceEnum filterSource) :
            base(keywordName, filterSource)
        {
            m_keyword = null;
        }

        #region IKeywordNormalViewModel Members

        /// <summary>
        /// Computed on first read and cached. For example, a node C under B under A yields a
        /// keyword from the list A, B, C. Later changes to Name or Parent do not change the cached
        /// value.
        /// </summary>
        public Keyword Keyword
        {
            get
            {
                if (m_keyword == null)
                {
                    IFilterViewModel filterVM = this;

					List<string> keywordPathParts = new List<string>();
                    keywordPathParts.Add(filterVM.Name);
                    while (filterVM.HasParent)
                    {
                        filterVM = filterVM.Parent;
                        keywordPathParts.Insert(0, filterVM.Name);
                    }

                    m_keyword = new Keyword();
                    m_keyword.CreateFromStringList(keywordPathParts);
                }

                return m_keyword;
            }
        }

        /// <summary>
        /// Creates Children on first use. The child inherits this node's FilterSource, and Parent
        /// is set before the child is added.
        /// </summary>
        public IKeywordNormalViewModel AddChild(string keywordName)
        {
            if (Children == null)
            {
                Children = new FilterListViewModel();
            }

            IKeywordNormalViewModel child = new KeywordNormalViewModel(keywordName, FilterSource);
            child.Parent = this;
            Children.Add(child);
            return child;
        }

        #endregion

        private Keyword m_keyword;
    }

    #endregion  KeywordNormalViewModel
}

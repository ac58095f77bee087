/*
 * Applies keyword-path renames to presenter items. RenamePrefix builds an
 * UpdatePresenterItemKeywordVisitor for the configured item types and walks it over the presenter
 * data tree in the global cache, where it rewrites matching keyword prefixes. Adding or deleting
 * keywords through this processor is not supported and throws NotSupportedException.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
    public class UpdatePresenterItemKeywordProcesser : PresenterCommonViewModelBase, IKeywordProcessor
    {
        public UpdatePresenterItemKeywordProcesser(IPresenterContext presenterContext, PresenterItemTypeEnum presenterItemType)
            : base(presenterContext)
        {
            m_presenterItemType = presenterItemType;
        }

        private PresenterItemTypeEnum m_presenterItemType;

        public int RenamePrefix(Keyword oldPathPrefix, Keyword newPathPrefix)
        {
            IPresenterItemVisitor visitor = new UpdatePresenterItemKeywordVisitor(m_presenterItemType, oldPathPrefix, newPathPrefix);
            PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.VisitTree(visitor);

            // The result is 0 whatever the walk changed.
            return 0;
        }

        public int Add(Keyword value)
        {
            throw new System.NotSupportedException();
        }

        public int DeleteSingle(Keyword keywordPath)
        {
            throw new System.NotSupportedException();
        } 

        public int DeleteWithPrefix(Keyword prefix)
        {
            throw new System.NotSupportedException();
        }
    }
}

/*
 * Builds the web-backed data retrievers for presenter items. Every retriever it creates is given
 * the same global presenter data cache. Each call returns a new instance, so caches held inside a
 * retriever, such as the favorites caches, are not shared between calls.
 */
using System;
using Renmevik.Model.Session;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.WebPresenter
{
    public class PresenterItemRetrieverFactory : IPresenterItemRetrieverFactory
    {
        Model.PresenterCommon.ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;

        /// <summary>
        /// This null check covers every retriever created later, since all of them receive this
        /// cache.
        /// </summary>
        internal PresenterItemRetrieverFactory(Model.PresenterCommon.ICommonPresenterDataGlobalCache presenterDataGlobalCache)
        {
            if (presenterDataGlobalCache == null)
                throw new ArgumentNullException("Cannot create a WebDataModel.DataRetrieverFactory with null IpresenterDataGlobalCache");

            m_presenterDataGlobalCache = presenterDataGlobalCache;
        }

        public Model.Presenter.IPresenterItemMatchListDataRetriever CreatePresenterItemMatchListDataRetriever()
        {
            return new MatchListDataRetriever(m_presenterDataGlobalCache);
        }

        public Model.Presenter.IPresenterItemSegmentListDataRetriever CreatePresenterItemSegmentListDataRetriever()
        {
            return new SegmentListDataRetriever(m_presenterDataGlobalCache);
        }

        public Model.Presenter.IPresenterItemCollectionListDataRetriever CreatePresenterItemCollectionListDataRetriever()
        {
            return new CollectionListDataRetriever(m_presenterDataGlobalCache);
        }

        public Model.Presenter.IPresenterItemTaggingTemplateListDataRetriever CreatePresenterItemTaggingTemplateListDataRetriever()
        {
            return new TaggingTemplateListDataRetriever(m_presenterDataGlobalCache);
        }

        /// <summary>
        /// The returned object also implements the favorite reference and cache-clearing
        /// interfaces, which this return type does not expose.
        /// </summary>
        public IPresenterItemMatchListDataRetriever CreateFavoritePresenterItemMatchDataRetriever()
        {
            return new FavoriteMatchListDataRetriever(m_presenterDataGlobalCache);
        }
    }
}

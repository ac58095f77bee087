using System;
using System.Collections.Generic;

namespace Renmevik.Model.LocalPresenter
{
    /// <summary>
    /// The local presenter's global cache (the web one is 030's GlobalCacheManager): a match is
    /// retrieved by reading its document from the local library (PIMatch.GetMatch); its scenes and
    /// segments come with that document, so they are loaded as soon as they are in the cache.
    /// The local library holds no tagging templates.
    /// </summary>
    public class GlobalCacheManager : Renmevik.Model.PresenterCommon.GlobalCacheManager
    {
        public GlobalCacheManager(Renmevik.Model.Presenter.IPresenterContext presenterContext, Renmevik.Model.PresenterCommon.ICommonPresenterItemFactory presenterItemFactory)
        {
            m_presenterItemFactory = presenterItemFactory;
            m_presenterDataGlobalCache = new PresenterDataGlobalCache(presenterContext.SessionManager, m_presenterItemFactory);
        }

        protected override void RetrieveMatchIfRequiredAndNotify(PresenterCommon.PIMatch piMatch, object userState, bool bCheckContentAccess)
        {
            try
            {
                ((PIMatch)piMatch).GetMatch();
            }
            catch (Exception ex)
            {
                NotifyMatchLoadError(piMatch, userState, ex);
                return;
            }
            NotifyMatchLoaded(piMatch, userState);
        }

        protected override void RetrieveMatchListIfRequiredAndNotify(List<PresenterCommon.PIMatch> piMatchs, object userState, bool bCheckContentAccess)
        {
            try
            {
                foreach (PresenterCommon.PIMatch piMatch in piMatchs)
                {
                    ((PIMatch)piMatch).GetMatch();
                }
            }
            catch (Exception ex)
            {
                NotifyMatchListLoadError(piMatchs, userState, ex);
                return;
            }
            NotifyMatchListLoaded(piMatchs, userState);
        }

        protected override void RetrieveSceneListIfRequiredAndNotify(List<PresenterCommon.PIScene> piScenes, object userState, bool bCheckContentAccess)
        {
            NotifySceneListLoaded(piScenes, userState);
        }

        protected override void RetrieveSegmentListIfRequiredAndNotify(List<PresenterCommon.PISegment> piSegments, object userState, bool bCheckContentAccess)
        {
            NotifySegmentListLoaded(piSegments, userState);
        }

        protected override void RetrieveTaggingTemplateIfRequiredAndNotify(PresenterCommon.PITaggingTemplate piTaggingTemplate, object userState, bool bCheckContentAccess)
        {
            NotifyTaggingTemplateLoadError(piTaggingTemplate, userState, new NotSupportedException("The local library holds no tagging templates"));
        }
    }
}

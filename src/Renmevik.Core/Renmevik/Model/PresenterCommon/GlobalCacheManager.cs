/*
 * Loads presenter items (matches, scene lists, tagging templates, avatar info) through a shared
 * presenter data cache and reports the results through events. Each Load method looks the item up
 * in the cache, creates it there when it is absent, checks its type, and then passes it to an
 * abstract Retrieve...IfRequiredAndNotify hook supplied by a subclass. The protected Notify
 * methods raise the events. Scene loads keep pending items in a map keyed by scene id, so
 * DoSceneListRetrieved can match fetched records to the same PIScene objects. The userState object
 * reaches the handlers unchanged.
 */
using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.PresenterCommon
{
    /// <summary>
    /// These are the delegates for the segment list events; the error handler can receive a null
    /// list (see NotifySegmentListLoadError).
    /// </summary>
    public delegate void SegmentListLoadedHandler(List<IPresenterItemSegment> piSegmentList, object userState);
    public delegate void SegmentListLoadErrorHandler(List<IPresenterItemSegment> piSegmentList, object userState, Exception exception);

    public abstract class GlobalCacheManager : ICommonGlobalCacheManager
    {
        /// <summary>
        /// Nothing in this class assigns these fields. The Load methods dereference
        /// m_presenterDataGlobalCache, so it must be set before any Load call.
        /// </summary>
        protected ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
        protected ICommonPresenterItemFactory m_presenterItemFactory;

        #region IGlobalCacheManager

        public IPresenterItemFactory PresenterItemFactory
        {
            get
            {
                return m_presenterItemFactory;
            }
        }

        public IPresenterDataGlobalCache PresenterDataGlobalCache
        {
            get
            {
                return m_presenterDataGlobalCache;
            }
        }

        public void LoadMatch(DCPReference matchReference, object userState)
        {
            // Only a match reference is accepted; any other reference throws before the cache is
            // touched.
            if (!matchReference.IsMatch)
                throw new PresenterModelException("LoadMatch: matchReference must reference a match");

            // bWasInCache becomes true only when FindPresenterItem misses and the item has to be
            // created, and the hook receives it as bCheckContentAccess. Example: the first load of
            // a match creates the item, so the flag is true; a second load finds it, so the flag
            // is false.
            bool bWasInCache = false;

            IPresenterItem presenterItem = m_presenterDataGlobalCache.FindPresenterItem(matchReference);
            if (presenterItem == null)
            {
                presenterItem = m_presenterDataGlobalCache.FindOrCreatePresenterItem(matchReference);
                bWasInCache = true;
            }
            
            // The cache can return an item of another type for this reference, and then the load
            // is rejected instead of being passed on.
            PIMatch piMatch = presenterItem as PIMatch;
            if (piMatch == null)
                throw new PresenterModelException("LoadMatch: item is not PIMatch");

            RetrieveMatchIfRequiredAndNotify(piMatch, userState, bWasInCache);
        }

        public void LoadSceneList(List<DCPReference> sceneReferences, object userState)
        {
            List<PIScene> piScenes = new List<PIScene>();
            // One flag covers the whole list: it is true if any scene had to be created. For
            // example, three references with one cache miss give true.
            bool bWasInCache = false;

            // An empty list still reaches RetrieveSceneListIfRequiredAndNotify, with no scenes and
            // the flag false.
            for (int i = 0; i < sceneReferences.Count; i++)
            {
                DCPReference sceneReference = sceneReferences[i];
                
                IPresenterItem presenterItem = m_presenterDataGlobalCache.FindPresenterItem(sceneReference);
                if (presenterItem == null)
                {
                    presenterItem = m_presenterDataGlobalCache.FindOrCreatePresenterItem(sceneReference);
                    bWasInCache = true;
                }
                
                PIScene piScene = presenterItem as PIScene;
                // A non-scene item throws PresenterModelException in the middle of the loop, so
                // the hook is not called for any part of the list.
                if (piScene == null)
                    throw new PresenterModelException("LoadSceneList: item is not PIScene");

                piScenes.Add(piScene);

                // The scene is registered under its scene id so a later DoSceneListRetrieved call
                // finds this same PIScene; loading the same id again overwrites the entry.
                m_sceneMap[sceneReference.SceneId] = piScene;
            }

            RetrieveSceneListIfRequiredAndNotify(piScenes, userState, bWasInCache);
        }
        
        /// <summary>
        /// Each fetched record whose id is pending in m_sceneMap refreshes that PIScene through
        /// Invalidate and is appended to piCommonScenes in the order of sceneBasics. An id that is
        /// not pending adds nothing to the list.
        /// </summary>
        protected void DoSceneListRetrieved(SceneBasic[] sceneBasics, List<PIScene> piCommonScenes)
        {            
            Dictionary<long, PIScene> localSceneMap = m_sceneMap;

            for (int i = 0; i < sceneBasics.Length; i++)
            {
                SceneBasic sceneBasic = sceneBasics[i];
                
                PIScene piScene;
                if (localSceneMap.TryGetValue(sceneBasic.Id, out piScene))
                {
                    // The entry is removed before the refresh, so a repeated id later in the same
                    // array is skipped and each pending scene is added at most once.
                    localSceneMap.Remove(sceneBasic.Id);
                    
                    piScene.Invalidate(sceneBasic);

                    piCommonScenes.Add(piScene);
                }
                else
                {
                    try {
                        throw new PresenterModelException("DoSceneListRetrieved: PIScene is not in m_sceneMap id=" + sceneBasic.Id.ToString());
                    } catch (Exception) {
                    }
                }
            }
        }

        /// <summary>
        /// Each returned match is refreshed in the cache (or created there) and appended to
        /// piMatches in the order of matchBasics.
        /// </summary>
        protected void DoMatchListRetrieved(MatchBasic[] matchBasics, List<PIMatch> piMatches)
        {
            for (int i = 0; i < matchBasics.Length; i++)
            {
                // The cast yields null when the cache returns something other than a PIMatch for a
                // record, and that record is left out of piMatches.
                PIMatch piMatch = m_presenterDataGlobalCache.UpdateOrCreatePresenterItem(matchBasics[i]) as PIMatch;
                if (piMatch != null)
                    piMatches.Add(piMatch);
            }
        }

        /// <summary>
        /// Each returned segment that is found in the segment map is removed, refreshed and
        /// appended to piSegments in the order of segmentBasics, as DoSceneListRetrieved does for
        /// scenes.
        /// </summary>
        protected void DoSegmentListRetrieved(SegmentBasic[] segmentBasics, List<PISegment> piSegments)
        {
            for (int i = 0; i < segmentBasics.Length; i++)
            {
                PISegment piSegment;
                // Only segments present in m_segmentMap are used; once an entry is removed, a
                // repeated id in segmentBasics finds nothing and is skipped.
                if (m_segmentMap.TryGetValue(segmentBasics[i].Id, out piSegment))
                {
                    m_segmentMap.Remove(segmentBasics[i].Id);

                    piSegment.Invalidate(segmentBasics[i]);

                    piSegments.Add(piSegment);
                }
            }
        }

        /// <summary>
        /// This passes straight to RetrieveAvatarInfoList, which does nothing here, so avatar
        /// events depend on an override.
        /// </summary>
        public void LoadAvatarInfoList(List<long> userIds, object userState)
        {
            RetrieveAvatarInfoList(userIds, userState);
        }

        public event AvatarInfoListLoadedHandler AvatarInfoListLoaded;

        public event AvatarInfoListLoadErrorHandler AvatarInfoListLoadError;


        public void LoadTaggingTemplate(DCPReference taggingTemplateReference, object userState)
        {
            if (!taggingTemplateReference.IsTaggingTemplate)
                throw new PresenterModelException("LoadTaggingTemplate: taggingTemplateReference must reference a tagging template");

            // The flag follows the same rule as in LoadMatch: it is true only when the template
            // had to be created in the cache.
            bool bWasInCache = false;

            IPresenterItem presenterItem = m_presenterDataGlobalCache.FindPresenterItem(taggingTemplateReference);
            if (presenterItem == null)
            {
                presenterItem = m_presenterDataGlobalCache.FindOrCreatePresenterItem(taggingTemplateReference);
                bWasInCache = true;
            }

            PITaggingTemplate piTaggingTemplate = presenterItem as PITaggingTemplate;
            if (piTaggingTemplate == null)
                throw new PresenterModelException("LoadTaggingTemplate: item is not PITaggingTemplate");

            RetrieveTaggingTemplateIfRequiredAndNotify(piTaggingTemplate, userState, bWasInCache);
        }

        /// <summary>
        /// These hooks are called at the end of LoadMatch, LoadSceneList and LoadTaggingTemplate
        /// with items already in the cache, and bCheckContentAccess carries that method's
        /// bWasInCache flag.
        /// </summary>
        protected abstract void RetrieveMatchIfRequiredAndNotify(PIMatch piMatch, object userState, bool bCheckContentAccess);
        protected abstract void RetrieveMatchListIfRequiredAndNotify(List<PIMatch> piMatchs, object userState, bool bCheckContentAccess);
        protected abstract void RetrieveSceneListIfRequiredAndNotify(List<PIScene> piScenes, object userState, bool bCheckContentAccess);
        protected abstract void RetrieveSegmentListIfRequiredAndNotify(List<PISegment> piSegments, object userState, bool bCheckContentAccess);
        protected abstract void RetrieveTaggingTemplateIfRequiredAndNotify(PITaggingTemplate piTaggingTemplate, object userState, bool bCheckContentAccess);

        protected virtual void RetrieveAvatarInfoList(List<long> userIds, object userState)
        {
        }

        #endregion

        #region ICommonGlobalCacheManager

        /// <summary>
        /// Returns the same object as PresenterDataGlobalCache, typed with the Common interface.
        /// </summary>
        public ICommonPresenterDataGlobalCache CommonPresenterDataGlobalCache
        {
            get
            {
                return m_presenterDataGlobalCache;
            }
        }

        #endregion

        #region TemplateMethod

        /// <summary>
        /// Each Notify method raises its event only when a handler is attached, so with no
        /// subscribers the call does nothing.
        /// </summary>
        protected void NotifyMatchLoaded(PIMatch piMatch, object userState)
        {
            if (MatchLoaded != null)
                MatchLoaded(piMatch, userState);
        }

        protected void NotifyMatchLoadError(PIMatch piMatch, object userState, Exception exception)
        {
            if (MatchLoadError != null)
                MatchLoadError(piMatch, userState, exception);
        }

        protected void NotifySceneListLoaded(List<PIScene> piCommonScenes, object userState)
        {
            if (SceneListLoaded != null)
            {
                // The PIScene list is copied into a new List<IPresenterItemScene> because the
                // event exposes the interface type. Handlers get their own list, and changing it
                // leaves piCommonScenes untouched.
                List<IPresenterItemScene> t = new List<IPresenterItemScene>(piCommonScenes);

                SceneListLoaded(t, userState);
            }
        }

        protected void NotifySceneListLoadError(List<PIScene> avatarInfoList, object userState, Exception exception)
        {
            if (SceneListLoadError != null)
            {
                List<IPresenterItemScene> t = new List<IPresenterItemScene>(avatarInfoList);

                SceneListLoadError(t, userState, exception);
            }
        }

        protected void NotifyAvatarInfoListLoaded(List<AvatarInfo> avatarInfoList, object userState)
        {
            if (AvatarInfoListLoaded != null)
            {
                // Handlers receive a copy of the avatar list, not the caller's list.
                var t = new List<AvatarInfo>(avatarInfoList);

                AvatarInfoListLoaded(t, userState);
            }
        }

        protected void NotifyAvatarInfoListLoadError(object userState, Exception exception)
        {
            if (AvatarInfoListLoadError != null)
                AvatarInfoListLoadError(userState, exception);
        }

        /// <summary>
        /// A match list is reported match by match through MatchLoaded.
        /// </summary>
        protected void NotifyMatchListLoaded(List<PIMatch> piMatches, object userState)
        {
            // An empty list raises no event.
            foreach (PIMatch piMatch in piMatches)
                NotifyMatchLoaded(piMatch, userState);
        }

        /// <summary>
        /// Without a list, the error is reported once through MatchLoadError with no match.
        /// </summary>
        protected void NotifyMatchListLoadError(List<PIMatch> piMatches, object userState, Exception exception)
        {
            if (piMatches == null)
            {
                NotifyMatchLoadError(null, userState, exception);
                return;
            }
            // Otherwise the same exception is reported once for each match, and an empty list
            // reports nothing.
            foreach (PIMatch piMatch in piMatches)
                NotifyMatchLoadError(piMatch, userState, exception);
        }

        protected void NotifySegmentListLoaded(List<PISegment> piSegments, object userState)
        {
            if (SegmentListLoaded != null)
                SegmentListLoaded(new List<IPresenterItemSegment>(piSegments), userState);
        }

        protected void NotifySegmentListLoadError(List<PISegment> piSegments, object userState, Exception exception)
        {
            if (SegmentListLoadError != null)
                SegmentListLoadError(piSegments == null ? null : new List<IPresenterItemSegment>(piSegments), userState, exception);
        }

        protected void NotifyTaggingTemplateLoaded(PITaggingTemplate piTaggingTemplate, object userState)
        {
            if (TaggingTemplateLoaded != null)
                TaggingTemplateLoaded(piTaggingTemplate, userState);
        }

        protected void NotifyTaggingTemplateLoadError(PITaggingTemplate piTaggingTemplate, object userState, Exception exception)
        {
            if (TaggingTemplateLoadError != null)
                TaggingTemplateLoadError(piTaggingTemplate, userState, exception);
        }

        #endregion

        #region PIPresenterItem

        /// <summary>
        /// Scenes waiting for a fetch result, keyed by scene id. LoadSceneList fills the map and
        /// DoSceneListRetrieved empties it entry by entry.
        /// </summary>
        private Dictionary<long, PIScene> m_sceneMap = new Dictionary<long, PIScene>();

        /// <summary>
        /// Segments waiting for a fetch result, keyed by segment id. DoSegmentListRetrieved removes
        /// each entry it uses.
        /// </summary>
        private Dictionary<long, PISegment> m_segmentMap = new Dictionary<long, PISegment>();

        #endregion

        #region IGlobalCacheManager

        /// <summary>
        /// NotifyMatchLoaded and NotifyMatchLoadError raise these events, and for a match list they
        /// are raised once per match.
        /// </summary>
        public event MatchLoadedHandler MatchLoaded;
        public event MatchLoadErrorHandler MatchLoadError;

        public event SceneListLoadedHandler SceneListLoaded;
        public event SceneListLoadErrorHandler SceneListLoadError;

        public event SegmentListLoadedHandler SegmentListLoaded;
        public event SegmentListLoadErrorHandler SegmentListLoadError;

        public event TaggingTemplateLoadedHandler TaggingTemplateLoaded;
        public event TaggingTemplateLoadErrorHandler TaggingTemplateLoadError;
        
        #endregion
	}
}

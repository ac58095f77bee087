/*
 * Declares a cache front end that exposes the shared presenter data cache and the item factory,
 * and starts four kinds of loads: a match, a list of scenes, avatar info for user ids and a
 * tagging template. Each Load method returns void and takes a userState object, so its outcome is
 * reported through the paired loaded and error events rather than a return value.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    public interface IGlobalCacheManager
    {
        IPresenterDataGlobalCache PresenterDataGlobalCache { get; }
        IPresenterItemFactory PresenterItemFactory { get; }

        #region match list

        /* async retrieve match */
        void LoadMatch( DCPReference matchReference, object userState );
        event MatchLoadedHandler MatchLoaded;
        event MatchLoadErrorHandler MatchLoadError;

        #endregion match list

        #region scene list
        void LoadSceneList( System.Collections.Generic.List<DCPReference> sceneReferences, object userState );
        event SceneListLoadedHandler SceneListLoaded;
        event SceneListLoadErrorHandler SceneListLoadError;

        #endregion scene list

        #region avatarInfo list
        /// <summary>
        /// User ids are passed as long values, unlike the other loads, which take DCPReference
        /// values.
        /// </summary>
        void LoadAvatarInfoList( System.Collections.Generic.List<long> userIds, object userState );
        event AvatarInfoListLoadedHandler AvatarInfoListLoaded;
        event AvatarInfoListLoadErrorHandler AvatarInfoListLoadError;
        #endregion

        #region tagging template list
        /* async retrieve taggingTemplate */
        void LoadTaggingTemplate( DCPReference taggingTemplateReference, object userState );
        event TaggingTemplateLoadedHandler TaggingTemplateLoaded;
        event TaggingTemplateLoadErrorHandler TaggingTemplateLoadError;

        #endregion tagging template list
    }
}

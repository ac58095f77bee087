using Renmevik.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Implementation of ResourceManager for Scene_Resource extenstion of scene
    /// </summary>
    public class SceneImageResourceManager : Renmevik.Model.PresenterCommon.SceneImageResourceManager
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="scene">presenter item scene.</param>
        public SceneImageResourceManager(IPresenterItemScene scene) :
            base(scene)
        {
        }
    }
}

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Implementation of SceneDataSourceManager for datasource extension of scene.
    /// </summary>
    public class SceneDataSourceManager : PresenterCommon.SceneDataSourceManager
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="scene">presenter item scene.</param>
        public SceneDataSourceManager(IPresenterItemScene scene) :
            base(scene)
        {
        }
    }
}

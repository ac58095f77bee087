/*
 * Abstract base that makes a scene list an ElementCollection of Scene, with elements built by a
 * supplied element factory.
 */
using Renmevik.WebServices;
using Renmevik.WebServices.Data;
using Renmevik.WebServices.Client;
using Renmevik.Library.Data;
namespace Renmevik.Library.Base
{
    internal abstract class SceneList : ElementCollection<Scene>, ISceneList, IAccessControlled
    {
        public SceneList(IElementFactory factory): base(factory)
        {
        }
    }
}

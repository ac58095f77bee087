using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Scene: the Renmevik.Library.Base Scene with the values the local library keeps.
    /// </summary>
    public class Scene : Renmevik.Library.Base.Scene
    {
        public Scene() : this(DocumentFactory.Instance)
        {
        }

        protected internal Scene(IElementFactory factory) : base(factory)
        {
        }
    }
}

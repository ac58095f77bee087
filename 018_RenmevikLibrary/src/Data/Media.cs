using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Media: the Renmevik.Library.Base Media with the values the local library keeps.
    /// </summary>
    public class Media : Renmevik.Library.Base.Media
    {
        public Media() : this(DocumentFactory.Instance)
        {
        }

        protected internal Media(IElementFactory factory) : base(factory)
        {
        }
    }
}

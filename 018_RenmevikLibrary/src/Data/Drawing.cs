using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Drawing: the Renmevik.Library.Base Drawing with the values the local library keeps.
    /// </summary>
    public class Drawing : Renmevik.Library.Base.Drawing
    {
        public Drawing() : this(DocumentFactory.Instance)
        {
        }

        protected internal Drawing(IElementFactory factory) : base(factory)
        {
        }
    }
}

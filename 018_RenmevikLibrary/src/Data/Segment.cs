using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's Segment: the Renmevik.Library.Base Segment with the values the local library keeps.
    /// </summary>
    public class Segment : Renmevik.Library.Base.Segment
    {
        public Segment() : this(DocumentFactory.Instance)
        {
        }

        protected internal Segment(IElementFactory factory) : base(factory)
        {
        }
    }
}

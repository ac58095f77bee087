using System.Xml;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// A drawing document held by a Drawing: created by the element factory, attached to the
    /// drawing, copied and written with it.
    /// </summary>
    public interface IDrawingDocument
    {
        void SetParent(Renmevik.Library.IParentHood parent, IDereferencer dereferencer);

        void DeepCopyTo(IDrawingDocument target);

        void ReadXml(XmlReader reader);

        void WriteXml(XmlWriter writer);
    }
}

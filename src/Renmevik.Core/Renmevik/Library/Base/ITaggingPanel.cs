using System.Xml;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// The tagging panel of a TaggingTemplate, created by a tagging factory, attached to the
    /// template, copied and written with it.
    /// </summary>
    public interface ITaggingPanel
    {
        void SetParent(Renmevik.Library.IParentHood parent);

        void DeepCopyTo(ITaggingPanel target);

        void ReadXml(XmlReader reader);

        void WriteXml(XmlWriter writer);
    }
}

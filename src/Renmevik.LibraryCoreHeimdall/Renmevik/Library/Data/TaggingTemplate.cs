using System.Xml;

using Renmevik.Library.Base;

namespace Renmevik.Library.Data
{
    /// <summary>
    /// The library's TaggingTemplate: the Renmevik.Library.Base TaggingTemplate with its database
    /// id, saved to and read from its own XML file.
    /// </summary>
    public class TaggingTemplate : Renmevik.Library.Base.TaggingTemplate
    {
        /// <summary>
        /// The extension of the tagging template files of the local library.
        /// </summary>
        public const string PersistencyFileExtension = ".dfp";

        private const string TOP_ELEMENT_NAME = "tt";

        public TaggingTemplate() : this(DocumentFactory.Instance, TaggingTemplateKindEnum.TaggingPanel)
        {
        }

        protected internal TaggingTemplate(IElementFactory factory, TaggingTemplateKindEnum kind) : base(factory, kind)
        {
        }

        /// <summary>
        /// The local database id; 0 until the row is saved.
        /// </summary>
        public long Id
        {
            get { return m_id; }
        }

        protected internal void SetId(long id)
        {
            m_id = id;
        }

        public void SaveToFile(string filePath)
        {
            using (XmlWriter writer = XmlWriter.Create(filePath))
            {
                WriteXmlOnRoot(writer);
            }
        }

        public void ReadFromFile(string filePath)
        {
            using (XmlReader reader = XmlReader.Create(filePath))
            {
                ReadXmlOnRoot(reader);
            }
        }

        /// <summary>
        /// Writes the whole template, with the derived values, as one "tt" element.
        /// </summary>
        protected void WriteXmlOnRoot(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            FullWriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads a "tt" element written by WriteXmlOnRoot.
        /// </summary>
        protected void ReadXmlOnRoot(XmlReader reader)
        {
            reader.MoveToContent();
            reader.ReadStartElement(TOP_ELEMENT_NAME);
            FullReadXmlAsEmbedded(reader);
            reader.ReadEndElement();
        }

        private long m_id;
    }
}

using System;
using System.Xml;

namespace Renmevik.Library
{
    /// <summary>
    /// Where a document came from: the reference of the document it was cloned or remixed from,
    /// kept in the document file (element "si" of Document).
    /// </summary>
    internal class DocumentSourceInfo : IDocumentSourceInfo
    {
        private const string FOREIGN_REFERENCE_ELEMENT_NAME = "fr";

        private Document m_document;
        private Uri m_foreignReference;

        public DocumentSourceInfo(Document document)
        {
            m_document = document;
        }

        public Uri GetForeignReference()
        {
            return m_foreignReference;
        }

        public void DeepCopyTo(DocumentSourceInfo target)
        {
            target.m_foreignReference = m_foreignReference;
        }

        public void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(FOREIGN_REFERENCE_ELEMENT_NAME))
            {
                string reference = xmlReader.ReadElementContentAsString();
                m_foreignReference = string.IsNullOrEmpty(reference) ? null : new Uri(reference, UriKind.RelativeOrAbsolute);
            }
        }

        public void WriteXmlAsEmbedded(XmlWriter writer)
        {
            // Always written, so the "si" element is never empty.
            writer.WriteElementString(FOREIGN_REFERENCE_ELEMENT_NAME, m_foreignReference == null ? string.Empty : m_foreignReference.OriginalString);
        }
    }
}

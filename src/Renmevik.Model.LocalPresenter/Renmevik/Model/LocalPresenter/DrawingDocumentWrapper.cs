/*
 * Wraps a drawing document for the library and reads and writes it as the content of a "w" element
 * through the drawing XML serializer. Copying clones the document into another wrapper, or into
 * the wrapper held by a library drawing document. The factory creates wrappers that start with an
 * empty document.
 */
using Renmevik.Model.Drawing;
using System;
using System.Xml;

namespace Renmevik.Model.LocalPresenter
{
    public class DrawingDocumentWrapper : Renmevik.Library.Base.IDrawingDocument
    {
        private const string TOP_ELEMENT_NAME = "w";
        IDocument m_drawingDocument; 

        internal DrawingDocumentWrapper()
        {
            m_drawingDocument = new Document();
        }

        public IDocument DrawingDocument
        {
            get { return m_drawingDocument; }
            // Null is replaced by an empty document, so assigning null never leaves the field
            // empty.
            set { m_drawingDocument = (value == null ? new Document() : value); }
        }

        /// <summary>
        /// Targets that match neither case are ignored without error.
        /// </summary>
        public void DeepCopyTo(Renmevik.Library.Base.IDrawingDocument target)
        {
            DrawingDocumentWrapper t = target as DrawingDocumentWrapper;
            if (t != null)
            {
                t.DrawingDocument = (IDocument)m_drawingDocument.Clone();
            }
            else
            {
                Renmevik.Library.IDrawingDocument idd = target as Renmevik.Library.IDrawingDocument;
                if (idd != null)
                {
                    DrawingDocumentWrapper doc = idd.Document as DrawingDocumentWrapper;
                    if (doc != null)
                    {
                        doc.DrawingDocument = (IDocument)m_drawingDocument.Clone();
                    }
                }
            }
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Reads into the existing document instead of replacing it; ReadStartElement throws if
            // the current element is not named "w".
            reader.ReadStartElement(TOP_ELEMENT_NAME);
            XMLDeserializer deserializer = new XMLDeserializer(reader);
            deserializer.Read(m_drawingDocument);
            reader.ReadEndElement();
        }

        public void SetParent(Renmevik.Library.IParentHood parent, Renmevik.Library.Base.IDereferencer dereferencer)
        {
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            XMLSerializer serializer = new XMLSerializer(writer);
            serializer.Write(m_drawingDocument);
            // WriteFullEndElement writes a closing tag even for empty content, giving the start
            // and end tags that ReadXml consumes.
            writer.WriteFullEndElement();
        }

        private void InitializeMembers()
        {
            m_drawingDocument = null;
        }
    }

    public class DrawingDocumentWrapperFactory : Renmevik.Library.IDrawingDocumentFactory
    {
        public Renmevik.Library.Base.IDrawingDocument CreateDrawingDocument()
        {
            return new DrawingDocumentWrapper();
        }
    }
}

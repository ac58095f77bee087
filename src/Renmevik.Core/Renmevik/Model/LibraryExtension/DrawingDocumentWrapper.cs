/*
 * Adapts a drawing document to the library's drawing document interface, reading and writing it
 * inside a "w" element through the drawing XML serializer. The DrawingDocument setter turns null
 * into a new empty document, so the wrapped document is never null. DeepCopyTo gives the target a
 * clone, either directly or through a library drawing document that holds a wrapper.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using System.Xml;
using Renmevik.Model.LibraryExtension;

namespace Renmevik.Model.LibraryExtension
{
	public class DrawingDocumentWrapper : IDrawingDocument
	{
        public DrawingDocumentWrapper ()
        {
			m_drawingDocument = new Renmevik.Model.Drawing.Document();
		}

		private Renmevik.Model.Drawing.IDocument m_drawingDocument;
		public Model.Drawing.IDocument DrawingDocument 
		{
			get 
			{
				return m_drawingDocument;	
			}
			set
			{
				m_drawingDocument = value ?? new Model.Drawing.Document() ;
			}
		}

        private const string TOP_ELEMENT_NAME = "w";

        public void DeepCopyTo(IDrawingDocument target)
        {
			DrawingDocumentWrapper other = target as DrawingDocumentWrapper;
			if (other != null)
			{
				other.DrawingDocument = (IDocument)this.m_drawingDocument.Clone();
				return;
			}

			Renmevik.Library.IDrawingDocument maybeOther =target as Renmevik.Library.IDrawingDocument;
			if (maybeOther != null)
			{
				// If the library document does not hold a wrapper of this type, nothing is copied.
				DrawingDocumentWrapper asOtherWrapper = maybeOther.Document as DrawingDocumentWrapper;
				if (asOtherWrapper != null)
					asOtherWrapper.DrawingDocument = (IDocument)this.m_drawingDocument.Clone();
			}
        }

        public void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement(TOP_ELEMENT_NAME);
			var deserializer = new XMLDeserializer(reader);
			// The document is read into the existing instance rather than replacing it.
			deserializer.Read(m_drawingDocument);
            reader.ReadEndElement();
        }
			
		public void SetParent(Renmevik.Library.IParentHood parent, IDereferencer dereferencer)
		{
		}

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
			var serializer = new XMLSerializer(writer);
			serializer.Write(m_drawingDocument);
            // WriteFullEndElement writes a closing tag even for an empty document, which matches
            // the ReadEndElement call in ReadXml.
            writer.WriteFullEndElement();
        }
	}
}

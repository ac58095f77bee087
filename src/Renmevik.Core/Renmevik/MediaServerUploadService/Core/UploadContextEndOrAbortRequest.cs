/*
 * Request with no content, written as an empty "uceoar" element and read back by consuming just
 * that element. Both the self-closing form and the open/close form are accepted.
 */
using System;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    public class UploadContextEndOrAbortRequest : WebServiceBaseObject
    {
        private const string TOP_ELEMENT_NAME = "uceoar";
        #region ISerializable Members

        public override void ReadXml( XmlReader reader )
        {
            try {
                // IsStartElement moves the reader to the element itself, past whitespace or a
                // declaration, so that IsEmptyElement is checked on the right node.
                reader.IsStartElement();
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement(TOP_ELEMENT_NAME);
                // A self-closing element has no end tag to read. In the open/close form any child
                // element makes ReadEndElement fail, which becomes BadXMLFormatException.
                if ( !isEmptyElement ) {
                    reader.ReadEndElement();
                }
            }
            catch ( Exception ) {
                throw new BadXMLFormatException();
            }
        }

        public override void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            writer.WriteEndElement();
        }

        #endregion

    }
}

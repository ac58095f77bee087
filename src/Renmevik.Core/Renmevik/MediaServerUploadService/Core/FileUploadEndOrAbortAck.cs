/*
 * Acknowledgement shared by the end-of-upload and abort-upload calls; its XML is an "fueoaa"
 * element wrapping only the error code and the optional message from WebServiceBaseAckObject.
 * Reading passes each child to ParseXml, skips the ones it does not recognize, and turns any
 * failure into BadXMLFormatException.
 */
using System;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    public class FileUploadEndOrAbortAck : WebServiceBaseAckObject
    {
        private const string TOP_ELEMENT_NAME = "fueoaa";

        public FileUploadEndOrAbortAck()
        {
        }

        public FileUploadEndOrAbortAck(MediaServerUploadServiceCoreErrors.ErrorCodes errorCode, string msg)
            : base( errorCode, msg)
        {
        }

        /// <summary>
        /// The reader expects a separate closing tag. WriteXml always writes the ec child, so the
        /// elements it produces are never self-closing.
        /// </summary>
        public override void ReadXml( XmlReader reader )
        {
            try {
                reader.ReadStartElement(TOP_ELEMENT_NAME);
                while ( reader.IsStartElement() ) {
                    if ( !this.ParseXml(reader) ) {
                        reader.Skip();
                    }
                }
                reader.ReadEndElement();
            }
            catch ( Exception ) {
                throw new BadXMLFormatException();
            }
        }

        public override void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            this.WriteXmlEmbedded(writer);
            writer.WriteEndElement();
        }
    }
}

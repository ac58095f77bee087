/*
 * Acknowledgement of a start-of-upload request, written as a "FileAck" element holding the
 * validated file name, the upload descriptor id and the maximum data packet size. The error code
 * and the optional message from WebServiceBaseAckObject follow inside the same element. Reading
 * accepts these children in any order and skips unknown ones, and any failure becomes a
 * BadXMLFormatException.
 */
using System;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    /// <summary>
    /// FileUploadAck
    /// Acknowledge of a FileuploadRequest
    /// </summary>
    public class FileUploadAck : WebServiceBaseAckObject
    {
        private const string FILEUPLOAD_ACK_ELEMENT_NAME = "FileAck";
        /// <summary>
        /// Validated filename (could differ from the one provided in the original request)
        /// </summary>
        private const string VALIDATED_FILENAME_ELEMENT_NAME = "vfn";
        /// <summary>
        /// FileUploadId
        /// </summary>
        private const string FILEUPLOAD_DESCID = "di";
        /// <summary>
        /// MaxDataPacketSize to use when calling UploadFileDataPacket
        /// </summary>
        private const string DATA_PACKET_SIZE_ELEMENT_NAME = "ds";

        public FileUploadAck()
        {
        }

        public FileUploadAck(MediaServerUploadServiceCoreErrors.ErrorCodes errorCode, string errorMsg)
            : base(errorCode, errorMsg)
        {
        }
        /// <summary>
        /// Chains implicitly to the base default constructor, so the error code starts as
        /// ERR_NOTHING.
        /// </summary>
        public FileUploadAck(Guid fileUploadDescId, string validatedFileName, int dataPacketSize)
        {
            ValidatedFileName = validatedFileName;
            FileUploadDescId = fileUploadDescId;
            MaxDataPacketSize = dataPacketSize;
        }

        /// <summary>
        /// FileUploadDescId
        /// </summary>
        public Guid FileUploadDescId
        {
            get;
            set;
        }

        /// <summary>
        /// Validated filename (could differ from the one provided in the original request)
        /// FileUploadDescId is bound to ValidatedFileName
        /// If the ValidatedFileName is already used, ERR_FILE_EXISTS error code will be set in the acknowledge
        /// </summary>
        public string ValidatedFileName
        {
            get;
            set;
        }

        public int MaxDataPacketSize
        {
            get;
            set;
        }

        /// <summary>
        /// Any child element missing from the XML leaves its property at the default value (null
        /// name, Guid.Empty, 0). Any exception, such as a malformed Guid or a non-integer size, is
        /// replaced by BadXMLFormatException and the original cause is dropped.
        /// </summary>
        public override void ReadXml( XmlReader reader )
        {
            try {
                reader.ReadStartElement(FILEUPLOAD_ACK_ELEMENT_NAME);
                // Loops over child elements until the closing tag. Each branch's Read...Content
                // call consumes the element it matched, which moves the reader to the next
                // sibling.
                while ( reader.IsStartElement() ) {
                    if ( reader.IsStartElement(VALIDATED_FILENAME_ELEMENT_NAME) ) {
                        this.ValidatedFileName = reader.ReadElementContentAsString();
                    }
                    else if ( reader.IsStartElement(FILEUPLOAD_DESCID) ) {
                        // The Guid constructor accepts the 32-digit "N" form that WriteXml
                        // produces, and also the other standard Guid formats.
                        this.FileUploadDescId = new Guid(reader.ReadElementContentAsString());
                    }
                    else if ( reader.IsStartElement(DATA_PACKET_SIZE_ELEMENT_NAME) ) {
                        this.MaxDataPacketSize = reader.ReadElementContentAsInt();
                    }
                    else if ( !this.ParseXml(reader) ) {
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
            writer.WriteStartElement(FILEUPLOAD_ACK_ELEMENT_NAME);
            writer.WriteStartElement(VALIDATED_FILENAME_ELEMENT_NAME);
            writer.WriteString(this.ValidatedFileName);
            writer.WriteEndElement();
            writer.WriteStartElement(FILEUPLOAD_DESCID);
            // The "N" format is 32 hex digits with no hyphens or braces.
            writer.WriteValue(this.FileUploadDescId.ToString("N"));
            writer.WriteEndElement();
            writer.WriteStartElement(DATA_PACKET_SIZE_ELEMENT_NAME);
            writer.WriteValue(this.MaxDataPacketSize);
            writer.WriteEndElement();
            // The error fields are written last, inside the FileAck element, before it is closed.
            this.WriteXmlEmbedded(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Puts the three upload fields back to their empty values: 0, Guid.Empty and null.
        /// </summary>
        private void InitializeMembers()
        {
            this.MaxDataPacketSize = 0;
            this.FileUploadDescId = Guid.Empty;
            this.ValidatedFileName = null;
        }
    }
}
